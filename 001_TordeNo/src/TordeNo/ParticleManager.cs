/*
 * Keeps a fixed pool of 512 particles that other code spawns by type and that are updated and
 * drawn once per frame. emitParticle takes a free slot, resets its motion and colour, and sets the
 * type's rectangle, lifetime, scale and speed. It then binds the particle to the shared
 * multi-batch and a texture. draw advances every used particle, skips those beyond the fog, adds
 * tutorial arrows when the level needs them, and flushes everything with depth writes off.
 * ParticleRect supplies source rectangles read by sprite name from a texture pack, and
 * emitParticle copies them, so it must be initialised first.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Snippets;

namespace TordeNo
{
	public static class ParticleManager
	{
		static Particle[] particle;
		static MultiQuadBatch<QuadBatchAlpha> multiBatch;
		static QuadBatchAlpha batch;
		static AlphaTestEffect effect;
		static DepthStencilState particleDepthStencilState;

		/// <summary>
		/// The static constructor runs initialize on first use of the class, so g.GraphicsDevice
		/// and g.tex must already exist by then. Calling initialize again replaces the pool and
		/// batches and drops any live particles.
		/// </summary>
		static ParticleManager()
		{
			initialize();
		}

		public static void initialize()
		{
			particle = new Particle[512];
			for (int a = 0; a < particle.Length; a++)
			{
				particle[a] = new Particle();
			}

			effect = new AlphaTestEffect(g.GraphicsDevice);
			effect.VertexColorEnabled = true;
			effect.Texture = g.tex.particlesTex;
			batch = new QuadBatchAlpha(g.GraphicsDevice, effect);

			// Particles still test against the depth buffer but do not write to it, so overlapping
			// translucent sprites do not hide one another.
			particleDepthStencilState = new DepthStencilState();
			particleDepthStencilState.DepthBufferWriteEnable = false;

			// Each batch the multi-batch creates gets its own AlphaTestEffect with vertex colours.
			// No texture is set here; emitParticle hands each particle its texture through
			// initialize.
			multiBatch = new MultiQuadBatch<QuadBatchAlpha>(() => {
				AlphaTestEffect effect = new AlphaTestEffect(g.GraphicsDevice);
				effect.VertexColorEnabled = true;
				return new QuadBatchAlpha(g.GraphicsDevice, effect, 2048);
			}, 16);
		}

		/// <summary>
		/// Scans linearly for the first unused slot. When all 512 are in use it returns slot 0, so
		/// a new emission overwrites whatever particle is there.
		/// </summary>
		static Particle getFreeParticle()
		{
			for (int a = 0; a < particle.Length; a++)
			{
				if (particle[a].used == false)
				{
					return particle[a];
				}
			}

			return particle[0];
		}

		public static Particle emitParticle(ParticleType type, Vector2 position, float height = 0.5f)
		{
			// These resets run for every type because the slot may still hold an earlier
			// particle's values, and only some cases set speed, gravity or colour.
			Particle p = getFreeParticle();
			p.affectGravity = false;
			p.speedX = 0.0f;
			p.speedY = 0.0f;
			p.color = Color.White;
			switch (type)
			{
				case ParticleType.Smoke1:
					{
						p.type = type;
						p.srcRect = ParticleRect.smoke1;
						p.position = position.asVector3();
						p.position.Y = height;
						p.alpha = 0.5f;
						p.setDisappearTime(1.0f);
						p.scale = 3.0f;
						p.speedY = 0.8f;
						p.speedX = cpp.fRandBetween(-0.6f, 0.6f);
						p.initialize(multiBatch, g.tex.particlesTex);
						return p;
					}

				case ParticleType.RedSmoke:
					{
						p.type = type;
						p.srcRect = ParticleRect.smoke1;
						p.position = position.asVector3();
						p.position.Y = height;
						p.alpha = 0.5f;
						p.setDisappearTime(1.0f);
						p.scale = 3.0f;
						p.speedY = 0.8f;
						p.speedX = cpp.fRandBetween(-0.6f, 0.6f);
						p.color = Color.Red;
						p.initialize(multiBatch, g.tex.particlesTex);
						return p;
					}


				case ParticleType.GunshotSmoke:
					{
						p.type = type;
						p.srcRect = ParticleRect.gunshotSmoke;
						p.position = position.asVector3();
						p.position.Y = height;
						p.alpha = 0.8f;
						p.setDisappearTime(cpp.fRandBetween(1.0f, 1.5f));
						p.scale = 3.0f;
						p.speedY = cpp.fRandBetween(0.05f, 0.15f);
						p.speedX = 0.0f;
						p.setViewBias(0.2f);
						p.initialize(multiBatch, g.tex.particlesTex);
						return p;
					}

				case ParticleType.Explosion1:
					{
						p.type = type;
						p.position = position.asVector3();
						p.position.Y = height;
						p.alpha = 1.0f;
						if (pcfg.railModeVersion)
							p.alpha = 0.75f;
						p.scale = 6.0f;
						p.setViewBias(0.2f);
						p.initialize(multiBatch, g.tex.explosion1Tex);
						return p;
					}


				case ParticleType.Blood:
					{
						p.type = type;
						p.srcRect = ParticleRect.blood[0];
						p.position = position.asVector3();
						p.position.Y = cpp.fRandBetween(0.4f, 0.7f);
						p.alpha = 0.5f;
						p.setDisappearTime(cpp.fRandBetween(1.0f, 1.5f));
						p.scale = 3.0f;
						p.speedY = cpp.fRandBetween(-0.45f, 0.95f);
						// Horizontal speed is scaled by 10, giving a range of -10 to 10, and
						// gravity is turned on below so the drops fall.
						p.speedX = cpp.fRandBetween(-1.0f, 1.0f) * 10;
						p.affectGravity = true;
						p.setViewBias(0.2f);
						p.alpha = 1.0f;
						p.setDisappearTime(100.0f);
						p.initialize(multiBatch, g.tex.particlesTex);
						return p;
					}


				case ParticleType.FireFlash:
					{
						p.type = type;
						p.position = position.asVector3();
						p.position.Y = height;
						p.alpha = 1.0f;
						p.scale = 0.55f;
						p.setViewBias(0.2f);
						p.flashIndex = -1;
						p.twoSided = true;
						p.initialize(multiBatch, g.tex.weaponsTex);
						return p;
					}
				default:
					// Unknown types return null after the slot's motion and colour have already
					// been reset, so callers need to check for null.
					return null;
			}
		}

		public static void draw(TordeNoTime kgt)
		{
			// The blend state is set here and is not restored afterwards.
			g.GraphicsDevice.BlendState = BlendState.NonPremultiplied;


			multiBatch.begin(g.GraphicsDevice, ref g.cameraProjectionMatrix, ref g.cameraViewMatrix, Matrix.Identity);
			for (int a = 0; a < particle.Length; a++)
			{
				if (particle[a].used)
				{
					// Particles are updated even when they are beyond the fog, so their lifetime
					// keeps running while they are not drawn.
					particle[a].update(kgt);
					if (GameClass.isBeyondFog(particle[a].position.asVector2()))
						continue;
					particle[a].draw(kgt);
				}
			}

			if (Tutorial.levelRequiresTutorial())
			{
				Tutorial.drawArrows(multiBatch);
			}



			// Depth writes are turned off only around end, where the multi-batch flushes, and the
			// previous state is put back right after.
			var backupDSstate = g.GraphicsDevice.DepthStencilState;
			g.GraphicsDevice.DepthStencilState = particleDepthStencilState;
			multiBatch.end(g.GraphicsDevice);
			g.GraphicsDevice.DepthStencilState = backupDSstate;
		}
	}

	static class ParticleRect
	{
		static TexturePack texturePack;

		public static Rectangle smoke1;
		public static Rectangle fireball;
		public static Rectangle gunshotSmoke;
		public static Rectangle missile;
		public static Rectangle arrow;

		public static Rectangle[] blood;
		public static Rectangle[] vblood;

		public static void initialize(string fn)
		{
			texturePack = new TexturePack();
			texturePack.initialize(fn);
			acquireData();
		}

		/// <summary>
		/// Looks up each rectangle by its sprite name in the pack. blood and vblood each get four
		/// numbered frames: sang1 to sang4 and sangv1 to sangv4.
		/// </summary>
		static void acquireData()
		{
			smoke1 = texturePack.getSpriteRectangleByName("smoke1.png");
			fireball = texturePack.getSpriteRectangleByName("fireball.png");
			gunshotSmoke = texturePack.getSpriteRectangleByName("gunshotSmoke.png");
			missile = texturePack.getSpriteRectangleByName("missile.png");
			arrow = texturePack.getSpriteRectangleByName("arrow.png");

			blood = new Rectangle[4];
			vblood = new Rectangle[4];
			for (int a = 0; a < 4; a++)
			{
				blood[a] = texturePack.getSpriteRectangleByName(string.Format("sang{0}.png", a + 1));
				vblood[a] = texturePack.getSpriteRectangleByName(string.Format("sangv{0}.png", a + 1));
			}
		}
	}
}
