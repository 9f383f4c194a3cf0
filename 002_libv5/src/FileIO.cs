/*
 * Exposes file reading, writing, erasing, existence checks and timestamps for content, roaming and
 * local storage as static calls, each forwarded unchanged to one shared IFileIO service instance.
 */
using System;
using System.IO;

namespace Snippets
{
	[System.Diagnostics.DebuggerStepThrough()]
	public static class FileIO
	{
		static IFileIO instance;

		static FileIO()
		{
			// The service is looked up once, when the class is first used, and every method below
			// goes through this same instance.
			instance = ServiceManager.GetService<IFileIO>(true);
		}

		public static MemoryStream readContentFile(string fn)
		{
			return instance.readContentFile(fn);
		}

		public static MemoryStream readRoamingFile(string fn)
		{
			return instance.readRoamingFile(fn);
		}

		public static MemoryStream readLocalFile(string fn)
		{
			return instance.readLocalFile(fn);
		}

		public static void writeRoamingFile(string fn, MemoryStream ms)
		{
			instance.writeRoamingFile(fn, ms);
		}

		public static bool writeLocalFile(string fn, MemoryStream ms)
		{
			return instance.writeLocalFile(fn, ms);
		}

		/// <summary>
		/// The KMLWriter overloads hand the writer's memory stream to the same write calls used for
		/// a plain MemoryStream.
		/// </summary>
		public static void writeRoamingFile(string fn, KMLWriter kml)
		{
			instance.writeRoamingFile(fn, kml.getMemoryStream());
		}

		public static bool writeLocalFile(string fn, KMLWriter kml)
		{
			return instance.writeLocalFile(fn, kml.getMemoryStream());
		}

		public static bool eraseLocalFile(string fn)
		{
			return instance.eraseLocalFile(fn);
		}

		public static bool localFileExists(string fn)
		{
			return instance.localFileExists(fn);
		}

		public static bool roamingFileExists(string fn)
		{
			return instance.roamingFileExists(fn);
		}

		public static bool contentFileExists(string fn)
		{
			return instance.contentFileExists(fn);
		}

		public static DateTime getFileTimestamp(string fn)
		{
			return instance.getFileTimestamp(fn);
		}
	}
}
