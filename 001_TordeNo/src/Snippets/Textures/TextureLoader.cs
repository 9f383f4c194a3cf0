using System.IO;
using Microsoft.Xna.Framework.Graphics;

namespace Snippets
{
	//! Loads textures for the model and ad code: a PNG in Content where there is one, else as Tools.safeLoadTexture2D does.
	public class TextureLoader : ITextureLoader
	{
		public Texture2D safeLoadTexture2D(string path, string fn)
		{
			MemoryStream png = FileIO.readContentFile(path + Path.GetFileNameWithoutExtension(fn) + ".png");
			if (png != null)
				return safeLoadFromStream(png);
			return Tools.safeLoadTexture2D(path, fn);
		}

		public Texture2D safeLoadTexture2D(string fn)
		{
			string name = Path.GetFileName(fn);
			return safeLoadTexture2D(fn.Substring(0, fn.Length - name.Length), name);
		}

		public Texture2D safeLoadFromStream(MemoryStream ms)
		{
			return Tools.safeLoadFromStream(ms);
		}
	}
}
