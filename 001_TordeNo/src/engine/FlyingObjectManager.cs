/*
 * Keeps up to 16 sprites that move in a straight line toward a target, in a fixed array of static
 * slots. addObject takes the first free slot and gives the object a default one-second linear
 * move. draw runs each object's update and then draws it centred on its position, freeing the slot
 * once the update reports completion. initialize replaces the array, which drops every live
 * object.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Snippets;

namespace TordeNo
{
    class FlyingObjectManager
    {
        #region constants
        private const int MaxFlyingObjects = 16;
        #endregion

        #region static fields
        private static FlyingObject[] flyingObject;
        #endregion

        #region constructors
        static FlyingObjectManager()
        {
            initialize();
        }
        #endregion

        #region game methods
        public static void initialize()
        {
            flyingObject = new FlyingObject[MaxFlyingObjects];
        }

        public static FlyingObject addObject(Texture2D texture, Rectangle rect, Vector2 pos, Vector2 target)
        {
            int i;
            for (i = 0; i < MaxFlyingObjects; i++)
            {
                if (flyingObject[i] == null)
                {
                    break;
                }
            }

            // When all 16 slots are taken the result is null, so callers must check it before
            // setting fields.
            if (i == MaxFlyingObjects)
            {
                return null;
            }

            FlyingObject newObj = new FlyingObject();

            flyingObject[i] = newObj;

            newObj.alpha = 1;
            newObj.color = Color.White;
            newObj.pos = pos;
            newObj.initialPos = pos;
            newObj.timeToTarget = 1;
            newObj.target = target;
            newObj.tex = texture;
            newObj.rect = rect;
            // Callers may change updateFunc or timeToTarget on the returned object; currentTime
            // starts at 0 on the new instance.
            newObj.updateFunc = normalFOUpdate;
            newObj.width = texture.Width;
            newObj.height = texture.Height;

            return newObj;
        }

        static public bool normalFOUpdate(TordeNoTime gt, FlyingObject fo)
        {
            fo.currentTime += gt.secondsThisFrame;
            // With initialPos (0,0), target (100,50), timeToTarget 1 and currentTime 0.5, perc is
            // 0.5 and pos becomes (50,25). Only perc above 1 ends the move, so the object can
            // still be drawn exactly at the target.
            var perc = fo.currentTime / fo.timeToTarget;

            if (perc > 1)
            {
                return false;
            }

            fo.pos = fo.initialPos + (fo.target - fo.initialPos) * perc;
            return true;
        }
        #endregion

        #region drawing methods
        public static void draw(TordeNoTime gt)
        {
            for (int i = 0; i < MaxFlyingObjects; i++)
            {
                if (flyingObject[i] != null)
                {
                    var fo = flyingObject[i];
                    // The update runs before drawing, so a finished object is removed in the same
                    // pass without a final draw.
                    if (!fo.updateFunc(gt, fo))
                    {
                        flyingObject[i] = null;
                        continue;
                    }

                    // Rect width and height are ints, so halving truncates: a rect 45 wide gives
                    // an offset of 22.
                    var x = fo.pos.X - fo.rect.Width / 2;
                    var y = fo.pos.Y - fo.rect.Height / 2;

                    g.spriteBatch.Draw(fo.tex, new Rectangle((int)x, (int)y, fo.rect.Width, fo.rect.Height), fo.rect, fo.color);
                }
            }
        }
        #endregion
    }
}
