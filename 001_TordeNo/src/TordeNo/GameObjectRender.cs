/*
 * Draws pickups and other level objects into one alpha-tested quad batch over the item texture,
 * after filtering the level's object array by visibility, sector, frustum and fog. Each object
 * that passes either draws its own 3D model or becomes a view-aligned sprite quad. That quad is
 * built from the object's source rectangle and lit by the environment colour. initialize must run
 * before renderObjects.
 */
using System;
using TordeNo;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Snippets;

namespace TordeNo
{
	public static class GameObjectRender
	{
		static QuadBatchAlpha batch;
		static AlphaTestEffect effect;

		public static bool initialize()
		{
			effect = new AlphaTestEffect(g.GraphicsDevice);
			effect.VertexColorEnabled = true;
			effect.Texture = g.tex.itemTex;
			batch = new QuadBatchAlpha(g.GraphicsDevice, effect);

			return true;
		}

		/// <summary>
		/// Every sprite faces opposite the player's view direction, so all sprites share one
		/// orientation instead of turning toward the player's position. Size is scale * 0.4 *
		/// pixels / 256 world units, so a 128-pixel-wide source at scale 1 is 0.2 units wide.
		/// </summary>
		static void renderObject(GameObject obj)
		{
			float esc = obj.scale * 0.4f;

			if (obj as IModel3DObject != null)
			{
				// When the object draws a 3D model, the sprite is skipped. If draw3DModel returns
				// false, the sprite is drawn instead.
				if ((obj as IModel3DObject).draw3DModel())
				{
					return;
				}
			}

			Vector3 ptmpos = new Vector3(obj.position.X, 0.0f, obj.position.Y);
			if (obj as AmmoPlusObject != null)
			{
				var ammo = obj as AmmoPlusObject;
				ptmpos.Y += ammo.bouncingY;
			}
			Vector3 dir = -g.player.direction.asVector3();
			dir.Normalize();

			Vector3 perp = Vector3.Cross(dir, Vector3.Up);
			perp.Normalize();

			Vector3 perpao, ao;

			var source = obj.getSourceSpriteRectangle();

			// A zero-width rectangle means there is nothing to draw. Returning here also keeps the
			// later divisions by source.Width away from zero.
			if (source.Width == 0)
				return;

			perpao = perp * esc * (float)source.Width / 256.0f;
			ao = new Vector3(0, 1, 0) * esc * (float)source.Height / 256.0f;

			Vector3 perpao0 = perpao / source.Width;
			Vector3 ao0 = ao / source.Height;

			Color tmpcol = GameClass.getEnvironmentColorAt(ptmpos.X, ptmpos.Z);


			if (pcfg.railModeVersion)
			{
				if (obj.disappearTime != -1.0f)
				{
					// disappearTime counts down from 0.16 as the object vanishes. At 0.08, amt is
					// 0.5, so the quad grows to twice its size; with a fully opaque colour, amt
					// squared is 0.25 and the alpha becomes 255 - 255 * 0.25 = 191.
					float amt = (0.16f - obj.disappearTime) / 0.16f;
					ao *= 1 + amt * 2;
					perpao *= 1 + amt * 2;

					amt *= amt;
					tmpcol.A = (byte)(255.0f - tmpcol.A * amt);
				}
			}

			float texatomX = 1.0f / (float)batch.getTexture().Width;
			float texatomY = 1.0f / (float)batch.getTexture().Height;

			Vector2 quadpos = new Vector2((source.X + source.Width) * texatomX, (source.Y + source.Height) * texatomY);
			Vector2 quadpos2 = new Vector2((source.X) * texatomX, (source.Y + source.Height) * texatomY);
			Vector2 quadpos3 = new Vector2((source.X) * texatomX, (source.Y) * texatomY);
			Vector2 quadpos4 = new Vector2((source.X + source.Width) * texatomX, (source.Y) * texatomY);

			batch.addVertex(ptmpos + (-perpao / 2.0f), quadpos, tmpcol);
			batch.addVertex(ptmpos + (perpao / 2.0f), quadpos2, tmpcol);
			batch.addVertex(ptmpos + (perpao / 2.0f) + (ao), quadpos3, tmpcol);
			batch.addVertex(ptmpos + (-perpao / 2.0f) + (ao), quadpos4, tmpcol);
		}

		public static void renderObjects(Sector currentSector)
		{
			batch.begin(g.GraphicsDevice, ref g.cameraProjectionMatrix, ref g.cameraViewMatrix, Matrix.Identity);

			for (int a = 0; a < g.level.objectList.Length; a++)
			{
				// The array is treated as packed: the first null ends the scan, so objects after a
				// gap are never drawn.
				if (g.level.objectList[a] == null)
					break;

				if (!g.level.objectList[a].visible)
				{
					continue;
				}

				GameObject actual = g.level.objectList[a];

				if (!g.level.isPointInsideVisibleSector(currentSector, actual.position.X, actual.position.Y)) continue;

				if (!GameClass.isInsideFrustum2D(actual.position)) continue;


				// Light objects skip the fog test, so they stay drawn even beyond the fog
				// distance.
				if (!(actual is LightObject))
				{
					if (GameClass.isBeyondFog((actual.position)))
						continue;
				}
				renderObject(g.level.objectList[a]);
			}

			batch.end(g.GraphicsDevice);
		}
	}
}
