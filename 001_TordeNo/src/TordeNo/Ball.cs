/*
 * Moves and draws a ball whose position and velocity are fixed-point integers with 16 fractional
 * bits, so x >> 16 is the pixel column. Each live call splits the move into four substeps; after
 * each one it checks bricks, then walls, then g.partida.pal.processOneBall. Contact with one brick
 * or a pair reflects the velocity, pushes the ball out and calls Brick.hit with strength 1, 0 for
 * a fake ball, or 999 for a mega ball. While megaBall is positive the ball passes through bricks
 * without bouncing, and render draws a trail from stored positions.
 */
using System.Collections.Generic;
using System.Linq;
using TordeNo;
using Microsoft.Xna.Framework;
using Snippets;

namespace TordeNo
{
    public class Ball
    {

        /// <summary>
        /// Radius in pixels, used in the brick, wall and sticky-clamp checks.
        /// </summary>
        public int radi = 4;
        public int x, y;
        public int vx, vy;
        /// <summary>
        /// Velocity captured before this substep's brick checks and before any reflection; Brick
        /// uses it to aim its destruction particles.
        /// </summary>
        public Vector2 lastV;
        /// <summary>
        /// 0 for a real ball. Positive values count up each rendered frame and on each brick hit,
        /// and render resets the counter to 0 after 500.
        /// </summary>
        public int fakeBall;
        public bool attached;
        /// <summary>
        /// Positive while the ball smashes through bricks. live sets it to 2 after a long time
        /// without touching the paddle, and setMegaBall can also set it.
        /// </summary>
        public int megaBall;
        public int lastX, lastY;
        public int megaBallBricks;

        /// <summary>
        /// Fixed-point trail positions, oldest first, recorded only in mega mode and capped at
        /// rastreLen entries.
        /// </summary>
        public List<Vector2> lastPositionList = new List<Vector2>();
        /// <summary>
        /// Rolling record of the last four substeps' brick contacts, holding null where there was
        /// no contact or a pair was handled.
        /// </summary>
        private List<Brick> lastFrameTouch = new List<Brick>();

        public Ball()
        {
            x = y = vx = vy = 0;
            attached = true;
            megaBall = 0;
            fakeBall = 0;
        }

        /// <summary>
        /// A value of zero turns mega mode off and clears the trail. A new positive value while
        /// already in mega mode also restarts the trail. The current in-game brick count is stored
        /// in megaBallBricks.
        /// </summary>
        public void setMegaBall(int value)
        {
            if (value == 0)
            {
                lastPositionList.Clear();
                megaBall = 0;
                return;
            }

            if (megaBall > 0)
            {
                lastPositionList.Clear();
            }

            megaBall = value;
            megaBallBricks = g.brickContainer.getIngameBricks();
        }

        private void process1BrickCollision(Brick br)
        {
            int dif1, dif2, aux;
            bool horizontalCollision = false;
            // A brick is 20 by 12 pixels, so its centre is at +10, +6. The ball's quadrant around
            // that centre picks the nearest corner, and the gap to the brick's side edge is
            // compared with the gap to its top or bottom edge. Example: brick at 100,40 and ball
            // at 95,38 give dif1 = 5 and dif2 = 2, so the side is hit and vx reverses.
            int ballCenterX = x >> 16;
            int ballCenterY = y >> 16;
            int brickCenterX = br.x + 10;
            int brickCenterY = br.y + 6;

            if (ballCenterX < brickCenterX && ballCenterY < brickCenterY)
            {
                dif1 = br.x - ballCenterX;
                dif2 = br.y - ballCenterY;
                if (dif1 > dif2)
                    horizontalCollision = true;
                else
                    horizontalCollision = false;
            }
            else
            {
                if (ballCenterX >= brickCenterX && ballCenterY < brickCenterY)
                {
                    dif1 = ballCenterX - (br.x + 20);
                    dif2 = br.y - ballCenterY;
                    if (dif1 > dif2)
                        horizontalCollision = true;
                    else
                        horizontalCollision = false;
                }
                else
                {
                    if (ballCenterX < brickCenterX && ballCenterY >= brickCenterY)
                    {
                        dif1 = br.x - ballCenterX;
                        dif2 = ballCenterY - (br.y + 12);
                        if (dif1 > dif2)
                            horizontalCollision = true;
                        else
                            horizontalCollision = false;
                    }
                    else
                    {
                        if (ballCenterX >= brickCenterX && ballCenterY >= brickCenterY)
                        {
                            dif1 = ballCenterX - (br.x + 20);
                            dif2 = ballCenterY - (br.y + 12);
                            if (dif1 > dif2)
                                horizontalCollision = true;
                            else
                                horizontalCollision = false;
                        }
                    }
                }
            }

            // Overrides that guess by direction. Reversing vy is skipped when the ball's centre is
            // above the brick's top edge while moving up, or below it while moving down; the side
            // is used instead. The same test on the left edge decides for vx.
            dif1 = br.x - (x >> 16);
            dif2 = br.y - (y >> 16);
            if (horizontalCollision == false)
            {
                if (vy < 0 && dif2 > 0)
                    horizontalCollision = true;
                if (vy > 0 && dif2 < 0)
                    horizontalCollision = true;
            }
            else
            {
                if (vx < 0 && dif1 > 0)
                    horizontalCollision = false;
                if (vx > 0 && dif1 < 0)
                    horizontalCollision = false;
            }

            // A mega ball keeps its path. Otherwise the ball is also snapped just outside the face
            // it now moves away from. With brick y 40 and radius 4, a downward bounce puts y at 56
            // << 16 and an upward one at 36 << 16.
            if (this.megaBall <= 0)
            {
                if (horizontalCollision == false)
                {
                    vy = -vy;
                    if (vy > 0)
                        y = (br.y + 12 + radi) << 16;
                    else
                        y = (br.y - (radi)) << 16;
                }
                else
                {
                    vx = -vx;
                    if (vx > 0)
                        x = (br.x + 20 + radi) << 16;
                    else
                        x = (br.x - (radi)) << 16;
                }
            }

            // Hit strength is 1 normally and 0 for a fake ball, which also advances its counter. A
            // mega ball uses 999, which wins over both.
            aux = 1;
            if (fakeBall > 0)
            {
                aux = 0;
                fakeBall++;
            }
            if (megaBall > 0)
                aux = 999;
            br.hit(aux, this);
            return;
        }

        private void process2BrickCollision(Brick b1, Brick b2)
        {
            int dif1, dif2, di2, dj2;
            // kx 0 means the two bricks share a column and form a vertical wall, so only vx
            // reverses. ky 0 means they share a row, so only vy reverses. Otherwise both
            // components reverse. Positions are pushed out from b1's edges.
            int kx = cpp.abs(b1.x - b2.x);
            int ky = cpp.abs(b1.y - b2.y);
            
            if (megaBall <= 0)
            {
                if (kx == 0)
                {
                    vx = -vx;
                    if (vx > 0)
                        x = ((b1.x + 20 + radi) << 16);
                    else
                        x = ((b1.x - (radi)) << 16);
                }
                else
                {
                    if (ky == 0)
                    {
                        vy = -vy;
                        if (vy > 0)
                            y = ((b1.y + 12 + radi) << 16);
                        else
                            y = ((b1.y - (radi)) << 16);
                    }
                    else
                    {
                        vy = -vy;
                        vx = -vx;
                    }
                }
            }


            // Offsets from each brick's top-left corner are taken after the ball has been moved
            // out.
            dif1 = (x >> 16) - b1.x;
            dif2 = (y >> 16) - b1.y;
            di2 = (x >> 16) - b2.x;
            dj2 = (y >> 16) - b2.y;

            int aux = 1;
            if (fakeBall > 0)
            {
                aux = 0;
                fakeBall++;
            }
            
            if (megaBall > 0)
                aux = 999;

            // Diagonal pairs are both hit. Aligned pairs hit only the brick whose corner is nearer
            // by squared distance, with ties going to b1.
            if (kx != 0 && ky != 0)
            {
                b1.hit(aux, this);
                b2.hit(aux, this);
                return;
            }

            if (dif1 * dif1 + dif2 * dif2 > di2 * di2 + dj2 * dj2)
                b2.hit(aux, this);
            else
                b1.hit(aux, this);

            return;
        }

        private void processBrickCollision()
        {
            int i;
            int numChocs = 0;
            Brick b, theB1;
            Brick theB2 = null; ;
            theB1 = null;

            lastV = new Vector2(vx, vy);

            // Only used bricks are tested. The first contact goes to theB1 and each later one
            // overwrites theB2, so with three or more contacts the middle ones get no hit.
            for (i = 0; i < g.brickContainer.brickList.Count(); i++)
            {
                b = g.brickContainer.brickList[i];
                if (b.used == false) continue;
                if (b.ballCollision(x >> 16, y >> 16, radi, vx, vy) == true)
                {
                    if (numChocs == 0)
                        theB1 = b;
                    else
                        theB2 = b;
                    numChocs++;
                }
            }

            if (numChocs == 0)
            {
                lastFrameTouch.Add(null);
                if (lastFrameTouch.Count() > 4)
                {
                    lastFrameTouch.RemoveAt(0);
                }
                return;
            }

            if (numChocs == 1)
            {
                process1BrickCollision(theB1);
                lastFrameTouch.Add(theB1);
                if (lastFrameTouch.Count() > 4)
                {
                    lastFrameTouch.RemoveAt(0);
                }
                return;
            }

            // Two or more contacts take the pair path.
            process2BrickCollision(theB1, theB2);
            lastFrameTouch.Add(null);
            if (lastFrameTouch.Count() > 4)
            {
                lastFrameTouch.RemoveAt(0);
            }
        }

        private void processWallCollision()
        {
            // The left, right and top walls clamp the ball's centre to one radius inside the play
            // area and reverse the matching component; no bottom wall is checked here.
            if ((x >> 16) < radi + g.ingameX1)
            {
                x = (radi + g.ingameX1) << 16;
                vx = -vx;
            }
            if ((x >> 16) > g.ingameX2 - radi)
            {
                x = ((g.ingameX2 - radi)) << 16;
                vx = -vx;
            }
            if ((y >> 16) < radi + g.ingameY1)
            {
                y = (radi + g.ingameY1) << 16;
                vy = -vy;
            }
        }

        public void live()
        {
            lastX = x;
            lastY = y;

            // Brick.hit resets this counter on any non-indestructible hit; once it is above 900
            // the ball becomes a mega ball with value 2.
            if (g.partida.tempsSenseTocarPal > 900)
            {
                megaBall = 2;
                g.partida.tempsSenseTocarPal = 0;
            }

            if (attached)
            {
                // A ball held by a sticky paddle is only kept inside the side walls and does not
                // move this call.
                if (g.partida.pal.sticky)
                {
                    if (((x >> 16) - radi) < g.ingameX1)
                    {
                        x = (g.ingameX1 + radi) << 16;
                    }
                    if ((x >> 16) + radi > g.ingameX2)
                    {
                        x = (g.ingameX2 - radi) << 16;
                    }
                    return;
                }
            }

            // Forces at least 8192 units (1/8 pixel) of horizontal speed in either direction; a vx
            // of exactly 0 is left unchanged.
            if (vx > 0 && vx < 8192)
                vx = 8192;
            if (vx < 0 && vx > -8192)
                vx = -8192;
            attached = false;

            // Each of the four substeps adds a quarter of the velocity scaled by effectiveSpeed,
            // so brick, wall and paddle checks run at intermediate positions. If attached becomes
            // true inside the loop, movement stops but the checks continue.
            for (int j = 0; j < 4; j++)
            {
                if (!attached)
                {
                    x += (int)(vx * g.partida.effectiveSpeed / 4f);
                    y += (int)(vy * g.partida.effectiveSpeed / 4f);
                }
                processBrickCollision();
                processWallCollision();
                g.partida.pal.processOneBall(this);
            }

            if (this.megaBall > 0)
            {
                lastPositionList.Add(new Vector2(x, y));
                if (lastPositionList.Count() > rastreLen)
                {
                    lastPositionList.RemoveAt(0);
                }
            }

        }

        public const int rastreLen = 11;

        public void render()
        {

            if (megaBall > 0)
            {
                for (int i = 0; i < lastPositionList.Count(); i++)
                {
                    // Trail positions are fixed-point like x and y.
                    var x1 = (int)lastPositionList[i].X >> 16;
                    var y1 = (int)lastPositionList[i].Y >> 16;

                    x1 += 1 - cpp.rand() % 2;
                    y1 += 1 - cpp.rand() % 2;
                    // Older entries are fainter. With rastreLen 11, entry 0 gets alpha 0 and entry
                    // 10 gets 2560 / 22 = 116.
                    var alpha = (i * 256) / (rastreLen * 2);
                    g.spriteManager.blitSpriteAlpha(x1, y1, SpriteEnum.BALL_INCAN00, alpha, 5);
                }

                g.spriteManager.blitSprite(x >> 16, y >> 16, SpriteEnum.BALL_INCAN00, 20);
                return;
            }


            // The fake-ball counter does not advance while paused. Once it passes 500 the ball is
            // drawn as a normal ball from the next frame.
            if (fakeBall > 0)
            {
                if (!g.partida.pauseMode) fakeBall++;
                g.spriteManager.blitSprite(x >> 16, y >> 16, SpriteEnum.FAKE_BALL, 20);
                if (fakeBall > 500)
                {
                    fakeBall = 0;
                }
                return;
            }

            g.spriteManager.blitSprite(x >> 16, y >> 16, SpriteEnum.BALL_2, 20);
        }

        public void renderShadow()
        {
            // The shadow is drawn 10 pixels right and 12 down, at alpha 96.
            g.spriteManager.blitSpriteAlpha((x >> 16) + 10, (y >> 16) + 12, SpriteEnum.BALL_SHADOW, 96, 1);
        }

    }

}
