/*
 * Draws soft ground shadows under enemies and other players as textured quads in one alpha-tested
 * batch. initialize must run first to build the effect and the batch. renderShadows then opens the
 * batch with the camera matrices, adds one quad per eligible object and ends the batch. Objects
 * outside the visible sector or beyond the fog get no shadow, and a dead enemy's shadow fades out.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Snippets;

namespace TordeNo
{
	public static class ShadowRender 
	{
		static QuadBatchAlpha batch;
		static AlphaTestEffect effect;

		public static bool initialize()
		{
			effect = new AlphaTestEffect(g.GraphicsDevice);
			effect.VertexColorEnabled = true;
			effect.Texture = g.tex.shadowTex;

	 		batch = new QuadBatchAlpha(g.GraphicsDevice, effect, 256);
			
			return true;
		}

		private static void renderShadow(Vector2 pos, int alpha)
		{
			// Side length of the square shadow in world units; the quad is centred on pos.
			const float lado = 0.5f;

			Color col = new Color(255,255,255,alpha);

			var vTexUL = new Vector2(0, 0);
			var vTexUR = new Vector2(0, 1);
			var vTexLR = new Vector2(1, 1);
			var vTexLL = new Vector2(1, 0);

			// The 2D position maps to world X and Z; the small height lifts the quad just above
			// the floor plane at y = 0 so the two do not fight for depth.
			var pos3d = new Vector3(pos.X, 0.001f, pos.Y);
			var left = new Vector3(1,0,0)*lado;
			var top = new Vector3(0,0,1)*lado;

			batch.addVertex(pos3d - left/2 - top/2, vTexUL, col);
			batch.addVertex(pos3d + left/2 - top/2, vTexUR, col);
			batch.addVertex(pos3d + left/2 + top/2, vTexLR, col);
			batch.addVertex(pos3d - left/2 + top/2, vTexLL, col);
		}
		
		public static void renderShadows(Sector currentSector)
		{
			// All shadows of a frame go into this one begin/end pair, drawn with the current
			// camera matrices.
			batch.begin(g.GraphicsDevice, ref g.cameraProjectionMatrix, ref g.cameraViewMatrix, Matrix.Identity);
			
			int count = g.level.enemyList.Count();

			for (int i = 0; i < count; i++)
			{
				GenericEnemy a = g.level.enemyList[i];
				if (a != null)
					renderShadow(currentSector, a);
			}

			if (g.multiplayer != null)
			{
				for (int i = 0; i < g.multiplayer.playerList.Count; i++)
				{
					MPPlayer b = g.multiplayer.playerList[i];
					// The local player's own shadow is skipped.
					if (!b.isMe())
						renderShadow(currentSector, b);
				}
			}

			batch.end(g.GraphicsDevice);
		}
		
		private static void renderShadow(Sector currentSector, IngameLiveThing obj)
		{
			float alpha = 128;
			// Objects in sectors that cannot be seen, or lost in the fog, get no shadow.
			if (!g.level.isPointInsideVisibleSector(currentSector, obj.position.X, obj.position.Y))
			{
				return;
			}

			if (GameClass.isBeyondFog(obj.position))
			{
				return;
			}

			if (obj is GenericEnemy)
			{
				GenericEnemy enem = obj as GenericEnemy;
				// Fades from 128 to 0 as timeDead grows to 10000; at 5000 the alpha is 64, and at
				// 0 or below no quad is added.
				alpha = Tools.lerpWithSaturation(128, 0, enem.timeDead/10000f);
				if (alpha <= 0)
					return;
				// Capped by the enemy's own alpha, so a fading enemy never leaves a stronger
				// shadow than its body.
				if (alpha > enem.alpha)
					alpha = enem.alpha;
			}

			renderShadow(obj.position,(int)alpha);
		}
	}
}
