using System;
using System.IO;

namespace Snippets
{
	//! Platform file access, registered in the ServiceManager and used through FileIO.
	public interface IFileIO
	{
		MemoryStream readContentFile(string fn);
		MemoryStream readRoamingFile(string fn);
		MemoryStream readLocalFile(string fn);
		void writeRoamingFile(string fn, MemoryStream ms);
		bool writeLocalFile(string fn, MemoryStream ms);
		bool eraseLocalFile(string fn);
		bool localFileExists(string fn);
		bool roamingFileExists(string fn);
		bool contentFileExists(string fn);
		DateTime getFileTimestamp(string fn);
	}
}
