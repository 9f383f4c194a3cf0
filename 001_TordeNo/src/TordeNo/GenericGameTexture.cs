/*
 * Loads a texture from a file and wraps it in a textured, vertex-coloured BasicEffect and a
 * QuadBatch so callers can draw quads with it; call initialize before using the fields.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Snippets;

namespace TordeNo
{
	public class GenericBatchedGameTexture
	{
		public Texture2D tex;
		public QuadBatch batch;
		public BasicEffect effect;

		public bool initialize(GraphicsDevice gd, string fn)
		{
			tex = Tools.safeLoadTexture2D(fn);

			effect = new BasicEffect(gd);
			effect.VertexColorEnabled = true;
			effect.TextureEnabled = true;
			effect.Texture = tex;

			batch = new QuadBatch(effect);

			return true;
		}
	}
}
