/*
 * Draws the level's enemies as part of the 3D scene, sending each one through sector, fog, frustum
 * and wall-raycast tests before calling its own render method. One alpha-tested quad batch over
 * the menu texture is built in initialize. It is opened before the enemy loop and closed after it,
 * so any billboard added in between, such as the hostage thank-you balloon, is drawn in that one
 * pass. initialize must run before renderEnemies, because the batch and effect fields start out
 * null.
 */
using System;
using TordeNo;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Snippets;


namespace TordeNo
{
	public static class EnemyRender
	{
		static QuadBatchAlpha miscBatch;
		static AlphaTestEffect effect;

		/// <summary>
		/// Set to zero at the start of renderEnemies and incremented for each enemy that passes
		/// every visibility test. After a frame it holds the number of enemies drawn.
		/// </summary>
		public static int enemicsPintats;//used for debugging

		public static bool initialize()
		{
			effect = new AlphaTestEffect(g.GraphicsDevice);
			effect.VertexColorEnabled = true;
			effect.Texture = g.img.menuTexture;
			miscBatch = new QuadBatchAlpha(g.GraphicsDevice, effect);

			return true;
		}

		static bool valueBetween(float value, float v1, float v2)
		{
			if (value < v1) return false;
			if (value >= v2) return false;

			return true;
		}

		/// <summary>
		/// Samples seven points across the enemy, perpendicular to the player's view direction, at
		/// offsets from -0.9 to 0.9 in steps of 0.3. It returns true as soon as one point has a
		/// wall-free line from the player, so an enemy partly hidden behind a corner still counts
		/// as visible.
		/// </summary>
		public static bool checkEnemyRaycastVisibility(Vector2 enemyPosition)
		{
			//perpendicular a la camera
			var perpen = new Vector2(g.player.direction.Y, -g.player.direction.X);
			perpen.Normalize();

			for (int a = -3; a <= 3; a++)
			{
				float f = a * 0.3f;

				var pos = enemyPosition + perpen * f;

				if (RayCast.isTargetPositionVisible(g.player.position, pos, g.player, false, RayCastFlags.WallsOnly))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Tests the centre and four points half a unit away along each axis. An enemy whose centre
		/// is just off screen but whose body reaches into view is therefore still drawn.
		/// </summary>
		public static bool checkEnemyFrustumVisibility(Vector2 position)
		{
			if ((GameClass.isInsideFrustum2D(position + new Vector2(0, 0)))) return true;
			if ((GameClass.isInsideFrustum2D(position + new Vector2(0.5f, 0)))) return true;
			if ((GameClass.isInsideFrustum2D(position + new Vector2(-0.5f, 0)))) return true;
			if ((GameClass.isInsideFrustum2D(position + new Vector2(0, 0.5f)))) return true;
			if ((GameClass.isInsideFrustum2D(position + new Vector2(0, -0.5f)))) return true;
			return false;
		}

		public static void renderEnemies(Sector currentSector)
		{
			enemicsPintats = 0;
			// The batch is opened before the loop because renderHostageBalloon adds its quad to
			// it, and end below flushes that quad with the rest.
			miscBatch.begin(g.GraphicsDevice, ref g.cameraProjectionMatrix, ref g.cameraViewMatrix, Matrix.Identity);
			foreach (GenericEnemy current in g.level.enemyList)
			{
				if (current == null) continue;

				// The cheaper rejections come first, and the raycast test, which can cast up to
				// seven rays, runs last.
				if (!g.level.isPointInsideVisibleSector(currentSector, current.position.X, current.position.Y)) continue;

				if (GameClass.isBeyondFog(current.position)) continue;


				if (!checkEnemyFrustumVisibility(current.position)) continue;


				if (!checkEnemyRaycastVisibility(current.position)) continue;

				enemicsPintats++;
				current.render();

				if (current as HostageEnemy != null)
				{
					renderHostageBalloon(current as HostageEnemy);
				}
			}
			miscBatch.end(g.GraphicsDevice);
		}

		/// <summary>
		/// Builds a quad that turns to face the player's position. It is scale * src.Width / 512
		/// wide and scale * src.Height / 512 tall in world units, so a 256-pixel-wide source at
		/// scale 1.6 is 0.8 units wide. screenOffset is given in source pixels and shifts the
		/// anchor along the quad's own axes.
		/// </summary>
		static void renderGenericBillboard(QuadBatchAlpha batch, Texture2D tex, Vector3 position, Vector2 screenOffset, Rectangle src,
			float scale = 1.0f,
			float alpha = 255)
		{
			Vector3 ptmpos = new Vector3(position.X, position.Y, position.Z);
			Vector3 dir = g.player.position.asVector3() - ptmpos;
			dir.Normalize();

			Vector3 perp = Vector3.Cross(dir, Vector3.Up);
			perp.Normalize();

			var source = src;
			Vector3 perpao = perp * scale * (float)source.Width / 512.0f;
			Vector3 ao = new Vector3(0, 1, 0) * scale * (float)source.Height / 512.0f;

			// One source pixel expressed in world units along each axis. At scale 1.6, an offset
			// of 60 pixels moves the anchor by 60 * 1.6 / 512 = 0.1875 units.
			Vector3 perpao0 = perpao / source.Width;
			Vector3 ao0 = ao / source.Height;

			ptmpos -= perpao0 * screenOffset.X;
			ptmpos -= (ao0 * screenOffset.Y);


			// The vertex colour takes the environment light at the anchor so the billboard is
			// tinted like its surroundings, and the alpha argument replaces its opacity.
			Color tmpcol = GameClass.getEnvironmentColorAt(ptmpos.X, ptmpos.Z);
			tmpcol.A = (byte)alpha;

			float texatomX = 1.0f / (float)tex.Width;
			float texatomY = 1.0f / (float)tex.Height;

			Vector2 quadpos = new Vector2((source.X + source.Width) * texatomX, (source.Y + source.Height) * texatomY);
			Vector2 quadpos2 = new Vector2((source.X) * texatomX, (source.Y + source.Height) * texatomY);
			Vector2 quadpos3 = new Vector2((source.X) * texatomX, (source.Y) * texatomY);
			Vector2 quadpos4 = new Vector2((source.X + source.Width) * texatomX, (source.Y) * texatomY);

			// The first vertex, at -perpao/2, takes the source rectangle's right edge, so u runs
			// opposite to perp across the quad.
			batch.addVertex(ptmpos + (-perpao / 2.0f), quadpos, tmpcol);
			batch.addVertex(ptmpos + (perpao / 2.0f), quadpos2, tmpcol);
			batch.addVertex(ptmpos + (perpao / 2.0f) + (ao), quadpos3, tmpcol);
			batch.addVertex(ptmpos + (-perpao / 2.0f) + (ao), quadpos4, tmpcol);
		}

		static void renderHostageBalloon(HostageEnemy hostage)
		{
			var source = MenuGfx.thankYou;

			// The balloon shows for 5000 ms after liberationTimestamp, and only while the hostage
			// is alive.
			bool render = (g.tordeNoTime.totalMilis - hostage.liberationTimestamp <= 5000) && hostage.hp > 0.0f;
			if (!render)
				return;
			Vector3 ptmpos = hostage.position.asVector3();
			// Raised half a unit above the hostage's ground position.
			ptmpos += new Vector3(0, 0.5f, 0);
			renderGenericBillboard(miscBatch, miscBatch.getTexture(), ptmpos, 
				new Vector2(60, 0), 
				source, 1.6f, 255);
		}
	}
}
