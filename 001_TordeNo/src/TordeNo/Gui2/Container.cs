/*
 * A GUI element that draws nothing of its own except a translucent magenta box over its rect, and
 * only when debugDraw is set. Width and Height simply read the rect inherited from GuiElement.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Snippets;

namespace TordeNo.Gui2
{
    class Container: GuiElement
    {
        public bool debugDraw;

        public override void draw(SpriteBatch batch)
        {
            if (debugDraw)
            {
                RectangleDrawer.draw(batch, new Rectangle(rect.X, rect.Y, rect.Width, rect.Height), new Color(255, 0, 255, 128), -1f);
            }
        }

        public int Width
        {
            get
            {
                return rect.Width;
            }
        }
        public int Height
        {
            get
            {
                return rect.Height;
            }
        }
    }
}
