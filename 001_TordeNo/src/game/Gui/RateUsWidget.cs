/*
 * Draws a 480 by 210 panel with a rating request in place of the button. It registers the panel as
 * a clickable area under the same "credits" id that CreditsWidget uses.
 */
using Microsoft.Xna.Framework;
using Snippets.GenericMenu3;
using Snippets;
using Microsoft.Xna.Framework.Graphics;
using TordeNo.Gui;

namespace TordeNo.Menu
{
	class RateUsWidget :WnbButtonWidget
	{
		public RateUsWidget(Vector2 defaultPos, float startTime) : base("","",defaultPos,startTime)
		{
			
		}
		public override void Draw(SpriteBatch sb)
		{
			float textY;float shade = alpha * 0.75f;
			float posX = pos.X;
			float centerX = posX + 0;
			textY = pos.Y - 60;
			var rect = new RectangleF(centerX - 240, textY, 480, 210);
			// Red is half of green and blue is zero, so the panel is a yellow-green tint whose
			// strength is at most 75 percent, following alpha.
			RectangleDrawer.draw(g.spriteBatch, rect, new Color(shade/2, shade, 0, shade), 1);

			textY -= 30;
			g.ingameFont.setDefaultColor(new Color(0, 0, 0, alpha));
			PrintFlags flags = PrintFlags.Centered | PrintFlags.SourceRectangle;

			g.ingameFont.print(g.spriteBatch, centerX, 60 + textY, "Please, rate us!", flags);
			g.ingameFont.print(g.spriteBatch, centerX, 120 + textY, "We need good ratings\nto keep making games!", flags);

			InvisibleButton.place("credits", rect.toRectangle()	, false);
		}
	}
}
