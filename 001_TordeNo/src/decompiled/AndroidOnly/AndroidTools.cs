/*
 * Standalone Android helpers: a screen-size check, a probe of the Mali-400 driver revision,
 * conversion of a texture to JPEG bytes, and a check for an installed package.
 * checkFaultyMaliShaders also stores the revision string it finds in maliRevision.
 */
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Java.Nio;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.IO;

namespace Snippets
{
	internal static class AndroidTools
	{
		public static string maliRevision;

		public static bool isTablet(Context context)
		{
			bool isXLarge = (context.Resources.Configuration.ScreenLayout & Android.Content.Res.ScreenLayout.SizeMask) == Android.Content.Res.ScreenLayout.SizeXlarge;
			bool isLarge = (context.Resources.Configuration.ScreenLayout & Android.Content.Res.ScreenLayout.SizeMask) == Android.Content.Res.ScreenLayout.SizeLarge;
			// Both large and extra-large screen layouts count as a tablet.
			return isXLarge || isLarge;
		}

		/// <summary>
		/// Returns false only for a GPU that is not a Mali-400 MP, or for a found revision whose
		/// digits form a number of at least 32013. An unreadable library, a missing marker, or any
		/// exception yields true.
		/// </summary>
		public static bool checkFaultyMaliShaders()
		{
			maliRevision = "";
			if (!PlatformInfo.getGPU().Contains("Mali-400 MP"))
			{
				return false;
			}
			try
			{
				MemoryStream mem = FileIO.readLocalFile("/system/lib/libMali.so");
				if (mem == null)
				{
					return true;
				}
				byte[] buf = mem.ToArray();
				for (int i = 0; i < buf.Length; i++)
				{
					// Three bytes are compared first as a cheap filter before a 26-byte string is
					// read. Reads past the buffer's end throw and are caught, which gives true.
					if (buf[i] != 82 || buf[i + 1] != 69 || buf[i + 2] != 86)
					{
						continue;
					}
					string s = System.Text.Encoding.ASCII.GetString(buf, i, 26);
					if (s.StartsWith("REVISION=Linux-r"))
					{
						maliRevision = s;
						string v = "";
						for (int j = 0; j < s.Length; j++)
						{
							if (s[j] >= '0' && s[j] <= '9')
							{
								// Every digit in the string is concatenated, so
								// "REVISION=Linux-r2p1-01rel0" gives "21010", which is below 32013
								// and yields true.
								v += s[j];
							}
						}
						if (cpp.atoi(v) < 32013)
						{
							return true;
						}
						return false;
					}
				}
			}
			catch
			{
			}
			return true;
		}

		public static byte[] saveTextureAsJpeg(Texture2D tex)
		{
			uint[] srcPixels = new uint[tex.Width * tex.Height];
			int[] argbPixels = new int[tex.Width * tex.Height];
			tex.GetData(srcPixels);
			for (int i = 0; i < tex.Width * tex.Height; i++)
			{
				uint pixel = srcPixels[i];
				argbPixels[i] = 0;
				// Alpha is forced opaque while the low three bytes stay in place, so 0x80112233
				// becomes 0xFF112233.
				argbPixels[i] |= -16777216;
				argbPixels[i] |= (int)(pixel & 0xFF);
				argbPixels[i] |= (int)((pixel >> 8 & 0xFF) << 8);
				argbPixels[i] |= (int)((pixel >> 16 & 0xFF) << 16);
			}
			Bitmap bitmap = Bitmap.CreateBitmap(tex.Width, tex.Height, Bitmap.Config.Argb8888);
			IntBuffer intBuffer = Java.Nio.IntBuffer.Wrap(argbPixels);
			intBuffer.Rewind();
			bitmap.CopyPixelsFromBuffer(intBuffer);
			MemoryStream memoryStream = new MemoryStream();
			// Compressed at JPEG quality 50.
			bitmap.Compress(Bitmap.CompressFormat.Jpeg, 50, memoryStream);
			byte[] result = memoryStream.ToArray();
			bitmap.Recycle();
			bitmap.Dispose();
			srcPixels = null;
			argbPixels = null;
			intBuffer.Dispose();
			intBuffer = null;
			GC.Collect();
			return result;
		}

		public static bool isPackageInstalled(string packagename, PackageManager packageManager)
		{
			try
			{
				// GetPackageInfo throws for an unknown package, and the catch turns that into
				// false.
				packageManager.GetPackageInfo(packagename, 0);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
	}
}
