/*
 * Draws a translucent grey 480 by 480 panel in place of the button, centred on pos.X and starting
 * 60 pixels above pos.Y. The panel lists credit lines and a contact block and is registered as a
 * clickable area under the id "credits".
 */
using Microsoft.Xna.Framework;
using Snippets.GenericMenu3;
using Snippets;
using Microsoft.Xna.Framework.Graphics;
using TordeNo.Gui;

namespace TordeNo.Menu
{
	class CreditsWidget : WnbButtonWidget
	{
		public CreditsWidget(Vector2 defaultPos, float startTime) : base("","",defaultPos,startTime)
		{
			
		}
		public override void Draw(SpriteBatch sb)
		{
			float textY;float shade = alpha * 0.75f;
			float posX = pos.X;
			float centerX = posX + 0;
			textY = pos.Y - 60;
			var rect = new RectangleF(centerX - 240, textY, 480, 480);
			RectangleDrawer.draw(g.spriteBatch, rect, new Color(shade, shade, shade, shade), 1);

			textY -= 30;
			g.ingameFont.setDefaultColor(new Color(0, 0, 0, alpha));
			PrintFlags flags = PrintFlags.Centered | PrintFlags.SourceRectangle;

			g.ingameFont.print(g.spriteBatch, centerX, 60 + textY, "Code: Sam Porter", flags);
			g.ingameFont.print(g.spriteBatch, centerX, 60 + textY+60, "Art: Robin Hale", flags);
			g.ingameFont.print(g.spriteBatch, centerX, 60 + textY+120, "Menu art: gfxplace.com", flags);
			g.ingameFont.print(g.spriteBatch, centerX, 60 + textY + 180, "Design: Kim Lowe", flags);
			g.ingameFont.print(g.spriteBatch, centerX, 60 + textY + 240, "Testing: Pat Moreno", flags);

			g.ingameFont.print(g.spriteBatch, centerX, 60 + textY + 330, "Contact:", flags);
			g.ingameFont.print(g.spriteBatch, centerX, 60 + textY + 380, "support@studio.example", flags);


			InvisibleButton.place("credits", rect.toRectangle(), false);
		}
	}
}
