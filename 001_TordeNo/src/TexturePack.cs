using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Microsoft.Xna.Framework;

namespace Snippets
{
	//! One named region of a texture atlas.
	public class AtlasInfo
	{
		public string name;
		//! Where the (trimmed) sprite is in the atlas.
		public Rectangle rect;
		//! X,Y: where the trimmed sprite sat in its original picture; Width,Height: the original's size.
		public Rectangle originalRect;
		public TexturePack texturePack;
	}

	//! A texture atlas read from TexturePacker's generic XML:
	//! <TextureAtlas imagePath="x.png"><sprite n="name.png" x="" y="" w="" h="" [oX="" oY="" oW="" oH=""]/></TextureAtlas>
	public class TexturePack
	{
		List<AtlasInfo> sprites = new List<AtlasInfo>();
		Dictionary<string, AtlasInfo> byName = new Dictionary<string, AtlasInfo>();

		public TexturePack()
		{
		}

		public TexturePack(string fn)
		{
			initialize(fn);
		}

		public void initialize(string fn)
		{
			sprites.Clear();
			byName.Clear();
			MemoryStream ms = FileIO.readContentFile(fn);
			if (ms == null)
				throw new FileNotFoundException("Texture atlas not found", fn);

			foreach (XElement e in XDocument.Load(ms).Root.Elements("sprite"))
			{
				AtlasInfo info = new AtlasInfo();
				info.name = (string)e.Attribute("n");
				info.rect = new Rectangle(attr(e, "x", 0), attr(e, "y", 0), attr(e, "w", 0), attr(e, "h", 0));
				info.originalRect = new Rectangle(attr(e, "oX", 0), attr(e, "oY", 0), attr(e, "oW", info.rect.Width), attr(e, "oH", info.rect.Height));
				info.texturePack = this;
				sprites.Add(info);
				byName[info.name] = info;
			}
		}

		static int attr(XElement e, string name, int defaultValue)
		{
			XAttribute a = e.Attribute(name);
			return a == null ? defaultValue : cpp.atoi(a.Value, defaultValue);
		}

		public int getNumSprites()
		{
			return sprites.Count;
		}

		//! null when there is no such region.
		public AtlasInfo getAtlasInfoByName(string name)
		{
			AtlasInfo info;
			byName.TryGetValue(name, out info);
			return info;
		}

		public AtlasInfo getAtlasInfoByIndex(int index)
		{
			if (index < 0 || index >= sprites.Count)
				return null;
			return sprites[index];
		}

		//! An empty rectangle when there is no such region.
		public Rectangle getSpriteRectangleByName(string name)
		{
			AtlasInfo info = getAtlasInfoByName(name);
			return info == null ? Rectangle.Empty : info.rect;
		}
	}
}
