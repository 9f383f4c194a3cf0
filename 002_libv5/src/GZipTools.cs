using System.IO;

namespace Snippets
{
	//! Platform gzip implementation, registered in the ServiceManager and used through GZipTools.
	public interface IGZipTools
	{
		bool isCompressedStream(MemoryStream ms);
		MemoryStream getDecompressedStream(MemoryStream ms, bool closeSource);
		MemoryStream getCompressedStream(MemoryStream ms, bool closeSource);
	}

	//! Gzip compression of memory streams, through the registered IGZipTools service.
	public static class GZipTools
	{
		static IGZipTools instance
		{
			get { return ServiceManager.GetService<IGZipTools>(true); }
		}

		//! True if the stream starts with the gzip signature.
		public static bool isCompressedStream(MemoryStream ms)
		{
			return instance.isCompressedStream(ms);
		}

		//! Returns the uncompressed data; data that is not compressed is returned as it is.
		public static MemoryStream getDecompressedStream(MemoryStream ms, bool closeSource)
		{
			return instance.getDecompressedStream(ms, closeSource);
		}

		public static MemoryStream getCompressedStream(MemoryStream ms, bool closeSource)
		{
			return instance.getCompressedStream(ms, closeSource);
		}
	}
}
