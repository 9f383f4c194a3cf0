/*
 * Android file access. Content files are read from the app's asset package under "Content/", and
 * local files are read and written under the personal folder. Roaming calls map onto local files,
 * while global calls use the path exactly as given. Failures come back as null or false instead of
 * exceptions.
 */
using System;
using System.IO;

namespace Snippets
{
	public class ImplFileIO : IFileIO
	{
		public void initialize()
		{
		}

		private Stream openAssetFile(string fn)
		{
			try
			{
				return TordeNo.g.AndroidAssets.Open(fn);
			}
			catch
			{
				return null;
			}
		}

		public MemoryStream readContentFile(string fn)
		{
			// Backslashes are normalised and the prefix is added, so "sprites\a.png" opens
			// "Content/sprites/a.png".
			fn = fn.Replace("\\", "/");
			if (!fn.StartsWith("Content/"))
			{
				fn = "Content/" + fn;
			}
			Stream stream = openAssetFile(fn);
			if (stream == null)
			{
				return null;
			}
			using (stream)
			{
				MemoryStream memoryStream = new MemoryStream();
				stream.CopyTo(memoryStream);
				// The whole asset is copied into memory, and the caller gets a new stream
				// positioned at its start.
				return new MemoryStream(memoryStream.ToArray());
			}
		}

		public bool contentFileExists(string fn)
		{
			fn = fn.Replace("\\", "/");
			if (!fn.StartsWith("Content/"))
			{
				fn = "Content/" + fn;
			}
			// Existence is tested by opening the asset, and the stream is disposed at once.
			using (Stream stream = openAssetFile(fn))
			{
				if (stream != null)
				{
					return true;
				}
			}
			return false;
		}

		public MemoryStream readRoamingFile(string fn)
		{
			return readLocalFile(fn);
		}

		public void writeRoamingFile(string fn, MemoryStream ms)
		{
			writeLocalFile(fn, ms);
		}

		public MemoryStream readGlobalFile(string fn)
		{
			return readGenericFile(fn);
		}

		public void writeGlobalFile(string fn, MemoryStream ms)
		{
			writeGenericFile(fn, ms);
		}

		private string getLocalFileName(string fn)
		{
			fn = fn.Replace("\\", "/");
			// Relative names are resolved under the personal folder.
			return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), fn);
		}

		public MemoryStream readLocalFile(string fn)
		{
			return readGenericFile(getLocalFileName(fn));
		}

		public bool writeLocalFile(string fn, MemoryStream ms)
		{
			string fn2 = getLocalFileName(fn);
			return writeGenericFile(fn2, ms);
		}

		public bool localFileExists(string fn)
		{
			string path = getLocalFileName(fn);
			try
			{
				// Existence is tested by opening the file for reading. A missing file or any other
				// failure gives false.
				using (FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read))
				{
					if (fileStream == null)
					{
						return false;
					}
					return true;
				}
			}
			catch (Exception)
			{
				return false;
			}
		}

		public bool roamingFileExists(string fn)
		{
			return localFileExists(fn);
		}

		public bool eraseLocalFile(string fn)
		{
			string path = getLocalFileName(fn);
			try
			{
				File.Delete(path);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public DateTime getFileTimestamp(string fn)
		{
			// Returns the same fixed date whatever file is named.
			return new DateTime(2010, 1, 1);
		}

		private MemoryStream readGenericFile(string fn)
		{
			try
			{
				using (FileStream fileStream = new FileStream(fn, FileMode.Open, FileAccess.Read))
				{
					long length = fileStream.Length;
					byte[] buffer = new byte[length];
					// The whole file is read with one Read call into a buffer of the file's
					// length.
					fileStream.Read(buffer, 0, (int)length);
					return new MemoryStream(buffer);
				}
			}
			catch
			{
				return null;
			}
		}

		private bool writeGenericFile(string fn, MemoryStream ms)
		{
			try
			{
				// FileMode.Create replaces an existing file, so the stream's contents become the
				// whole file.
				using (FileStream fileStream = new FileStream(fn, FileMode.Create, FileAccess.Write))
				{
					byte[] bytes = ms.ToArray();
					fileStream.Write(bytes, 0, (int)ms.Length);
					fileStream.Close();
					return true;
				}
			}
			catch (Exception)
			{
				return false;
			}
		}
	}
}
