/*
 * Resolves overlaps between moving things and static objects, other living things and wall cells
 * on the level grid, using axis-aligned rectangles. Each check skips far candidates with a 3-unit
 * box per axis, tests rectangle overlap, then pushes the mover out along one axis and recomputes
 * its rectangle before testing the next candidate. Pickups, downward stairs and, in rail mode,
 * certain pairs are handled as triggers or pass-throughs instead of pushes. Enemy contacts also
 * pass targets between enemies.
 */
using System;
using Microsoft.Xna.Framework;
using System.Linq;

namespace TordeNo
{
	static class Collisions
	{
		//-----------------------------------------------------------------------
		public static bool checkObjectCollisions (IngameLiveThing thing)
		{
			float distance;
			Vector2 tPos;
			RectangleF tRect;
			RectangleF goRect;
			
			bool foundCollision = false;
			
			tRect = thing.getGamePosition ();
			tPos = thing.position;
			
			int listCount = g.level.objectList.Count ();
			for (int i = 0; i < listCount; i++) {
				GameObject go = g.level.objectList [i];
				
				// The object list is treated as ending at its first null entry; nothing after it
				// is checked.
				if (go == null)
					break;
				if (!go.visible)
					continue;
				// A negative radius marks an object that takes no part in collisions.
				if (go.radii < 0.0f)
					continue;
				
				Vector2 goPos = go.position;
				
				distance = goPos.X - tPos.X;
				if (distance > 3.0f || distance < -3.0f)
					continue;
				
				distance = goPos.Y - tPos.Y;
				if (distance > 3.0f || distance < -3.0f)
					continue;
	
				// An object's footprint is a square of side 2 * radii centred on its position,
				// e.g. radii 0.25 gives a 0.5 by 0.5 square.
				goRect = new RectangleF ();
				goRect.x = goPos.X - go.radii;
				goRect.y = goPos.Y - go.radii;
				goRect.width = go.radii * 2.0f;
				goRect.height = go.radii * 2.0f;

				if (rectangleCollision (tRect, goRect)) {
					foundCollision = true;
					
					// Pickables never push; only the player can pick them, and they are hidden
					// only when pick returns true.
					if (go is IPickable) {
						if (thing is Player)
							if ((go as IPickable).pick (thing))
								go.visible = false;
					} else if (go is StairsObject && ! ((go as StairsObject).isUpstairs)) {
						if (g.player == thing)					
						  g.game.enterExitMode (go as StairsObject);
					} else {
						// Non hagio este chequeo nos modos ferroviarios polo problema dos elevadores, que nalgun momento se poden quedar o mesmo nivel.
						if (!pcfg.railModeVersion) {
							// The rectangle is rebuilt after each push so later objects are tested
							// against the corrected position.
							Vector2 offset = extractRectangle (tRect, goRect);
							thing.position += offset;
							tRect = thing.getGamePosition ();
						}
					}
				}
			}
			
			return foundCollision;
		}

		//-----------------------------------------------------------------------
		public static bool checkEnemyCollisions (IngameLiveThing thing)
		{
			float distance;
			Vector2 tPos, tPos2;
			RectangleF tRect;
			RectangleF tRect2;
			IngameLiveThing thing2;
			
			bool foundCollision = false;
			// A thing with exactly zero hp collides with nothing.
			if (thing.hp == 0)
				return foundCollision;
			
			tRect = thing.getGamePosition ();
			tPos = thing.position;
			
			GenericEnemy ge = thing as GenericEnemy;
			
			int listCount = g.level.enemyList.Count ();
			// Index -1 is an extra pass that tests the player before the enemy list; the self
			// check below stops a thing from colliding with itself.
			for (int i = -1; i < listCount; i++) {
				if (i == -1)
					thing2 = g.player;
				else
					thing2 = g.level.enemyList [i];
				
				if (thing2 == null)
					continue;
				if (thing2.hp <= 0)
					continue;
				if (thing == thing2)
					continue;
				
				GenericEnemy ge2 = thing2 as GenericEnemy;
				
				tPos2 = thing2.position;
				
				distance = tPos2.X - tPos.X;
				if (distance > 3.0f || distance < -3.0f)
					continue;
				
				distance = tPos2.Y - tPos.Y;
				if (distance > 3.0f || distance < -3.0f)
					continue;

				tRect2 = thing2.getGamePosition ();

				if (rectangleCollision (tRect, tRect2)) {
					// In rail mode the player and hostages pass through each other.
					if (pcfg.railModeVersion && (thing == g.player && ge2 is HostageEnemy || thing2 == g.player && ge is HostageEnemy))
						continue;
						
					// Only the mover is pushed; the other party keeps its position.
					Vector2 offset = extractRectangle (tRect, tRect2);
					thing.position += offset;
					tRect = thing.getGamePosition ();
					
					foundCollision = true;
					
					// Between two enemies, one that touches a hostage makes the non-hostage target
					// it. A waiting enemy that is bumped by one chasing the player within 15 units
					// also starts chasing and walking.
					if (ge != null && ge2 != null) {
						if (ge is HostageEnemy && !(ge2 is HostageEnemy))
							ge2.setStatusTargetGameObject (ge);
						if (ge2 is HostageEnemy && !(ge is HostageEnemy))
							ge.setStatusTargetGameObject (ge2);
						{
							if (ge2.getStatus () == EnemyStatus.Waiting && ge.getTargetGameObject () == g.player &&
								NavigationSearchBreadthFirst.getDistanceBetweenEntities (ge, g.player) < 15)
							{
								ge2.setStatusTargetGameObject(g.player);
								ge2.setAnimation(Anim.Walk);
							}
						}
					}
				}
			}
			return foundCollision;
		}

		//-----------------------------------------------------------------------
		public static bool rectangleCollision (RectangleF r1, RectangleF r2)
		{
			// Edges are compared inclusively, so rectangles that only touch count as colliding.
			if (r1.x1 > r2.x2)
				return false;
			if (r1.y1 > r2.y2)
				return false;
			if (r1.x2 < r2.x1)
				return false;
			if (r1.y2 < r2.y1)
				return false;

			return true;
		}

		//-----------------------------------------------------------------------
		static Vector2 extractRectangle (RectangleF r1, RectangleF r2, bool dontCheckUp = false, bool dontCheckDown = false, bool dontCheckLeft = false, bool dontCheckRight = false)
		{
			Vector2 offset = Vector2.Zero;
			
			// dim means r1 lies left of r2 and ali means it lies above. The push is along
			// whichever axis has the larger centre distance, and each flag switches off one
			// direction of push.
			bool dim = r1.centerX < r2.centerX;
			bool ali = r1.centerY < r2.centerY;
			
			float distX = Math.Abs (r1.centerX - r2.centerX);
			float distY = Math.Abs (r1.centerY - r2.centerY);
			
			if (distX > distY) {
				if (!dontCheckLeft) {
					// Example: r1 spans x 0..1 and r2 spans 0.8..1.8; centres 0.5 and 1.3 give
					// distX 0.8, and if that exceeds distY, r1 is moved by -(1 - 0.8) = -0.2.
					if (dim == true && r1.x2 > r2.x1)
						offset.X -= r1.x2 - r2.x1;
				}

				if (!dontCheckRight) {
					if (dim == false && r1.x1 < r2.x2)
						offset.X += r2.x2 - r1.x1;
				}
			} else {
				if (!dontCheckUp) {
					if (ali == true && r1.y2 > r2.y1)
						offset.Y -= r1.y2 - r2.y1;
				}

				if (!dontCheckDown) {
					if (ali == false && r1.y1 < r2.y2)
						offset.Y += r2.y2 - r1.y1;
				}
			}
			
			return offset;
		}

		//-----------------------------------------------------------------------
		static bool wallAt (int x, int y)
		{
			Cell c;
			
			c = g.level.getCellAt (x, y);
			if (c == null)
				return false;
			if (c.wallIndex == -1)
				return false;
			
			return true;
		}

		//-----------------------------------------------------------------------
		public static bool checkAndCorrectWallCollisions (IngameThing mob)
		{
			int x, y;
			int mx, my;
			RectangleF mRect;
			RectangleF wallRect;
			bool dontCheckUp, dontCheckDown, dontCheckLeft, dontCheckRight;
			
			bool foundCollision = false;
			
			// The grid cell is found by truncating the position; only the eight neighbouring cells
			// are then tested, and the mover's own cell is skipped.
			x = (int)mob.position.X;
			y = (int)mob.position.Y;
			
			mRect = mob.getGamePosition ();
			
			for (my = -1; my <= 1; my++) {
				for (mx = -1; mx <= 1; mx++) {
					if (mx == 0 && my == 0)
						continue;

					Cell c = g.level.getCellAt (x + mx, y + my);
					if (c == null)
						continue;
					if (c.wallIndex == -1)
						continue;
					
					wallRect = new RectangleF ();
					wallRect.x = x + mx;
					wallRect.y = y + my;
					wallRect.width = 1.0f;
					wallRect.height = 1.0f;
					
					// For diagonal cells, a push is suppressed through any face that the cell
					// shares with another wall cell, since that face lies inside the wall mass.
					if (mx != 0 && my != 0) {
						dontCheckUp = wallAt (x + mx, y + my - 1);
						dontCheckDown = wallAt (x + mx, y + my + 1);
						dontCheckLeft = wallAt (x + mx - 1, y + my);
						dontCheckRight = wallAt (x + mx + 1, y + my);
					} else {
						dontCheckRight = dontCheckLeft = dontCheckDown = dontCheckUp = false;
					}

					if (rectangleCollision (mRect, wallRect)) {
						// In rail mode the player is pushed only by cells tied to doors or fake
						// walls; other movers are always pushed.
						if(!pcfg.railModeVersion || mob != g.player || (c.relatedObject != null && (c.relatedObject is DoorObject || c.relatedObject is FakeWall)))
						{
							Vector2 offset = extractRectangle (mRect, wallRect, dontCheckUp, dontCheckDown, dontCheckLeft, dontCheckRight);
							mob.position += offset;
							mRect = mob.getGamePosition ();
							foundCollision = true;
						}
					}
				}
			}
			
			return foundCollision;

		}

	}
}
