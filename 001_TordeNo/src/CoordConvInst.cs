/*
 * Converts points and rectangles between a fixed-size GUI space and screen space, with the GUI
 * stretched over the playable zone rectangle. setGUITransformationParameters stores the offset and
 * per-axis zoom that the conversions read, so it must run before they give useful results. The
 * rectangle overloads convert two opposite corners through the point methods and rebuild the size
 * from them.
 */
using Microsoft.Xna.Framework;

namespace Snippets {
	internal class CoordConvInst
	{
		/// <summary>
		/// Screen position of the GUI origin, taken from the playable zone's top-left corner.
		/// </summary>
		private Vector2 guiTransformPosition = Vector2.Zero;
		/// <summary>
		/// GUI units per screen pixel on each axis; the inverse below holds screen pixels per GUI
		/// unit.
		/// </summary>
		private Vector2 guiTransformZoom = Vector2.One;
		private Vector2 guiTransformZoomInverse = Vector2.One;
		private int guiWidth;
		private int guiHeight;
		private Rectangle playableZone;

		public void setGUITransformationParameters(int _guiWidth, int _guiHeight, Rectangle _playableZone) {
			guiWidth = _guiWidth;
			guiHeight = _guiHeight;
			playableZone = _playableZone;

			guiTransformPosition = new Vector2 ();
			guiTransformPosition.X = playableZone.X;
			guiTransformPosition.Y = playableZone.Y;

			guiTransformZoom = new Vector2 ();
			// Example: an 800x600 GUI over a zone at (100,50) sized 1600x1200 gives zoom (0.5,0.5)
			// and inverse (2,2).
			guiTransformZoom.X = (float)guiWidth / (float)playableZone.Width;
			guiTransformZoom.Y = (float)guiHeight / (float)playableZone.Height;

			guiTransformZoomInverse = new Vector2 ();
			guiTransformZoomInverse.X = 1 / guiTransformZoom.X;
			guiTransformZoomInverse.Y = 1 / guiTransformZoom.Y;
		}

		/// <summary>
		/// Z stays 1 so a scale built from this leaves depth unchanged.
		/// </summary>
		public Vector3 getSpriteBatchScale() {
			return new Vector3 (
				guiTransformZoomInverse.X,
				guiTransformZoomInverse.Y,
				1);
		}

		public Vector2 getSpriteBatchOffset() {
			return new Vector2 (guiTransformPosition.X, guiTransformPosition.Y);
		}

		/// <summary>
		/// With the example above, GUI (10,20) becomes (10*2+100, 20*2+50) = (120,90).
		/// </summary>
		public Vector2 guiToScreen(Vector2 guiPos) {
			return new Vector2 ()
			{
				X = guiPos.X * guiTransformZoomInverse.X + guiTransformPosition.X,
				Y = guiPos.Y * guiTransformZoomInverse.Y + guiTransformPosition.Y
			};
		}

		/// <summary>
		/// Inverse of guiToScreen: the offset is removed before scaling, so (120,90) maps back to
		/// (10,20).
		/// </summary>
		public Vector2 screenToGUI(Vector2 screenPos) {
			return new Vector2((-guiTransformPosition.X + screenPos.X) * guiTransformZoom.X, 
							   (-guiTransformPosition.Y + screenPos.Y) * guiTransformZoom.Y);
		}

		/// <summary>
		/// Width and height come from the converted corners, and each value is truncated by the int
		/// casts.
		/// </summary>
		public Rectangle guiToScreen(Rectangle rect) {
			Vector2 leftTop = guiToScreen (new Vector2 (rect.X, rect.Y));
			Vector2 rightBottom = guiToScreen (new Vector2 (rect.X + rect.Width, rect.Y + rect.Height));

			int rectX = (int)leftTop.X;
			int rectY = (int)leftTop.Y;
			int rectWidth = (int)(rightBottom.X - leftTop.X);
			int rectHeight = (int)(rightBottom.Y - leftTop.Y);
			return new Rectangle (rectX, rectY, rectWidth, rectHeight);
		}

		public RectangleF guiToScreen(RectangleF rect) {
			Vector2 leftTop = guiToScreen (new Vector2 (rect.X, rect.Y));
			Vector2 rightBottom = guiToScreen (new Vector2 (rect.X + rect.Width, rect.Y + rect.Height));

			float rectX = leftTop.X;
			float rectY = leftTop.Y;
			float rectWidth = rightBottom.X - leftTop.X;
			float rectHeight = rightBottom.Y - leftTop.Y;
			return new RectangleF (rectX, rectY, rectWidth, rectHeight);
		}

		/// <summary>
		/// No zone offset is added, so the result is relative to the playable zone's top-left
		/// corner.
		/// </summary>
		public Vector2 guiToViewport(Vector2 guiPos) {
			return new Vector2 ()
			{
				X = guiPos.X / guiWidth * playableZone.Width,
				Y = guiPos.Y / guiHeight * playableZone.Height
			};
		}

		public Rectangle guiToViewport(Rectangle rect) {
			Vector2 leftTop = guiToViewport (new Vector2 (rect.X, rect.Y));
			Vector2 rightBottom = guiToViewport (new Vector2 (rect.X + rect.Width, rect.Y + rect.Height));

			int rectX = (int)leftTop.X;
			int rectY = (int)leftTop.Y;
			int rectWidth = (int)(rightBottom.X - leftTop.X);
			int rectHeight = (int)(rightBottom.Y - leftTop.Y);
			return new Rectangle (rectX, rectY, rectWidth, rectHeight);
		}

		public Rectangle screenToGUI(Rectangle rect) {
			Vector2 leftTop = screenToGUI (new Vector2 (rect.X, rect.Y));
			Vector2 rightBottom = screenToGUI (new Vector2 (rect.X + rect.Width, rect.Y + rect.Height));

			int rectX = (int)leftTop.X;
			int rectY = (int)leftTop.Y;
			int rectWidth = (int)(rightBottom.X - leftTop.X);
			int rectHeight = (int)(rightBottom.Y - leftTop.Y);
			return new Rectangle (rectX, rectY, rectWidth, rectHeight);
		}
	}
}
