/*
 * A projectile that moves along its direction at its speed on each update. It casts a ray from its
 * previous position against the player, zombies and solids, and only reacts when the hit point
 * lies within its radius. A missile then explodes at the hit point. Any other bullet damages a
 * target that can receive damage, starting from 25 before adjustments. In every case a hit clears
 * used. draw renders the bullet as a billboard at a fixed height above its 2D position.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Snippets;
using System.Xml.Serialization;

namespace TordeNo
{
	public class Bullet : IngameThing
	{
		public bool used;
		public float speed;
		[XmlIgnore] public IngameLiveThing bulletThrower;
        public BulletType bulletType;

        public float height = 0.5f;
        public float scale = 0.5f;

        public Rectangle bulletRect;

        public Bullet()
		{
			radii = 0.2f;
		}

		public void update(TordeNoTime kgt)
		{
			// The radius is reset to 0.2 on every update before the hit test.
			radii = 0.2f;
			// The step is speed times seconds: speed 10 with a 0.016 s frame moves 0.16 units.
			float elapsedSeconds = speed*kgt.secondsThisFrame;
			lastPosition = position;
			position = position + direction*elapsedSeconds;

			object hitThing;
            Vector2 rayCastHitPos = RayCast.throwRay(lastPosition, direction, out hitThing, RayCastFlags.Player | RayCastFlags.Zombies | RayCastFlags.Solids, bulletThrower);

            if (hitThing != null)
            {
                float distance = (rayCastHitPos - position).Length();

                // A hit further than the radius from the new position is ignored, so the bullet
                // keeps flying and can meet that obstacle on a later update. A hit 0.5 away from
                // the position is skipped.
                if (distance > radii)
                    return;

                // Hitting the thrower does nothing, so a bullet cannot damage the one who fired
                // it.
                if (hitThing == bulletThrower)
                    return;

                if (bulletType == BulletType.Missile) //bazuka
                {                   
                    // A missile applies its effect only through the explosion; no direct damage is
                    // dealt to the hit thing.
                    Explosions.produceExplosion(bulletThrower, rayCastHitPos, 20, 20 * cpp.randBetween(6, 12),2.0f, 0.6f);
                    TordeNo.ParticleManager.emitParticle(ParticleType.Explosion1, rayCastHitPos, 0.5f);
                    TordeNo.Sound.playSfx(TordeNo.Sound.fireballExplode, rayCastHitPos);
                    used = false;
                }
                else
                {                                        
                    // Only the bullet type with value 0 emits an impact particle.
                    if ((int)bulletType == 0)
                    {
                        TordeNo.ParticleManager.emitParticle(ParticleType.Explosion1, rayCastHitPos, 0.5f);
                    }

                    if (hitThing is IReceiveDamage)
                    {
                        // The base damage is 25. A player on difficulty below 2, or in rail mode,
                        // takes 18.75. The angle factor is then applied, so a factor of 2 gives
                        // 37.5.
                        float realDamage = 25;
                        if (hitThing is Player)
                        {
                            if (g.partida.dificultat < 2 || pcfg.railModeVersion)
                                realDamage *= 0.75f;
                        }
                        realDamage *= GTools.calculateReceivedDamageMultiplierDependingOnAngle(hitThing as IngameThing, rayCastHitPos, this.direction);
                        (hitThing as IReceiveDamage).receiveDamage(rayCastHitPos, bulletThrower, realDamage);
                    }
                    TordeNo.Sound.playSfx(TordeNo.Sound.fireballExplode, rayCastHitPos);
                    // Both branches clear used after a hit.
                    used = false;
                }
            }
        }

		public void draw(TordeNoTime kgt)
		{
            Color color = Color.White;

            // The 2D position maps to world X and Z, with height as Y.
            Vector3 realPos3 = new Vector3(position.X, height, position.Y);            

            if(pcfg.railModeVersion)
            {
                // Rail mode draws bullets with alpha 144 of 255, making them semi-transparent.
                color = new Color(255, 255, 255, 144);
            }

            VisibleBulletManager.renderBulletBillboard(realPos3, scale, bulletRect, color);
        }
    }
}
