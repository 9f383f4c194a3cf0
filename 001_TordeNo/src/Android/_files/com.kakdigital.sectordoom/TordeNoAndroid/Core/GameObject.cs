/*
 * Base class for placed level objects. Each instance gets a sequential id and a sprite rectangle
 * whose width sets its scale. The per-frame update handles rail-mode timed disappearance and a
 * simple vertical bounce.
 */
using System.Xml.Serialization;
using Snippets;
using Microsoft.Xna.Framework;

namespace TordeNo
{
    [XmlInclude(typeof(IngameThing))]
    public class GameObject : IngameThing
    {
        public GameObjectEnum type;
        public bool visible;

        public float disappearTime = -1;
        public float scale = 1;
        protected Rectangle staticItemSpriteRectangle;        

        public int objectID;
        /// <summary>
        /// Shared counter incremented by every constructor call, so ids are never reused within a
        /// run.
        /// </summary>
        static public int nextObjectID = 0;

        public float bouncingY = 0;
        public float speedY = 0;

        public GameObject()
        {
            objectID = nextObjectID++;
        }

        public virtual Rectangle getSourceSpriteRectangle()
        {
            return staticItemSpriteRectangle;
        }

        public void setStaticSpriteRectangle(Rectangle rect)
        {
            staticItemSpriteRectangle = rect;
            // Scale makes the sprite render as if it were 256 pixels wide; a 64-pixel-wide
            // rectangle gives a scale of 4.
            scale = 256f / staticItemSpriteRectangle.Width;
        }

        public virtual void update(TordeNoTime kgt)
        {
            if (!visible) return;

            if (pcfg.railModeVersion && disappearTime != -1)
            {
                disappearTime -= kgt.secondsThisFrame;
                if (disappearTime <= 0)
                {
                    visible = false;
                    return;
                }
            }

            if (speedY == 0 && bouncingY == 0) return;

            // Gravity removes 0.25 units of speed per second. On reaching the floor, speed
            // reverses keeping 75%, and stops below 0.01; a landing at -0.2 bounces back at 0.15.
            speedY -= kgt.secondsThisFrame * 0.25f;
            bouncingY += speedY;
            if (bouncingY < 0)
            {
                bouncingY = 0;
                speedY = -speedY * 0.75f;
                if (speedY < 0.01f)
                    speedY = 0;
            }
        }
    }
}
