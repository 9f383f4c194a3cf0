/*
 * Draws the standard menu option button, whose holder sprite pulses slightly in size around a
 * centred label. A fixed-width variant squeezes long labels to fit. Both methods treat x as the
 * centre, pass the label through Lang.getText, register the hit area through InvisibleButton and
 * return the button width. Both also change the default colour of the shared menuFont, and the
 * expanded variant may also change its scale.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Snippets;

namespace TordeNo.Gui
{
    class OptionButton
    {
        public static int drawButton(string menuID, string text, int x, int y)
        {
            return drawButton(menuID, text, x, y, Color.White, -1);
        }

        public static int drawButton(string menuID, string text, int _x, int _y, Color color, int sx = -1 )
        {
            PrintFlags flags = PrintFlags.Centered | PrintFlags.Middle;
            float x = _x;
            float y = _y;
            text = Lang.getText(text);
            Rectangle rect = MenuGfx.optionHolder;
            RectangleF floatRect = new RectangleF(x, y, rect.Width, rect.Height);

            Vector2 scale = new Vector2(1, 1);
            // An sx other than -1 forces the button width, and the horizontal scale becomes the
            // target width over the holder width. For example, sx = 300 with a 200-wide holder
            // gives a scale of 1.5.
            if (sx != -1)
                scale.X = sx / floatRect.width;
            if (sx != -1)
                floatRect.width = sx;

            KFont4 b = TordeNo.g.menuFont;
            float bWidth = floatRect.width;
            x -= bWidth / 2 - 2;
            floatRect.x = x;

            // A sine of totalMilis / 200 makes the size swing between 0.98 and 1.02. One full
            // cycle takes about 1257 ms.
            float zoomY = 1 + (float)Math.Sin((TordeNo.g.tordeNoTime.totalMilis) / 200.0f) * 0.02f;
            scale *= zoomY;
            
            // The sprite's origin is the holder's centre and it is placed at the button's centre,
            // so the pulse and any sx stretch grow outward from the middle.
            Vector2 posInScreen = new Vector2(x + bWidth / 2, y + rect.Height / 2);
            Vector2 rotationPoint = new Vector2(rect.Width / 2, rect.Height / 2);
            TordeNo.g.spriteBatch.Draw(g.img.menuTexture, posInScreen, rect, color, 0, rotationPoint, scale, SpriteEffects.None, 0);
            b.setDefaultColor(color);

            // The label is limited to 30 px less than the button width.
            b.withMaxWidth(floatRect.width - 30).print(TordeNo.g.spriteBatch, x + bWidth / 2 - 4, y + 13, text, flags);


            // The hit area is the whole unscaled button rectangle. The expanded variant trims 8 px
            // from both width and height instead.
            InvisibleButton.place(menuID, floatRect.toRectangle(), false);
            return (int)bWidth;
        }

        public static int drawExpandedButton(string menuID, string text, int x, int y, int bWidth)
        {
            return drawExpandedButton(menuID, text, x, y, bWidth, Color.White, Color.White);
        }
        #region draw
        public static int drawExpandedButton(string menuID, string text, int x, int y, int bWidth, Color color, Color textColor)
        {
            PrintFlags flags = PrintFlags.Centered | PrintFlags.Middle;
            text = Lang.getText(text);
            KFont4 b = TordeNo.g.menuFont;
            float maxWidth = b.getTextWidth(text, flags);

            // Labels wider than bWidth - 20 are squeezed horizontally. For example, bWidth 320 and
            // a 400-wide label give a scale of 0.75, so the text fills 300 px.
            if (maxWidth > bWidth - 20)
            {
                flags |= PrintFlags.Scale;
                float scale = (bWidth - 20) / (float)maxWidth;
                b.setScale(scale, 1);
            }

            Rectangle rect = MenuGfx.optionHolder;
            int custWidth = rect.Width;
            custWidth = bWidth;
            x -= custWidth / 2 - 2;
            TordeNo.g.spriteBatch.Draw(TordeNo.g.img.menuTexture, new Rectangle(x, y, custWidth, rect.Height), rect, color);
            b.setDefaultColor(textColor);
            b.print(TordeNo.g.spriteBatch, x + custWidth / 2 - 4, y + 13, text, flags);

            InvisibleButton.place(menuID, x, y, custWidth - 8, rect.Height - 8, false);
            return custWidth;
        }


        #endregion

    }
}
