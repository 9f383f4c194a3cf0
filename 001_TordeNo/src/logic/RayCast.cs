/*
 * Casts 2D rays across the level grid and tests line of sight. throwRay walks the ray in steps of
 * 0.125 units, stopping at fully opaque wall cells, the player or nearby targets. Those targets
 * come from a shared 32-slot buffer that fillNearbyObjects refills every 16 steps.
 * isTargetPositionVisible compares how far the ray got with the distance to the target, optionally
 * with two extra parallel rays. checkSegmentRectangleCollision is a separate exact test of a
 * segment against rectangle edges.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;

namespace TordeNo
{

	class RayCheckObject
	{
		public RectangleF rect;
		public object obj;
	}
	
	static class RayCast
	{
		/// <summary>
		/// The buffer is shared and reused by every cast; the first entry whose obj is null marks
		/// the end of the valid entries.
		/// </summary>
		static RayCheckObject[] nearbyObjects;
		
		static RayCast ()
		{
			nearbyObjects = new RayCheckObject[32];
			for(int i = 0 ; i < nearbyObjects.Length; i ++)
				nearbyObjects[i] = new RayCheckObject();
		}

		static void fillNearbyObjects (Vector2 pos, float minDistance, RayCastFlags flags)
		{
			int nObjects = 0;
			
			// Clearing slot 0 first makes an empty result read as an immediate terminator.
			nearbyObjects [0].obj = null;
			
			int listCount = g.level.enemyList.Count ();
			
			if ((flags & RayCastFlags.CheckEnemies) != 0 || (flags & RayCastFlags.CheckTrooperEnemies) != 0) {
				for (int i = 0; i < listCount; i++) {
					GenericEnemy en = g.level.enemyList [i];
					
					if (en != null)
						if ((flags & RayCastFlags.CheckTrooperEnemies) == 0 || en is TrooperEnemy) {
							if (en.hp > 0 && en.position.X >= pos.X - minDistance && en.position.X <= pos.X + minDistance && en.position.Y >= pos.Y - minDistance && en.position.Y <= pos.Y + minDistance) {
								nearbyObjects [nObjects].obj = en;
								nearbyObjects [nObjects].rect = en.getGamePosition ();
								nObjects++;
								
								// When all 32 slots are filled, the method returns without a
								// terminator and the scan in throwRay reads the whole array.
								if (nObjects >= nearbyObjects.Length)
									return;
								nearbyObjects [nObjects].obj = null;
							}
						}
				}
			}
			
			listCount = g.level.objectList.Count ();
			if ((flags & RayCastFlags.CheckHittableObjects) != 0) {
				for (int i = 0; i < listCount; i++) {
					GameObject go = g.level.objectList [i];
					
					if (go is IReceiveDamage && go.visible) {
						if (go.position.X >= pos.X - minDistance && go.position.X <= pos.X + minDistance && go.position.Y >= pos.Y - minDistance && go.position.Y <= pos.Y + minDistance) {
							nearbyObjects [nObjects].obj = go;
							nearbyObjects [nObjects].rect = go.getGamePosition ();
							nObjects++;
							
							if (nObjects >= nearbyObjects.Length)
								return;
							nearbyObjects [nObjects].obj = null;
						}
					}
				}
			}

			// Live remote multiplayer players inside the box are added whatever the flags say.
			if (g.multiplayer != null) {
				for (int i = 0; i < g.multiplayer.playerList.Count; i ++) {
					MPPlayer mpp = g.multiplayer.playerList [i];
					if (mpp != null && !mpp.isMe () && mpp.hp > 0)
						if (mpp.position.X >= pos.X - minDistance && mpp.position.X <= pos.X + minDistance && mpp.position.Y >= pos.Y - minDistance && mpp.position.Y <= pos.Y + minDistance) {
							nearbyObjects [nObjects].obj = mpp;
							nearbyObjects [nObjects].rect = mpp.getGamePosition ();
							nObjects++;
													  			
							if (nObjects >= nearbyObjects.Length)
								return;
							nearbyObjects [nObjects].obj = null;
						}
				}
			}
		}

		static bool pointInsideRectangle (Vector2 point, RectangleF rect)
		{
			if (point.X < rect.x1)
				return false;
			if (point.Y < rect.y1)
				return false;
			if (point.X > rect.x2)
				return false;
			if (point.Y > rect.y2)
				return false;
				
			return true;
		}
		
		/// <summary>
		/// Only the midpoint and the end of the current step are sampled, not its start.
		/// </summary>
		static bool collisionBetweenRayAndRectangle (Vector2 position, Vector2 delta, RectangleF rect)
		{
			if (pointInsideRectangle (position + delta * 0.5f, rect))
				return true;
			if (pointInsideRectangle (position + delta, rect))
				return true;
			
			return false;
		}

		public static Vector2 throwRay (Vector2 position, Vector2 direction, out object collidedObject, RayCastFlags flags = RayCastFlags.CheckHittableObjects | RayCastFlags.CheckEnemies, object rayThrower = null, float maxRayLength = -1.0f)
		{
			Vector2 finalPosition;
			Vector2 delta;
			const float deltaConst = 0.125f;
			
			collidedObject = null;
			
			finalPosition = position;
			delta = direction;
			delta.Normalize ();
			delta *= deltaConst;
			
			Vector2 currentPosition = position;
			// Starting at -deltaConst makes the first iteration count length 0. With maxRayLength
			// 1, the eighth iteration reaches 1.0 and returns Vector2.Zero, so up to 400 steps
			// give a range of 50 units.
			float currentLength = -deltaConst;
			
			for (int iterations = 0; iterations < 400; iterations ++) {
				if (maxRayLength > 0.0f) {
					currentLength += deltaConst;
					if (currentLength >= maxRayLength)
						return Vector2.Zero;
				}
				
				// Refreshing every 16 steps covers 2 units of travel, well inside the 4-unit
				// half-width of the gathering box.
				if ((iterations & 15) == 0)
				if ((flags & (RayCastFlags.CheckPlayer | RayCastFlags.CheckHittableObjects | RayCastFlags.CheckEnemies)) != 0)
					fillNearbyObjects (currentPosition, 4, flags);
								  
				currentPosition += delta;
				
				Cell terrainCell = g.level.getCellAt ((int)currentPosition.X, (int)currentPosition.Y);
				// Only walls with wallAlpha 255 stop the ray; partly transparent walls let it
				// pass.
				if (terrainCell != null && terrainCell.isWall && terrainCell.wallAlpha == 255) {
					collidedObject = terrainCell;
					return currentPosition;
				}
				if ((flags & RayCastFlags.CheckPlayer) != 0) {
					// The player is tested every step directly rather than through the buffer, and
					// never hits their own ray.
					RectangleF playerTaskTowerRect = g.player.getGamePosition ();
					if (rayThrower != g.player && collisionBetweenRayAndRectangle (currentPosition, delta, playerTaskTowerRect)) {
						collidedObject = g.player;
						return currentPosition;
					}
				}
				
				if ((flags & (RayCastFlags.CheckEnemies | RayCastFlags.CheckHittableObjects | RayCastFlags.CheckPlayer)) != 0) {
					for (int i = 0; i < nearbyObjects.Length; i++)
						if (nearbyObjects [i].obj == null)
							break;
						else {
							// The thrower is skipped so a ray cannot hit its own source.
							if (rayThrower == nearbyObjects [i].obj)
								continue;
							GenericEnemy enemy = nearbyObjects [i].obj as GenericEnemy;
							if (enemy != null) {
								RectangleF enemyRect = nearbyObjects [i].rect;
								if (collisionBetweenRayAndRectangle (currentPosition, delta, enemyRect)) {
									collidedObject = enemy;
									return currentPosition;
								}
							} else {
								GameObject go = nearbyObjects [i].obj as GameObject;
								if (go != null) {
									RectangleF goRect = nearbyObjects [i].rect;
									if (collisionBetweenRayAndRectangle (currentPosition, delta, goRect)) {
										collidedObject = go;
										return currentPosition;
									}
								} else {
									MPPlayer mpp = nearbyObjects [i].obj as MPPlayer;
									if (mpp != null) {
										RectangleF mppRect = nearbyObjects [i].rect;
										if (collisionBetweenRayAndRectangle (currentPosition, delta, mppRect)) {
											collidedObject = mpp;
											return currentPosition;
										}
									}
								}
							}
						}
				}
			}
			
			// After 400 steps without a hit, the final point is returned and collidedObject stays
			// null.
			return currentPosition;
		}

		static float getYAtXOfSegment (Vector2 start, Vector2 delta, float xValue, out float mu)
		{
			// A near-zero delta component marks a segment parallel to the edge; the -99999 value
			// puts mu outside 0..1, so the caller's test fails.
			if (Math.Abs (delta.X) < 0.0000001f) {
				mu = -99999.0f;
				return -99999.0f;
			}
			// mu is the fraction along the segment where it meets the line: 0 at start, 1 at end.
			mu = (xValue - start.X) / delta.X;
			return start.Y + mu * delta.Y;
		}
		static float getXAtYOfSegment (Vector2 start, Vector2 delta, float yValue, out float mu)
		{
			if (Math.Abs (delta.Y) < 0.0000001f) {
				mu = -99999.0f;
				return -99999.0f;
			}
			mu = (yValue - start.Y) / delta.Y;
			return start.X + mu * delta.X;
		}

		/// <summary>
		/// Each rectangle edge line is crossed at most once per segment, and strict comparisons
		/// make crossings exactly at corners miss. A segment lying wholly inside the rectangle
		/// crosses no edge and yields false.
		/// </summary>
		public static bool checkSegmentRectangleCollision (Vector2 start, Vector2 end, RectangleF rect)
		{
			float mu;
			float yValue;
			float xValue;
			
			Vector2 delta = end - start;
			
			yValue = getYAtXOfSegment (start, delta, rect.x1, out mu);
			if (mu >= 0.0f && mu <= 1.0f)
				if (yValue > rect.y1 && yValue < rect.y2)
					return true;
			yValue = getYAtXOfSegment (start, delta, rect.x2, out mu);
			if (mu >= 0.0f && mu <= 1.0f)
				if (yValue > rect.y1 && yValue < rect.y2)
					return true;
			xValue = getXAtYOfSegment (start, delta, rect.y1, out mu);
			if (mu >= 0.0f && mu <= 1.0f)
				if (xValue > rect.x1 && xValue < rect.x2)
					return true;
			xValue = getXAtYOfSegment (start, delta, rect.y2, out mu);
			if (mu >= 0.0f && mu <= 1.0f)
				if (xValue > rect.x1 && xValue < rect.x2)
					return true;
				
			return false;
		}

		static bool isTargetPositionVisibleSingleRay (Vector2 position, Vector2 target, RayCastFlags flags, object rayThrower)
		{
			Vector2 delta = target - position;
			
			object collidedObject;
			// Squared distances are enough for the comparison; the target counts as visible if the
			// ray stopped at or beyond it.
			float distToTarget = (throwRay (position, delta, out collidedObject, flags, rayThrower) - position).LengthSquared ();
			
			if ((target - position).LengthSquared () > distToTarget)
				return false;
			return true;
		}

		public static bool isTargetPositionVisible (Vector2 position, Vector2 target, object rayThrower, bool extendedSizeCheck = false, RayCastFlags flags = RayCastFlags.WallsOnly)
		{
			const float dist = 0.249f;
			
			// The default flags test walls only, and a single centre ray is used unless the
			// extended check is requested.
			if (!extendedSizeCheck)
				return isTargetPositionVisibleSingleRay (position, target, flags, rayThrower);
				
			Vector2 direction;
			direction = target - position;
			direction.Normalize ();
			
			// We move one way
			
			Vector2 extremeOffset = new Vector2 (direction.Y, -direction.X) * dist;
			
			if (!isTargetPositionVisibleSingleRay (position, target, flags, rayThrower))
				return false;
			if (!isTargetPositionVisibleSingleRay (position + extremeOffset, target + extremeOffset, flags, rayThrower))
				return false;
			if (!isTargetPositionVisibleSingleRay (position - extremeOffset, target - extremeOffset, flags, rayThrower))
				return false;
				
			return true;
		}
	}

}
