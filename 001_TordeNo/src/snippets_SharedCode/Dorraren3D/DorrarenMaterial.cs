/*
 * Plain record for a material: an ID, a name, a texture file name and a source path, with no
 * behavior.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace Snippets
{
	public class DorrarenMaterial
	{
		public int ID;
		public string materialName;
		public string textureFileName;
		public string originalPath;
	}
}
