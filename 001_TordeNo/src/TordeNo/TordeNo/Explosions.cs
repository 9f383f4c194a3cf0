/*
 * Applies explosion area damage to the player, live enemies, visible damageable level objects and
 * other multiplayer players. produceExplosion collects each candidate and computes its squared
 * distance, and doRegionDamage turns that distance into damage. Damage is cut off beyond radius
 * and needs a wall-free line of sight. It is full inside innerRadius and falls off outside it.
 * Outside the inner radius, players are scaled by difficulty, and non-players are scaled only on
 * higher difficulties.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Snippets;

namespace TordeNo
{
	//*******************************************************************************
	static class Explosions
	{
		/// <summary>
		/// Multipliers for damage to the player, indexed by g.partida.dificultat, so that value
		/// must stay within 0..4; the rail-shooter table replaces this one when
		/// pcfg.railModeVersion is set.
		/// </summary>
		static float[] damagePerDiff = {   0.25f, 0.25f, 0.25f, 0.4f, 0.5f};
		static float[] damagePerDiff_RailShooter = {0.2f, 0.2f, 0.2f, 0.25f, 0.3f};
		
		/*****************************************
		Descripcio: aplica i retorna el dany rebut des d'una explosio
		en un punt concret de l'espai.

		Retorna:
			el dany
		******************************************/
		static float doRegionDamage(IReceiveDamage dmgReceiver, IngameLiveThing attacker, float distance, Vector2 explosionPos, Vector2 receiverPos,
									float minDamage, float maxDamage, float radius, float innerRadius)
		{
			// distance arrives already squared, so every comparison and the falloff fraction below
			// work on squared radii.
			float innerRadius2 = innerRadius * innerRadius;
			float radius2 = radius * radius;
				
			if (distance >= radius2)
				return 0f;
				
			// Line of sight is tested only for receivers inside the radius; any wall between
			// explosion and receiver cancels all damage.
			bool lineOfSight = RayCast.isTargetPositionVisible(explosionPos, receiverPos, null, false, RayCastFlags.WallsOnly);
			if (!lineOfSight)
				return 0f;
			// Inside the inner radius maxDamage applies unscaled by difficulty.
			if (distance < innerRadius2)
			{
				dmgReceiver.receiveDamage(explosionPos, attacker, maxDamage);
				return maxDamage;
			}
			
			// Falls from maxDamage toward minDamage by squared distance: radius 4, innerRadius 2
			// and true distance 3 give (9-4)/(16-4), so 5/12 of the way.
			float realDamage = Tools.lerpWithSaturation(maxDamage, minDamage,
						(float)(distance - innerRadius2) / (radius2 - innerRadius2) );
				 
			if (dmgReceiver is Player)
			{
				float[] array = damagePerDiff;
				if (pcfg.railModeVersion)
					array = damagePerDiff_RailShooter;
				realDamage *= array[g.partida.dificultat];
			}
			else if (g.partida.dificultat > 2)
			{
				realDamage *= 0.66f;
			}
			
			dmgReceiver.receiveDamage(explosionPos, attacker, realDamage);
			
			return realDamage;
		}
		
		//*******************************************************************************
		static public void produceExplosion(IngameLiveThing attacker, Vector2 explosionPos, 
								float minDamage, float maxDamage,
								float radius, float innerRadius)
		{
			float distance;
			int nEnemies, iEnemy;
			IngameLiveThing enemy;

			int nObjects, i;
			
			nEnemies = g.level.enemyList.Count();
			
			
			// Index -1 stands for the player, so the player is checked ahead of the enemy list;
			// only negative hp is skipped, so hp 0 still takes damage.
			for (iEnemy = -1; iEnemy < nEnemies; iEnemy++)
			{
				if (iEnemy == -1)
					enemy = g.player;
				else
					enemy = g.level.enemyList[iEnemy];
				
				if (enemy == null || enemy.hp < 0)
					continue;
				if (! (enemy is IReceiveDamage))
					continue;
				//---do damage
				distance = (enemy.position - explosionPos).LengthSquared();
				doRegionDamage(enemy as IReceiveDamage, attacker, distance, explosionPos, enemy.position, 
							minDamage, maxDamage, radius, innerRadius);
			}
			
			nObjects = g.level.objectList.Count();
			
			for (i = 0; i < nObjects; i++)
			{
				GameObject gameObj = g.level.objectList[i];
				
				
				// A null entry ends the scan, so objects after it get no damage.
				if (gameObj == null)
					break;
				
				if (! gameObj.visible)
					continue;
				
				if (! (gameObj is IReceiveDamage))
					continue;

				distance = (gameObj.position - explosionPos).LengthSquared();
				doRegionDamage(gameObj as IReceiveDamage, attacker, distance, explosionPos, gameObj.position, 
							minDamage, maxDamage, radius, innerRadius);
			}
			if (g.multiplayer != null)
			{
				for (i = 0; i < g.multiplayer.playerList.Count; i++)
				{
					var mpPlayer = g.multiplayer.playerList[i];
					if (mpPlayer.id == g.cfg.onlineID)
						continue;

					distance = (mpPlayer.position - explosionPos).LengthSquared();
					doRegionDamage(mpPlayer, attacker, distance, explosionPos, mpPlayer.position, 
								minDamage, maxDamage, radius, innerRadius);
					
					
				}
			}
		}
	}
}
