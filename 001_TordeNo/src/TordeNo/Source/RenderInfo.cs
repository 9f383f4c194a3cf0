/*
 * Bundles a render scale with the game rectangle, both with and without its bottom bar.
 */
using Microsoft.Xna.Framework;
namespace TordeNo
{
	public struct RenderInfo
	{
		public float renderScale;
		public Rectangle gameRectangleWithoutBottomBar;
		public Rectangle gameRectangle;
	};
}
