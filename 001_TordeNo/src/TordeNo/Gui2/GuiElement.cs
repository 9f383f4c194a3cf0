/*
 * Abstract base for Gui2 elements, giving each one an id string and a screen rectangle. Subclasses
 * must implement draw and may override the empty update and onMouseOver hooks.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TordeNo.Gui2
{
    public abstract class GuiElement
    {
        public string elementID;

        public Rectangle rect;
        public abstract void draw(SpriteBatch batch);
        public virtual void update()
        {
        }

        public virtual void onMouseOver()
        {

        }

    }
}
