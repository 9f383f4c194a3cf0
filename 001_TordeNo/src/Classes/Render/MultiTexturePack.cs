using System.Collections.Generic;

namespace Snippets
{
	//! Several texture atlases looked up as one; each AtlasInfo tells which pack it came from.
	public class MultiTexturePack
	{
		protected List<TexturePack> texturePackList = new List<TexturePack>();

		public void addTexturePack(string fn)
		{
			texturePackList.Add(new TexturePack(fn));
		}

		//! null when no pack has that region.
		public AtlasInfo getAtlasInfoByName(string name)
		{
			foreach (TexturePack pack in texturePackList)
			{
				AtlasInfo info = pack.getAtlasInfoByName(name);
				if (info != null)
					return info;
			}
			return null;
		}
	}
}
