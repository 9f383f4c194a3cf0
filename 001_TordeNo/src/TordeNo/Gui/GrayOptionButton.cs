/*
 * Draws gray-text menu buttons from the menu texture and registers each hit area through
 * InvisibleButton, so a press comes back as the button's menuID. Both methods take x as the
 * button's horizontal centre and return the drawn width, which callers can use for layout. They
 * set the default colour of the shared g.menuFont, so text drawn afterwards keeps that colour
 * unless it is set again.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Snippets;

namespace TordeNo.Gui
{
    class GrayOptionButton
    {
        public static int drawButton(string menuID, string text, int x, int y)
        {
            return drawButton(menuID, text, x, y, Color.White);
        }
        public static int drawButton(string menuID, string text, int x, int y, Color color)
        {
            text = Lang.getText(text);
            KFont4 b = g.menuFont;
            Rectangle rect = MenuGfx.optionHolderGray;
            rect = MenuGfx.optionHolder;

            int bWidth = rect.Width;
            // x arrives as the centre and becomes the left edge, shifted right by 2. With a
            // 200-wide holder and x = 400, the sprite starts at 302 and the text centre sits at
            // 398.
            x -= bWidth / 2 - 2;
            g.spriteBatch.Draw(g.img.menuTexture, new Vector2(x, y), rect, color);
            b.setDefaultColor(new Color(64, 64, 64));
            b.print(g.spriteBatch, x + bWidth / 2 - 4, y + 13, text, PrintFlags.Centered | PrintFlags.Middle);


            // The hit area starts at the sprite's top-left corner and is 8 px narrower and 8 px
            // shorter than the sprite.
            InvisibleButton.place(menuID, x, y, rect.Width - 8, rect.Height - 8);
            return bWidth;
        }

        public static int drawExpandedButton(string menuID, string text, int x, int y, int bWidth)
        {
            return drawExpandedButton(menuID, text, x, y, bWidth, Color.White, Color.White);
        }
        #region draw
        public static int drawExpandedButton(string menuID, string text, int x, int y, int bWidth, Color color, Color textColor)
        {
            KFont4 b = g.menuFont;
            Rectangle rect = MenuGfx.optionHolderGray;
            int custWidth = rect.Width;
            custWidth = bWidth;
            x -= custWidth / 2 - 2;
            // The destination rectangle stretches the holder sprite horizontally to bWidth and
            // keeps its original height.
            g.spriteBatch.Draw(g.img.menuTexture, new Rectangle(x, y, custWidth, rect.Height), rect, color);
            b.setDefaultColor(textColor);
            b.print(g.spriteBatch, x + custWidth / 2 - 4, y + 13, text, PrintFlags.Centered | PrintFlags.Middle);

            InvisibleButton.place(menuID, x, y, custWidth - 8, rect.Height - 8, false);
            return custWidth;
        }


        #endregion

    }
}
