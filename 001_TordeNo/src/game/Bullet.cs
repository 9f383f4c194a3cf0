/*
 * Keeps a fixed pool of 64 bullets, allocated once by initialize, which also builds an
 * alpha-tested effect and quad batch over the particles texture. addBullet claims a slot, aims it
 * from pos toward tgt and sets the sprite, height and scale for its type. update and draw then
 * visit only the slots flagged used, and draw wraps those visits in one batch begin/end pair.
 * Billboards are upright quads turned toward the player, with texture coordinates taken from pixel
 * rectangles through the cached inverse texture size.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Snippets;

namespace TordeNo
{
	public enum BulletType
	{
		Fireball,
		Missile
	};

	public static class VisibleBulletManager
	{
		public static Bullet[] bulletArray;

		private static QuadBatchAlpha batch;
		private static AlphaTestEffect effect;

		private static float inverseTexWidth;
		private static float inverseTexHeight;

		//-----------------------------------------------------------------------
		public static void initialize ()
		{
			// The pool size is fixed here, so the number of bullets alive at once can never exceed
			// 64.
			bulletArray = new Bullet[64];
			for (int i = 0; i < bulletArray.Length; i++)
				bulletArray [i] = new Bullet ();
			createRenderData ();
		}

		//-----------------------------------------------------------------------
		static void createRenderData ()
		{
			effect = new AlphaTestEffect (g.GraphicsDevice);
			effect.VertexColorEnabled = true;
			effect.Texture = g.tex.particlesTex;
			
			batch = new QuadBatchAlpha (g.GraphicsDevice, effect, 256, null);
			// Cached reciprocals let pixel rectangles become 0..1 texture coordinates by
			// multiplication, e.g. x = 128 on a 512-wide texture gives 0.25.
			inverseTexWidth = 1.0f / (float)effect.Texture.Width;
			inverseTexHeight = 1.0f / (float)effect.Texture.Height;
		}

		//-----------------------------------------------------------------------
		public static void addBullet (IngameLiveThing thrower, Vector2 pos, Vector2 tgt, float speed, BulletType bulletType)
		{
			Bullet b = getFreeBullet ();
			
			Vector2 trajectory = tgt - pos;
			trajectory.Normalize ();
			b.direction = trajectory;
			
			// The spawn point is pushed 0.05 units along the flight direction so the bullet starts
			// just ahead of the thrower.
			b.position = pos + trajectory * 0.05f;
			b.speed = speed;
			b.used = true;
			b.bulletThrower = thrower;
			b.bulletType = bulletType;
			
			switch (bulletType) {
			case BulletType.Fireball:
				b.bulletRect = ParticleRect.fireball;
				b.height = 0.5f;
				b.scale = 0.7f;
				break;
				
			case BulletType.Missile:
				// (Y, -X) is the trajectory turned 90 degrees, so missiles start 0.03 units to one
				// side of the aim line.
				b.position -= new Vector2 (trajectory.Y, -trajectory.X) * 0.03f;
				b.bulletRect = ParticleRect.missile;
				b.height = 0.42f;
				b.scale = 4.5f;
				// Missiles ignore the speed argument and always fly at 10.5.
				b.speed = 10.5f;
				break;
			}
		}

		//-----------------------------------------------------------------------
		static Bullet getFreeBullet ()
		{
			for (int i = 0; i < bulletArray.Length; i++)
				if (!bulletArray [i].used)
					return bulletArray [i];
			// When all 64 slots are in use, slot 0 is handed out again and its bullet is
			// overwritten.
			return bulletArray [0];
		}

		//-----------------------------------------------------------------------
		public static void update (TordeNoTime kgt)
		{
			for (int i = 0; i < bulletArray.Length; i++)
				if (bulletArray [i].used)
					bulletArray [i].update (kgt);
		}

		//-----------------------------------------------------------------------
		public static void draw (TordeNoTime kgt)
		{
			// The vertices that renderBulletBillboard adds during the bullet draws are collected
			// in the batch opened here and flushed by end below.
			batch.begin (g.GraphicsDevice, ref g.cameraProjectionMatrix, ref g.cameraViewMatrix, Matrix.Identity);
			
			for (int i = 0; i < bulletArray.Length; i++)
				if (bulletArray [i].used)
					bulletArray [i].draw (kgt);
			
			batch.end (g.GraphicsDevice);
		}

		//-----------------------------------------------------------------------
		public static void renderBulletBillboard (Vector3 position, float scale, Rectangle srcRect, Color col)
		{
			Vector3 center = position;
			Vector3 towardsCamera = Vector3.Zero;
			// The quad faces the player's position rather than a camera matrix, and its side axis
			// is horizontal, so it turns only around the vertical axis.
			towardsCamera = g.player.position.asVector3 () - center;
			towardsCamera.Normalize ();
			Vector3 side = Vector3.Cross (towardsCamera, Vector3.Up);
			side.Normalize ();
			Rectangle r = srcRect;
			// 512 pixels of source rectangle at scale 1 span one world unit; a 64-pixel fireball
			// at scale 0.7 is 0.7 * 64 / 512 = 0.0875 units wide.
			Vector3 width = side * scale * (float)r.Width / 512.0f;
			Vector3 height = new Vector3 (0, 1, 0) * scale * (float)r.Height / 512.0f;
			
			// The texture's right edge is mapped to the vertices on the negative side axis, and
			// its bottom edge to the lower vertices.
			Vector2 one = new Vector2 ((r.X + r.Width) * inverseTexWidth, (r.Y + r.Height) * inverseTexHeight);
			Vector2 two = new Vector2 (r.X * inverseTexWidth, (r.Y + r.Height) * inverseTexHeight);
			Vector2 three = new Vector2 (r.X * inverseTexWidth, r.Y * inverseTexHeight);
			Vector2 four = new Vector2 ((r.X + r.Width) * inverseTexWidth, r.Y * inverseTexHeight);
			
			batch.addVertex (center - width * 0.5f - height * 0.5f, one, col);
			batch.addVertex (center + width * 0.5f - height * 0.5f, two, col);
			batch.addVertex (center + width * 0.5f + height * 0.5f, three, col);
			batch.addVertex (center - width * 0.5f + height * 0.5f, four, col);
		}
	}

}
