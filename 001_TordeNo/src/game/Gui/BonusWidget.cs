/*
 * Replaces the button drawing with a translucent grey panel, 480 by 400, centred on pos.X with its
 * top at pos.Y. The panel shows a return bonus message and the current diamond count under a cash
 * icon. Position and fade come from the inherited Update, and the whole panel becomes a clickable
 * area.
 */
using Microsoft.Xna.Framework;
using Snippets.GenericMenu3;
using Snippets;
using Microsoft.Xna.Framework.Graphics;
using TordeNo.Gui;

namespace TordeNo.Menu
{
	class BonusWidget : WnbButtonWidget
	{
		public BonusWidget(Vector2 defaultPos, float startTime) : base("", "", defaultPos, startTime)
		{

		}

		public override void Draw(SpriteBatch sb)
		{
			float textY; float shade = alpha * 0.75f;
			float posX = pos.X;
			float centerX = posX + 0;
			textY = pos.Y;
			var rect = new RectangleF(centerX - 240, textY, 480, 400);
			RectangleDrawer.draw(g.spriteBatch, rect, new Color(shade, shade, shade, shade), 1);

			textY -= 30;
			g.ingameFont.setDefaultColor(new Color(0, 0, 0, alpha));
			PrintFlags flags = PrintFlags.Centered | PrintFlags.SourceRectangle;

			g.ingameFont.print(g.spriteBatch, centerX, 60 + textY, "Thanks for coming back!", flags);

			g.ingameFont.print(g.spriteBatch, centerX, 120 + textY, "+25 diamond bonus!", flags);

			int diamonds = CurrencyManager.getRemainingCash();

			drawDiamonds(g.guiWidth / 2, 170, diamonds);


			InvisibleButton.place("credits", rect.toRectangle(), false);
		}

		void drawDiamonds(int x, int y, int nDiamonds)
		{
			int size = 40;
			// Offsets from the panel's left edge and top. With pos (400,100), the icon's left edge
			// lands at guiWidth/2 + 120 and its top at 270.
			x += (int)pos.X - 240;
			y += (int)pos.Y;

			x -= size;
			Rectangle srcRect = MenuGfx.cashIcon;
			Rectangle destRect = new Rectangle(x, y, size * 2, size);
			g.spriteBatch.Draw(g.img.menuTexture, destRect, srcRect, Color.White);
			g.ingameFont.setScale(1, 1);
			g.ingameFont.setDefaultColor(Color.Black);
			string text = string.Format("{0}", nDiamonds);
			g.ingameFont.print(g.spriteBatch, destRect.X + destRect.Width / 2, destRect.Y + 50, text, PrintFlags.Centered | PrintFlags.SourceRectangle);

			// Leaves the shared in-game font at scale 2 after drawing.
			g.ingameFont.setScale(2, 2);
		}
	}
}
