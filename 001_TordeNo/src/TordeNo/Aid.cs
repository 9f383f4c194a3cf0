/*
 * Represents one falling pickup. Each frame, live moves it down unless it is fading out. render
 * draws it from its type character: the diamond sprite for '*', or a cell of Gfx.goodAids for the
 * mapped letters. An x of 0 marks the pickup as off, and render then draws nothing. A nonzero
 * disappearing counter switches render to a short sequence of frames taken from bepast.
 */
using System.Linq;
using Microsoft.Xna.Framework;

namespace TordeNo
{
    public class Aid
    {
        public int x, y;
        public char type;
        /// <summary>
        /// Stays 0 while the pickup falls normally; any other value makes render play the fade
        /// frames and stops live from moving it.
        /// </summary>
        public int disappearing;
        private SpriteEnum[] bepast = { SpriteEnum.PAST_DESF00, SpriteEnum.PAST_DESF00, SpriteEnum.PAST_DESF01, SpriteEnum.PAST_DESF02, SpriteEnum.PAST_DESF03, SpriteEnum.PAST_DESF04, SpriteEnum.PAST_DESF05 };

        public void live()
        {
            if (disappearing == 0)
            {
                // Difficulty 0 falls one unit per call; any other difficulty falls two.
                if (g.partida.dificultat == 0)
                    y += 1;
                else
                    y += 2;
            }

            // Once the pickup passes y 340 it is turned off by zeroing x, which render checks
            // first.
            if (y > 340)
                x = 0;
        }

        public void renderDisappear()
        {
            // The counter is advanced before indexing, so a counter of 1 draws bepast[2]. When it
            // reaches 7, the array length, it is set to -1 and that frame draws nothing.
            disappearing++;
            if (disappearing >= bepast.Count())
            {
                disappearing = -1;
                return;
            }
            var sprite = bepast[disappearing];
            g.spriteManager.blitSprite(x, y, sprite, 18);
        }

        public void render()
        {
            if (x == 0)
                return;

            if (disappearing != 0)
            {
                    renderDisappear();
                    return;
            }

            Gfx.AidTypeEnum aidType;
            Rectangle sourceRectangle, destRectangle;
            // '*' uses its own texture and is drawn one pixel up and left of x,y, at 18 by 10
            // logical pixels multiplied by g.scale.
            if (type == '*')
            {
                var megasource = DiamondTools.getDiamondRectangle(-1);
                destRectangle.X = (x-1) * g.scale;
                destRectangle.Y = (y-1) * g.scale;
                destRectangle.Width = (g.scale * 18);
                destRectangle.Height = (g.scale * 10);
                g.spriteBatch.Draw(g.megapower, destRectangle, megasource, Microsoft.Xna.Framework.Color.White);
                return;
            }
            // Letters listed with a bare return, and any character not listed at all, draw
            // nothing.
            switch (type)
            {
                default: return;
                case 'C':
                    aidType = Gfx.AidTypeEnum.C;
                    break;
                case 'R':
                    aidType = Gfx.AidTypeEnum.R;
                    break;
                case 'E':
                    aidType = Gfx.AidTypeEnum.E;
                    break;
                case 'D':
                    aidType = Gfx.AidTypeEnum.D;
                    break;
                case 'S':
                    aidType = Gfx.AidTypeEnum.S;
                    break;
                case 'M':
                    aidType = Gfx.AidTypeEnum.M;
                    break;
                case 'P':
                    aidType = Gfx.AidTypeEnum.P;
                    break;
                case 'L':
                    aidType = Gfx.AidTypeEnum.L;
                    break;
                case 'B':
                    aidType = Gfx.AidTypeEnum.B;
                    break;
                case '?':
                    aidType = Gfx.AidTypeEnum.Unknown;
                    break;
                case 'O':
                    aidType = Gfx.AidTypeEnum.O;
                    break;
                case '@':
                case 'A':
                case 'F':
                case 'G':
                case 'H':
                case 'I':
                case 'J':
                case 'K':
                case 'N':
                case 'Q':
                    return;
            }

            // The source cell comes from the table indexed by the enum. Position and size are both
            // multiplied by g.scale, so with scale 2 an x of 50 lands at 100.
            sourceRectangle = Gfx.goodAids.aid[(int)aidType];
            destRectangle.X = x * g.scale;
            destRectangle.Y = y * g.scale;
            destRectangle.Width = sourceRectangle.Width * g.scale;
            destRectangle.Height = sourceRectangle.Height * g.scale;
            g.spriteBatch.Draw(Gfx.tex, destRectangle, sourceRectangle, Microsoft.Xna.Framework.Color.White);
        }
    }
}
