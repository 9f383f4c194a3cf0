/*
 * Keeps up to 64 strings that slide linearly from a start position to a target over a given time,
 * optionally fading, and prints them centred with a shared font. addText claims the first free
 * slot and returns the record, so callers can then change fields such as scale or decreaseAlpha.
 * draw advances and prints each live entry and frees its slot once its time runs out. initialize
 * replaces the array, discarding all live texts.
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
    class FlyingTextManager
    {
        #region constants
        private const int FLYING_TEXT_ITEMS = 64;
        #endregion

        #region static fields
        private static FlyingText[] flyingText;
        #endregion

        #region constructors
        static FlyingTextManager()
        {
            initialize();
        }
        #endregion

        #region game methods
        public static void initialize()
        {
            flyingText = new FlyingText[FLYING_TEXT_ITEMS];
        }

        public static FlyingText addText(string text, Vector2 pos, Vector2 target, float timeToArrive, Color col)
        {
            int i;
            for (i = 0; i < FLYING_TEXT_ITEMS; i++)
            {
                if (flyingText[i] == null)
                {
                    break;
                }
            }

            // When the pool is full the result is null; no existing text is overwritten.
            if (i == FLYING_TEXT_ITEMS)
            {
                return null;
            }

            FlyingText ft = new FlyingText();

            flyingText[i] = ft;

            ft.alpha = 1;
            ft.decreaseAlpha = false;
            ft.color = col;
            ft.pos = pos;
            ft.target = target;
            ft.text = text;
            ft.scale = 1;
            ft.timeToArrive = timeToArrive;
            ft.accumulatedTime = 0;
            ft.startPos = pos;

            return ft;
        }
        #endregion

        #region drawing methods
        public static void draw(TordeNoTime gt)
        {
            for (int i = 0; i < FLYING_TEXT_ITEMS; i++)
            {
                if (flyingText[i] != null)
                {
                    var ft = flyingText[i];

                    // Progress uses the time from before this frame is added, so the first print
                    // is at startPos. Because pos is rebuilt from startPos each frame, the edge
                    // clamp below never builds up.
                    var perc = ft.accumulatedTime / ft.timeToArrive;
                    ft.pos = ft.startPos + (ft.target - ft.startPos) * perc;

                    if (ft.decreaseAlpha)
                    {
                        // At perc 0.5, A is 255 - 127.5, which the cast truncates to 127; only the
                        // alpha byte of color changes.
                        ft.alpha = perc;
                        ft.color.A = (byte)(255 - ft.alpha * 255);
                    }

                    // Colour and scale live on the shared font, so they are set for each text just
                    // before it is measured and printed.
                    g.ingameFont.setDefaultColor(ft.color);

                    var renderFlags = PrintFlags.CenterX | PrintFlags.CenterY;
                    if (ft.scale != 1)
                    {
                        renderFlags |= PrintFlags.Scale;
                        g.ingameFont.setScale(ft.scale, ft.scale);
                    }

                    var width = g.ingameFont.getTextWidth(ft.text, renderFlags);

                    // keep always inside the screen
                    if (ft.pos.X < width / 2)
                    {
                        // Moves a centred text right so that its left edge sits at x 0.
                        ft.pos.X = width / 2;
                    }

                    if (ft.pos.X > g.guiWidth - width / 2)
                    {
                        ft.pos.X = g.screenWidth - width / 2;
                    }

                    g.ingameFont.print(g.spriteBatch, (int)ft.pos.X, (int)ft.pos.Y, ft.text, renderFlags);

                    // With timeToArrive 1 and frames of 0.25 seconds, the text prints at perc 0,
                    // 0.25, 0.5 and 0.75 and is removed after the fourth frame, so it is never
                    // printed exactly at the target.
                    ft.accumulatedTime += gt.secondsThisFrame;

                    if (ft.accumulatedTime >= ft.timeToArrive)
                    {
                        flyingText[i] = null;
                        continue;
                    }

                }
            }
        }
        #endregion
    }
}
