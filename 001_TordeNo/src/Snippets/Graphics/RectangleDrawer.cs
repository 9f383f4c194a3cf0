using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Snippets
{
	//! Draws filled rectangles with a SpriteBatch, from a 1x1 white texture.
	public static class RectangleDrawer
	{
		static Texture2D pixel;

		public static void createTexture(GraphicsDevice gd)
		{
			if (pixel != null && !pixel.IsDisposed && pixel.GraphicsDevice == gd)
				return;
			pixel = new Texture2D(gd, 1, 1);
			pixel.SetData(new[] { Color.White });
		}

		//! layerDepth is the SpriteBatch layer (0..1; values outside are clamped).
		public static void draw(SpriteBatch sb, Rectangle rect, Color col, float layerDepth = 0)
		{
			if (pixel == null)
				createTexture(sb.GraphicsDevice);
			sb.Draw(pixel, rect, null, col, 0, Vector2.Zero, SpriteEffects.None, MathHelper.Clamp(layerDepth, 0, 1));
		}

		public static void draw(SpriteBatch sb, TordeNo.RectangleF rect, Color col, float layerDepth = 0)
		{
			draw(sb, rect.toRectangle(), col, layerDepth);
		}
	}
}
