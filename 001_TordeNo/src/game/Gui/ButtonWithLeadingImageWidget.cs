/*
 * A WnbButtonWidget whose text area shows an icon near the left edge, shifted by iconOffset, with
 * left-aligned text after it.
 */
using Microsoft.Xna.Framework;
using Snippets.GenericMenu3;
using Snippets;
using Microsoft.Xna.Framework.Graphics;
using TordeNo.Gui;

namespace TordeNo.Menu
{
	class ButtonWithLeadingImageWidget : WnbButtonWidget
	{
		Rectangle imgRect;
		public Vector2 iconOffset = new Vector2();
		public ButtonWithLeadingImageWidget(Rectangle imgRect, string text, string id, Vector2 defaultPos, float startTime) : base(text, id, defaultPos, startTime)
		{
			this.imgRect = imgRect;
		}

		protected override void printButtonText(SpriteBatch batch, float x, float y)
		{
			PrintFlags flags = PrintFlags.SourceRectangle | PrintFlags.UseNewlines;
			MenuGfx.renderGeneric(batch, imgRect, x + 20 + iconOffset.X, y + 14 + iconOffset.Y, 0.75f);
			// Sets the font colour from the textColor field again, so this text skips the fade and
			// locked colours drawButton applied. Text wraps at size.X - 90, which is 166 for the
			// default width.
			font.setDefaultColor(textColor);
			font.withMaxWidth(size.X - 90).print(batch, x + 72, y + 16, text, flags);
		}
	}
}
