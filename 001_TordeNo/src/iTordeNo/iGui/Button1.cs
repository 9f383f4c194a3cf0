/*
 * Draws a plain text button: a white rectangle 32 px tall, sized to its label, with yellow centred
 * text. It returns the width. Unlike the other button drawers, it registers no hit area.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Snippets;

namespace TordeNo.Gui
{
    class Button1
    {
        public static Color[] buttonBaseColor = {new Color(5,97,80),
            new Color(131,71,6),
            new Color(18,109,143),
            new Color(170,47,47),
            new Color(140,120,17)};

        public static int drawButton(string menuID, string text, int x, int y, int color = 0, int forcedWidth = -1, bool centered = true, float xScale = 1)
        {
            int bWidth = forcedWidth;
            KFont4 b = g.menuFont;
            if (bWidth == -1)
            {
                // Without a forced width, the width is the text width plus 12. For example, an
                // 88-wide label gives a width of 100; with x = 300 the left edge is 250 and the
                // text is centred at 301.
                bWidth = (int) b.getTextWidth(text) + 12;
            }
            x -= bWidth / 2;

            RectangleDrawer.draw(g.spriteBatch, new Rectangle(x, y, bWidth, 32), Color.White);
            b.setDefaultColor(Color.Yellow);
            b.print(g.spriteBatch, x + bWidth / 2 + 1, y + 7, text, PrintFlags.Centered);

            return bWidth;
        }
    }
}
