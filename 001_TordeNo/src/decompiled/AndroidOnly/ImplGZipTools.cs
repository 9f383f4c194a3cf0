/*
 * Detects gzip data by its two-byte header, and inflates or deflates whole memory streams into new
 * streams rewound to 0.
 */
using System.IO;
using System.IO.Compression;

namespace Snippets
{
	public class ImplGZipTools : IGZipTools
	{
		public bool isCompressedStream(MemoryStream ms)
		{
			long pos = ms.Position;
			ms.Position = 0;
			// Every gzip stream begins with 0x1f 0x8b; the caller's read position is restored
			// afterwards.
			bool ret = ms.ReadByte() == 0x1f && ms.ReadByte() == 0x8b;
			ms.Position = pos;
			return ret;
		}

		public MemoryStream getDecompressedStream(MemoryStream ms, bool closeSource)
		{
			// Uncompressed input comes back as the same stream, and it is not disposed even when
			// closeSource is set.
			if(!isCompressedStream(ms))
				return ms;

			MemoryStream ret = new MemoryStream();
			using(GZipStream gz = new GZipStream(new MemoryStream(ms.ToArray()), CompressionMode.Decompress))
				gz.CopyTo(ret);
			if(closeSource)
				ms.Dispose();
			ret.Position = 0;
			return ret;
		}

		public MemoryStream getCompressedStream(MemoryStream ms, bool closeSource)
		{
			MemoryStream ret = new MemoryStream();
			// ret is left open so it stays readable once the GZipStream is disposed.
			using(GZipStream gz = new GZipStream(ret, CompressionMode.Compress, true))
				gz.Write(ms.ToArray(), 0, (int)ms.Length);
			if(closeSource)
				ms.Dispose();
			ret.Position = 0;
			return ret;
		}
	}
}
