/*
 * Holds the bricks of a level and the rules for each brick. BrickContainer builds bricks from
 * level characters: digits for multi-hit bricks, 'i' for indestructible, and letters for colours.
 * It keeps them in brickList, which Ball scans each substep through ballCollision. Brick.hit
 * applies damage, updates score, progress trophies, sound and effects, and when the brick breaks
 * it may spawn the stored aid through g.game.addAid. A broken brick stays in the list; used false
 * removes it from collision, counting and drawing.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Snippets;
using Microsoft.Xna.Framework;


namespace TordeNo
{
    [DebuggerDisplay("x={x} y={y}")]
    public class Brick
    {

        /// <summary>
        /// Becomes false once the brick is broken; such bricks stay in brickList but are skipped.
        /// </summary>
        public bool used;
        public BrickType type;
        public int color;
        /// <summary>
        /// initialLife keeps the starting life so render can show damage stages.
        /// </summary>
        public int life, initialLife;
        public char premi;
        /// <summary>
        /// hit sets this to 8, and render picks flash frames from particular values of it.
        /// </summary>
        public int requireRepaint;
        public int x, y;
        public int id;

        public Brick()
        {
            used = false;
        }

        /// <summary>
        /// First rejects by the ball's bounding box. Then it accepts when the centre lies within
        /// the brick's row or column span. Otherwise it tests the four corners, accepting when a
        /// squared distance is below radius squared. For a brick at 100,40 with radius 4, a ball at
        /// 98,38 hits corner 100,40 (4 + 4 &lt; 16), but one at 97,37 does not (9 + 9 = 18).
        /// </summary>
        public bool ballCollision(int ballX, int ballY, int radii, int ballvx, int ballvy)
        {
            if (ballY + radii <= y)
                return false;
            if (ballY - radii >= (y + 12))
                return false;
            if (ballX + radii <= x)
                return false;
            if (ballX - radii >= x + 20)
                return false;

            if (ballY > y && ballY < y + 12)
                return true;
            if (ballX > x && ballX < x + 20)
                return true;

            int radius = radii * radii;
            int difx = x - ballX;
            int dify = y - ballY;
            if ((difx * difx + dify * dify) < radius)
                return true;
            difx = x + 20 - ballX;
            dify = y - ballY;
            if ((difx * difx + dify * dify) < radius)
                return true;
            difx = x - ballX;
            dify = y + 12 - ballY;
            if ((difx * difx + dify * dify) < radius)
                return true;
            difx = x + 20 - ballX;
            dify = y + 12 - ballY;
            if ((difx * difx + dify * dify) < radius)
                return true;

            return false;
        }

        /// <summary>
        /// Returns 0 without any effect for a brick whose life is already negative, and 1
        /// otherwise. A negative hitValue selects a quiet mode: its magnitude is used, the break
        /// sound is skipped, and the value passed to cpp.chance for an aid falls from 100 to 40.
        /// </summary>
        public int hit(int hitValue, object hittingObject)
        {
            bool minusMode = false;
            if (hitValue < 0)
            {
                minusMode = true;
                hitValue = -hitValue;
            }
            if (this.life < 0)
                return 0;

            requireRepaint = 8;

            // Indestructible bricks never lose life. Any other hit resets
            // g.partida.tempsSenseTocarPal, which Ball.live watches, and a strong brick scores 10
            // per hit.
            if (this.type != BrickType.BT_INDESTRUCTIBLE)
            {
                this.life -= hitValue;
                g.partida.tempsSenseTocarPal = 0;
                if (type == BrickType.BT_STRONG)
                    g.partida.score += 10;
            }
            // Only a strength of 999 removes an indestructible brick. Its life stays positive, so
            // the hard-hit sound plays below and no break score or aid follows.
            if (type == BrickType.BT_INDESTRUCTIBLE && hitValue == 999)
            {
                used = false;
                g.progress.indestructibleBrokenBricks++;
                TrophyManager.setProgress(TrophyType.IndestructibleBrickBreaker, g.progress.indestructibleBrokenBricks / 1000.0f, false);
            }

            // Breaking counts toward brokenBricks. The sound pan is (x - 120) / 200, so x 120 is
            // centred and x 220 gives 0.5.
            if (this.life <= 0)
            {
                g.progress.brokenBricks++;
                TrophyManager.setProgress(TrophyType.MasterBrickBreaker, g.progress.brokenBricks / 40000.0f, false);
                this.used = false;

                if (!minusMode)
                    Sound.playSfxPanning(Sound.hitBrick, (this.x - 120) / 200.0f);


                // Strong bricks get no random effect here, only the particles added below.
                if (type != BrickType.BT_STRONG)
                {
                    FX.addRandFx(x + 10, y + 6, this.getBrickColorForEffect());
                }

                // Break score is 80 for a strong brick, on top of 10 per hit, and 30 + 10 * color
                // for others; colour 3 gives 60.
                if (hitValue < 0)
                    g.partida.score += 20;
                else if (type == BrickType.BT_INDESTRUCTIBLE)
                    g.partida.score += 110;
                else if (type == BrickType.BT_STRONG)
                    g.partida.score += 80;
                else
                    g.partida.score += 30 + (color * 10);

                addBrickDestructionParticles(hittingObject);

            }
            else
            {
                // An unbroken brick hit with nonzero strength outside quiet mode plays the
                // hard-hit sound. It also adds a random effect unless the brick is indestructible
                // or the strength is 999.
                if (!minusMode && hitValue != 0)
                {
                    if (type != BrickType.BT_INDESTRUCTIBLE && hitValue != 999)
                    {
                        FX.addRandFx(x + 10, y + 6, this.getBrickColorForEffect());
                    }

                    Sound.playSfxPanning(Sound.sndHardHit, (this.x - 120) / 200.0f);
                }
            }
            // Aids come only from bricks broken with ordinary strength; breaks at strength 999 or
            // 0 drop nothing.
            if ((hitValue != 999) && hitValue != 0 && type != BrickType.BT_INDESTRUCTIBLE && this.life <= 0)
            {
                int chanceGoodAid = 100;
                if (minusMode)
                    chanceGoodAid = 40;
                if (cpp.chance(chanceGoodAid))
                {
                    g.game.addAid(x + 2, y + 2, this.premi);
                }
                else
                    chanceGoodAid = 0;
            }
            return 1;
        }

        private void addBrickDestructionParticles(object hittingObject)
        {
            int i, j;
            // Particles fly upward by default. When a ball did the hitting, they follow its
            // pre-bounce velocity normalised to length 400, plus a random spread of up to 200 on
            // each axis.
            Vector2 referenceDirection = new Vector2(0, -500);
            float randAngleX = 200;
            float randAngleY = 200;
            if (hittingObject is Ball)
            {
                referenceDirection = (hittingObject as Ball).lastV;
                referenceDirection.Normalize();
                referenceDirection = referenceDirection * 400;
            }

            Color color = getBrickColorForEffect();

            // An 8 by 4 grid of 32 particles, placed 2 pixels apart over the brick and converted
            // to screen coordinates through g.scale.
            for (i = 0; i < 8; i++)
                for (j = 0; j < 4; j++)
                {
                    var origin = new Vector2(x + i * 2, y + j * 2) * g.scale;
                    var randomAngle = new Vector2(cpp.fRandBetween(-randAngleX, randAngleX), cpp.fRandBetween(-randAngleY, randAngleY));
                    var velocity = randomAngle + referenceDirection;
                    MiniParticleManager.addParticle(origin, velocity, color);
                }
        }

        /// <summary>
        /// Stores the aid character dropped when the brick breaks. Difficulty 0 replaces 'S' with
        /// 'E', and on levels divisible by 100, including level 0, 'B' becomes '?'.
        /// </summary>
        public void assignAid(char aid)
        {
            if (g.partida.dificultat == 0 && aid == 'S')
                aid = 'E';
            if (g.partida.level % 100==0 && aid=='B')
                aid = '?';
            premi = aid;
        }

        /// <summary>
        /// Colour indices 1 to 7 map to fixed colours; any other index, including 0, gives grey.
        /// </summary>
        public Color getBrickColor()
        {
            if (color == 1) return new Color(240, 88, 0);
            if (color == 2) return new Color(224, 200, 150);
            if (color == 3) return new Color(24, 184, 80);
            if (color == 4) return new Color(160, 128, 16);
            if (color == 5) return new Color(80, 56, 80);
            if (color == 6) return new Color(112, 208, 232);
            if (color == 7) return new Color(208, 208, 0);
            return new Color(200, 200, 200);
        }

        /// <summary>
        /// Strong bricks get a random colour; other bricks use this method's own colour for each
        /// index, falling back to grey.
        /// </summary>
        public Color getBrickColorForEffect()
        {
            if (type == BrickType.BT_STRONG)
            {
                return new Color(128 + cpp.rand() % 128, cpp.rand() % 255, cpp.rand() % 255);
            }

            if (color == 1) return new Color(255, 0, 0);
            if (color == 2) return new Color(224, 200, 150);
            if (color == 3) return new Color(0, 255, 0);
            if (color == 4) return new Color(160, 128, 16);
            if (color == 5) return new Color(0, 0, 0);
            if (color == 6) return new Color(0, 255, 255);
            if (color == 7) return new Color(255, 255, 0);
            return new Color(200, 200, 200);
        }


        public void render()
        {
            if (used == false) return;
            int i, jj;
            Microsoft.Xna.Framework.Rectangle sourceRectangle = new Microsoft.Xna.Framework.Rectangle();
            Microsoft.Xna.Framework.Rectangle destRectangle = new Microsoft.Xna.Framework.Rectangle();

            // The sprite sheet g.gfxPack1 is laid out in 20 by 12 cells, addressed by column i and
            // row jj. A type whose value is 0 uses column 0, with the colour as the row.
            if ((int)type == 0)
            {
                i = 0;
                jj = color;
            }
            else
            {
                // Strong bricks show damage. At full life they use row 0, and two-life bricks use
                // row 3 once hit. Three-life bricks use row 1, then row 3 at life 1. Others use
                // rows 1, 2 and 3 as life falls, then alternate rows 3 and 4 by requireRepaint's
                // lowest bit. For example, initialLife 5 with life 3 gives row 2.
                if (type == BrickType.BT_STRONG)
                {
                    i = 1;
                    if (life == initialLife)
                        jj = 0;
                    else if (initialLife == 2)
                        jj = 3;
                    else if (initialLife == 3)
                    {
                        if (life == 1)
                            jj = 3;
                        else
                            jj = 1;
                    }
                    else if (life == (initialLife - 1))
                        jj = 1;
                    else if (life == (initialLife - 2))
                        jj = 2;
                    else if (life == (initialLife - 3))
                        jj = 3;
                    else
                    {
                        jj = 3;
                        if ((requireRepaint & 1) > 0)
                            jj = 4;
                    }

                }
                else
                {
                    // Other types use row 5, switching to rows 6, 7, 7 and 6 when requireRepaint
                    // is 6, 5, 4 or 3.
                    i = 1;
                    jj = 5;
                    if (this.requireRepaint == 6)
                        jj = 6;
                    if (this.requireRepaint == 5)
                        jj = 7;
                    if (this.requireRepaint == 4)
                        jj = 7;
                    if (this.requireRepaint == 3)
                        jj = 6;
                }
            }
            sourceRectangle.X = i * 20;
            sourceRectangle.Y = jj * 12;
            sourceRectangle.Width = 20;
            sourceRectangle.Height = 12;

            destRectangle.X = x * g.scale;
            destRectangle.Y = y * g.scale;
            destRectangle.Width = (20 * g.scale);
            destRectangle.Height = (12 * g.scale);
            g.spriteBatch.Draw(g.gfxPack1, destRectangle, sourceRectangle, Microsoft.Xna.Framework.Color.White);
        }


    }

    public class BrickContainer
    {
        public int initialBrickCount = 0;
        public List<Brick> brickList = new List<Brick>();
        private int brickWidth = 20;
        private int brickHeight = 12;

        public BrickContainer()
        {
            for (int i = 0; i < brickList.Count(); i++)
            {
                brickList[i] = new Brick();
            }
        }

        /// <summary>
        /// Counts only bricks still marked used; Ball stores this count when it enters mega mode.
        /// </summary>
        public int getIngameBricks()
        {
            int i;
            int result = 0;
            for (i = 0; i < brickList.Count(); i++)
                if (brickList[i].used) result++;
            return result;
        }

        /// <summary>
        /// Marks the given brick live and clears its repaint counter before appending it.
        /// </summary>
        public void addBrick(Brick br)
        {
            br.requireRepaint = 0;
            br.used = true;
            brickList.Add(br);
        }

        public void addBrick(int x, int y, char type)
        {
            Brick b = new Brick();
            // id is the brick's index in brickList at insertion time.
            b.id = brickList.Count();
            b.x = x;
            b.y = y;
            b.life = 1;
            b.used = true;
            b.type = BrickType.BT_NORMAL;
            b.requireRepaint = 0;

            // Characters '2' to '9' make a strong brick whose life is the digit: '5' is 53, and
            // minus 48 gives 5.
            if (type >= '2' && type <= '9')
            {
                b.type = BrickType.BT_STRONG;
                b.life = type;
                b.life -= 48;
            }
            else if (type == 'i' || type == 'I')
            {
                // Indestructible bricks keep life 1 and colour 0.
                b.type = BrickType.BT_INDESTRUCTIBLE;
            }
            else
            {
                // Letters map to colour indices regardless of case; any other character, such as
                // '1' or 'r', gives colour 1.
                switch (type)
                {
                    case 'g':
                    case 'G': b.color = 3; break;
                    case 'b':
                    case 'B': b.color = 6; break;
                    case 'y':
                    case 'Y': b.color = 7; break;
                    case 'w':
                    case 'W': b.color = 0; break;
                    case 'o':
                    case 'O': b.color = 2; break;
                    case 'l':
                    case 'L': b.color = 4; break;
                    case 'k':
                    case 'K': b.color = 5; break;
                    default: b.color = 1; break;
                }
            }

            // Recorded after the type switch, so a strong brick starts with initialLife equal to
            // its digit.
            b.initialLife = b.life;

            brickList.Add(b);
        }

        public void reset()
        {
            brickList.Clear();
        }

        /// <summary>
        /// Returns the first brick in list order whose 20 by 12 box overlaps the rectangle, used or
        /// not, or null if none does. Edges that only touch do not count, so a brick at x 100 and a
        /// rectangle starting at x 120 do not overlap.
        /// </summary>
        public Brick getBrickAt(int left, int top, int width, int height)
        {
            int i;
            Brick br;

            int right = left + width;
            int bottom = top + height;

            for (i = 0; i < brickList.Count(); i++)
            {
                br = brickList[i];
                if (br.x < right && (br.x + brickWidth) > left &&
                    br.y < bottom && br.y + brickHeight > top)
                    return br;
            }
            return null;


        }




    }




}
