/*
 * Draws a button of any width from one texture region cut into a left cap, a middle and a right
 * cap. The caps keep their own width, and the middle is stretched to fill the rest.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Snippets
{
    public class ThreeWayButton
    {
        private Rectangle[] rects;
        Texture2D tex;
        public bool horizontalLimitIsTiled = false;

        private static Rectangle[] createRectanglesFromCuttingPositions(int x1Cut, int x2Cut, int width, int height)
        {
            Rectangle[] rects = new Rectangle[3];

            // A negative second cut counts from the right edge: width 100 with cuts 10 and -10
            // gives parts 10, 80 and 10 pixels wide.
            if (x2Cut < 0)
                x2Cut = width + x2Cut;

            rects[0].X = 0;
            rects[1].X = x1Cut;
            rects[2].X = x2Cut;
            rects[0].Y = 0;
            rects[1].Y = 0;
            rects[2].Y = 0;
            rects[0].Width = x1Cut;
            rects[1].Width = x2Cut - x1Cut;
            rects[2].Width = width - x2Cut;
            rects[0].Height = height;
            rects[1].Height = height;
            rects[2].Height = height;
            return rects;
        }

        public ThreeWayButton(Texture2D tex, Rectangle basePosition, int x1Cut, int x2Cut)
        {
            Rectangle[] cuts = createRectanglesFromCuttingPositions(x1Cut, x2Cut, basePosition.Width, basePosition.Height);
            this.tex = tex;
            rects = new Rectangle[3];

            // Cuts are relative to the region, so each one is shifted by the region's position
            // within the texture.
            for (int n = 0; n < rects.Length; n++)
            {
                rects[n] = new Rectangle();
                rects[n].X = basePosition.X + cuts[n].X;
                rects[n].Y = basePosition.Y + cuts[n].Y;
                rects[n].Width = cuts[n].Width;
                rects[n].Height = cuts[n].Height;
            }
        }

        public void draw(SpriteBatch batch, Rectangle rect, Color color)
        {
            draw(batch, rect.X, rect.Y, rect.Width, rect.Height, color);
        }

        public void draw(SpriteBatch batch, int x, int y, int width, int height, Color color)
        {
            // We draw the limits, and then the central scaled texture.

            Rectangle r = rects[0];
            Rectangle destination = new Rectangle(x, y, r.Width, height);
            batch.Draw(tex, destination, r, color);

            r = rects[2];
            destination = new Rectangle(x + width - r.Width, y, r.Width, height);
            batch.Draw(tex, destination, r, color);

            int leftWidth = rects[0].Width;
            int rightWidth = rects[2].Width;

            r = rects[1];
            // Drawing that button at width 200 stretches the 80-pixel middle to 180 pixels between
            // the two 10-pixel caps. All three parts are stretched to the requested height.
            destination = new Rectangle(x + leftWidth, y, width - leftWidth - rightWidth, height);
            batch.Draw(tex, destination, r, color);
        }
    }
}
