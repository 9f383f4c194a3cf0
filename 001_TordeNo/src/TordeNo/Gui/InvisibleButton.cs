/*
 * Registers a named clickable rectangle with MenuGenerator and can tint it magenta so the area is
 * visible on screen. The button classes call it right after drawing their sprite, using the same
 * ids that the menus compare against the result of MenuGenerator.RtUpdate.
 */
using Microsoft.Xna.Framework;
using Snippets;

namespace TordeNo.Gui
{
    class InvisibleButton
    {

        public static void place(string menuID, Rectangle rect, bool draw = false)
        {
            place(menuID, rect.X, rect.Y, rect.Width, rect.Height, draw);
        }
        public static void place(string menuID, int x, int y, int width, int height, bool draw = false)
        {
            MenuGenerator.addRectangle(new Rectangle(x, y, width, height), menuID);
            // The overlay is drawn only when draw is true, and every overload defaults draw to
            // false.
            if (draw)
            {
                RectangleDrawer.draw(g.spriteBatch, new Rectangle(x, y, width, height), new Color(255, 0, 255, 192), -1);
            }
        }
    }
}
