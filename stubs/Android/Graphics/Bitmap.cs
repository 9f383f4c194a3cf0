// Stand-in for Android's Bitmap: pixels in memory, compressed to JPEG by MonoGame.
using System.IO;
using Android.App;
using Java.Nio;
using Microsoft.Xna.Framework.Graphics;
using XnaColor = Microsoft.Xna.Framework.Color;

namespace Android.Graphics
{
	public class Bitmap : Java.Lang.Object
	{
		readonly int width, height;
		int[] pixels;

		Bitmap(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new int[width * height];
		}

		public static Bitmap CreateBitmap(int width, int height, Config config)
		{
			return new Bitmap(width, height);
		}

		//! ARGB_8888 pixels as stored in memory (R, G, B, A bytes); the buffer's position moves past them.
		public void CopyPixelsFromBuffer(IntBuffer src)
		{
			System.Array.Copy(src.array, src.position, pixels, 0, pixels.Length);
			src.position += pixels.Length;
		}

		//! Needs the running game's graphics device, as the texture that made the pixels did.
		public bool Compress(CompressFormat format, int quality, Stream stream)
		{
			GraphicsDevice device = ActivityHost.runningGame()?.GraphicsDevice;
			if(device == null)
				return false;
			var colors = new XnaColor[pixels.Length];
			for(int i = 0; i < pixels.Length; i++)
				colors[i] = new XnaColor((uint)pixels[i]);
			using(var tex = new Texture2D(device, width, height))
			{
				tex.SetData(colors);
				tex.SaveAsJpeg(stream, width, height);
			}
			return true;
		}

		public void Recycle()
		{
			pixels = null;
		}

		public enum Config
		{
			Argb8888
		}

		public enum CompressFormat
		{
			Jpeg
		}
	}
}
