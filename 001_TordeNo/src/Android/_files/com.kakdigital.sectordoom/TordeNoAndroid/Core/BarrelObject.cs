/*
 * Destructible barrel that plays an explosion animation over its four sprite frames once its hit
 * points reach zero, and partway through deals area damage credited to whoever destroyed it.
 * receiveDamage starts the sequence and update advances it each frame, hiding the barrel once the
 * frames run out.
 */
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Snippets;

namespace TordeNo
{
    class BarrelObject : GameObject, IReceiveDamage
    {
        float hp = 30;

        float animationTime = 0;

        Rectangle[] spriteAnim = new Rectangle[] { ItemGfx.barrel1_0, ItemGfx.barrel1_1, ItemGfx.barrel1_2, ItemGfx.barrel1_3 };
        
        bool ejectedDamage = false;

        IngameLiveThing barrelDestroyer;
        
        public float receiveDamage(Vector2 hitPos, IngameLiveThing attacker, float damage)
        {
            // A destroyed barrel absorbs nothing, so further hits cannot restart the explosion or
            // award the score again.
            if (hp <= 0)
                return 0;

            hp -= damage;

            if (hp <= 0)
            {
                hp = 0;
                ejectedDamage = false;
                barrelDestroyer = attacker;

                Sound.playSfx(Sound.barrelExplode, position);
                ParticleManager.emitParticle(ParticleType.Explosion1, position, 0.3f);

                g.partida.onlineScore += 5;
            }
            
            return damage;
        }

        int getAnimationFrameWhenExploding()
        {
            // Frames start at index 1 and advance every 0.125 s, so 0.3 s of animation gives 1 + 2
            // = frame 3.
            return 1 + (int)(animationTime / 0.125f);
        }

        public override Rectangle getSourceSpriteRectangle()
        {
            if (hp > 0)
                return staticItemSpriteRectangle;

            int animFrame = getAnimationFrameWhenExploding();
            return spriteAnim[animFrame];
        }

        public override void update(TordeNoTime kgt)
        {
            if (hp > 0)
                return;

            animationTime += g.tordeNoTime.secondsThisFrame;

            int animFrame = getAnimationFrameWhenExploding();
            // The blast goes off once frame 3 is reached, which is after 0.25 s; the flag prevents
            // repeat blasts on later frames.
            if (animFrame > 2 && !ejectedDamage)
            {
                ejectedDamage = true;
                Explosions.produceExplosion(barrelDestroyer, position, 1f, 20 * cpp.randBetween(3, 6), 4.0f, 0.6f);
            }

            // Once the frame index passes the last array entry, the barrel is hidden.
            if (animFrame >= spriteAnim.Length)
            {
                visible = false;
            }
        }
    }
}
