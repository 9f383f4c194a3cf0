/*
 * Keeps a fixed pool of 128 debris pieces. Adding one takes the first unused slot with a random
 * velocity of up to ±300 per axis and does nothing when every slot is in use. Each update lowers
 * alpha by one per second, so a piece lasts at most one second; it moves by its speed scaled by
 * alpha, slowing as it fades, while its Y speed grows by 20 per second.
 */
namespace TordeNo
{
    using snippets_PCL;
    using Snippets;

    internal static class FlyingDebrisManager
    {
        private static FlyingDebris[] flyingDebris = new FlyingDebris[128];

        public static void initialize()
        {
            for (int i = 0; i < flyingDebris.Length; i++)
            {
                flyingDebris[i].used = false;
            }
        }

        public static void addFlyingDebris(Microsoft.Xna.Framework.Vector2 position, int dropColor)
        {
            for (int i = 0; i < flyingDebris.Length; i++)
            {
                if (flyingDebris[i].used == false)
                {
                    flyingDebris[i].used = true;
                    flyingDebris[i].position = position;
                    flyingDebris[i].speed = new Microsoft.Xna.Framework.Vector2(cpp.fRandBetween(-300, 300), cpp.fRandBetween(-300, 300));
                    flyingDebris[i].alpha = 1.0f;
                    flyingDebris[i].dropColor = dropColor;
                    break;
                }
            }
        }

        public static void update(TordeNoTime gt)
        {
            for (int i = 0; i < flyingDebris.Length; i++)
            {
                if (flyingDebris[i].used == true)
                {
                    flyingDebris[i].alpha -= gt.secondsThisFrame;
                    if (flyingDebris[i].alpha <= 0.0f)
                    {
                        flyingDebris[i].used = false;
                    }
                    else
                    {
                        flyingDebris[i].position += flyingDebris[i].speed * gt.secondsThisFrame * flyingDebris[i].alpha;
                        flyingDebris[i].speed.Y += 20 * gt.secondsThisFrame;
                    }
                }
            }
        }

        public static void draw(TordeNoTime gt)
        {
        }
    }
}
