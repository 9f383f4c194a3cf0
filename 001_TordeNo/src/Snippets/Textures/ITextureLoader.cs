/*
 * Declares texture loading by folder and file name, by file name alone, or from a memory stream.
 */
using Microsoft.Xna.Framework.Graphics;

namespace Snippets
{
	public interface ITextureLoader
	{
		Texture2D safeLoadTexture2D(string path, string fn);
		Texture2D safeLoadTexture2D(string fn);
		Texture2D safeLoadFromStream(System.IO.MemoryStream ms);
	}
}
