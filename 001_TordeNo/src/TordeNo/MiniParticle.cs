/*
 * Keeps a fixed pool of particles that are reused instead of allocated. A particle is claimed from
 * the first free slot, then moved, pulled by gravity and bounced off three walls on each update.
 * Each live particle is drawn as a line from its previous position to its current one. Its alpha
 * fades as its remaining time runs down toward zero, and the slot is freed once that time is used
 * up.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Snippets;


namespace TordeNo
{
    internal class MiniParticle
    {
        public bool used = false;
        public Vector2 pos;
        public Vector2 lastPos;
        public Vector2 speed;
        public Color color;
        public float time = 1.0f;
    }


    static internal class MiniParticleManager
    {
        static MiniParticle[] parts;
        private const float MaxParticleTime = 1.0f;
        static Texture2D partRect;

        static MiniParticleManager()
        {
            partRect = Tools.safeLoadTexture2D("gfx/linePart");
            // The pool is created once with 512 slots. When every slot is in use, addParticle
            // returns without adding anything.
            parts = new MiniParticle[512];
            for (int i = 0; i < parts.Length; i++)
                parts[i] = new MiniParticle();
        }

        /// <summary>
        /// Adds a particle to the simulation
        /// </summary>
        public static void addParticle(Vector2 pos, Vector2 spd, Color col)
        {
            for(int i=0; i<parts.Length; i++)
            {
                if (!parts[i].used)
                {
                    parts[i].used = true;
                    parts[i].pos = pos;
                    // Setting lastPos to pos makes the first draw a zero-length line until update
                    // has run once.
                    parts[i].lastPos = pos;
                    parts[i].speed = spd;
                    parts[i].color = col;
                    parts[i].time = MaxParticleTime;
                    return;
                }
            }
        }

        /// <summary>
        /// Updates the particle simulation
        /// </summary>
        public static void update(float deltaTime)
        {
            for(int i = 0; i<parts.Length; i++)
            {
                if (parts[i].used)
                {
                    parts[i].lastPos = parts[i].pos;
                    parts[i].pos += parts[i].speed * deltaTime;
                    parts[i].time -= deltaTime;
                    // Once freed, the slot can be claimed by addParticle and is no longer drawn.
                    if (parts[i].time <= 0)
                        parts[i].used = false;

                    //gravity
                    parts[i].speed.Y += 10;

                    //collision
                    if (parts[i].pos.Y < 80)
                    {
                        parts[i].pos.Y = 80;
                        parts[i].speed.Y = -parts[i].speed.Y;
                    }
                    // The side walls sit at 10 and 230 times g.scale. At either wall the particle
                    // is clamped to it and its horizontal speed is reflected.
                    if (parts[i].pos.X < 10 * g.scale)
                    {
                        parts[i].pos.X = 10 * g.scale;
                        parts[i].speed.X = -parts[i].speed.X;
                    }
                    if (parts[i].pos.X > 230 * g.scale)
                    {
                        parts[i].pos.X = 230 * g.scale;
                        parts[i].speed.X = -parts[i].speed.X;
                    }
                }
            }
        }

        /// <summary>
        /// Draws the particles
        /// </summary>
        public static void draw()
        {
            int i;
            for (i = 0; i < parts.Length; i++)
            {
                if (parts[i].used)
                {
                    Color col = parts[i].color;
                    if (parts[i].time < MaxParticleTime)
                    {
                        // Alpha follows the remaining time. For example, time 0.5 gives 255 × 0.5
                        // = 127.5, which the byte cast truncates to 127.
                        col.A = (byte)(255.0f * parts[i].time);
                    }
                    LineRenderer.DrawLine(g.spriteBatch, partRect, parts[i].pos, parts[i].lastPos, col);
                }
            }
        }

    }
}
