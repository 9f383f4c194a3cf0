/*
 * Implements the shared behaviour of in-game enemies: taking damage and dying, spotting the player
 * or hostages, walking toward a point with obstacle deflection and node pathfinding, and turning,
 * lighting and fading the model. Subclasses implement update, and HostageEnemy shows the expected
 * order: genericPreUpdate, its own logic, then genericPostUpdate. status, targetGameObject and
 * targetPosition are shared state read by the movement and facing code; setStatus refuses the two
 * targeting statuses, so those are entered through setStatusTargetGameObject or
 * setStatusTargetPosition, which also store the target. advanceToTarget keeps a temporary
 * targetNode across frames while the target is hidden behind walls, and advanceTo keeps a
 * deflection angle while collisions last.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Snippets;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.GamerServices;

namespace TordeNo {
	[System.Xml.Serialization.XmlInclude(typeof(IngameLiveThing))]
	[DebuggerDisplay("pos={position}")]
	public abstract class GenericEnemy : IngameLiveThing, IReceiveDamage {
		public GameObjectEnum type;
		public bool deaf = false;
		public bool staticTracking = false;
		public bool wanderingMob = false;
		public bool isWandering = false;
		/// <summary>
		/// Milliseconds spent with status Dead, added to in genericPostUpdate.
		/// </summary>
		public int timeDead = 0;
		public Circling circling = Circling.None;
		public bool targetedPlayer = false;
		public float disabledCirclingTime = 0f;
		[XmlIgnore] public SoundEffect gruntSound = null;
		[XmlIgnore] public SoundEffect roarSound = null;
		protected float modelRotation = 0f;
		[XmlIgnore] protected DorrarenAnimationPlayer anim = null;
		[XmlIgnore] protected DorrarenAnimationPlayer extraAnim = null;
		protected EnemyStatus status;
		protected IngameLiveThing targetGameObject;
		protected Vector2 targetPosition;
		protected float distanceToHitPlayer = 0.7f;
		/// <summary>
		/// World units per second used by advanceTo; halved while wandering and multiplied by 0.4
		/// while circling.
		/// </summary>
		protected float enemySpeed = 1.2f;
		protected int timeToNextShot = -1;
		protected bool hasFiredThisAnimation = false;
		protected Vector2 targetFirePosition = Vector2.Zero;
		protected NavigationNode targetNode;
		protected NavigationNode nextTargetNode;
		/// <summary>
		/// Seconds left to reach targetNode; set to 5 when a node is chosen and counted down in
		/// advanceToTarget.
		/// </summary>
		protected float timeToMoveToTargetNode = 0;
		/// <summary>
		/// Milliseconds of uninterrupted collision; cleared by the first frame without a collision.
		/// </summary>
		protected int continuousTimeCollision = 0;
		/// <summary>
		/// Extra steering angle in radians (plus or minus 60 degrees) applied to every step while
		/// stuck against an obstacle.
		/// </summary>
		protected float navigationAngleRotation = 0f;
		protected TimerChecker timer100ms;
		protected TimerChecker timer1300ms;
		public int enemyID;
		/// <summary>
		/// Shared counter; each constructor takes its current value as enemyID and then increments
		/// it.
		/// </summary>
		public static int nextEnemyID;
		public float scale = 3f;
		public int stunChance = 100;
		protected float modelScale = 1f;
		/// <summary>
		/// Opacity on a 0 to 255 scale, divided by 255 for the shader; the fades subtract 64 per
		/// second, so a full fade from 255 takes about 4 seconds.
		/// </summary>
		public float alpha = 255;
		public Vector2 targetingGameObjectOffset = Vector2.Zero;
		/// <summary>
		/// Four unit-length offsets, since 0.7071 squared is about 0.5;
		/// setRandomTargetGameObjectOffset tries them in a rotated order.
		/// </summary>
		private Vector2[] randTargets = new Vector2[] { new Vector2(1, 0), new Vector2(-1, 0), new Vector2(0.7071f, 0.7071f), new Vector2(-0.7071f, 0.7071f) };
		/// <summary>
		/// Objects carried by this enemy; dropItems shows and scatters them on death and then
		/// empties the list.
		/// </summary>
		public List<GameObject> maleta = new List<GameObject>();
		/// <summary>
		/// -1 marks an enemy not spawned from an object; receiveDamage gives such enemies the full
		/// kill score.
		/// </summary>
		public int spawnedFromObject = -1;
		[XmlIgnore] protected DorrarenModel.ShaderSetupCallback shaderCallback;
		/// <summary>
		/// Smoothed light colour kept between shader calls so brightness changes ease in.
		/// </summary>
		protected Vector3 currentLight;

		public abstract void update(TordeNoTime kgt);

		public GenericEnemy() {
			timer100ms = new TimerChecker(150, 50);
			timer1300ms = new TimerChecker(1300, 300);
			timeDead = 0;
			enemyID = nextEnemyID++;
			if (shaderCallback == null) shaderCallback = new DorrarenModel.ShaderSetupCallback(shaderSetup_dontCallDirectly);
		}
		public void setAnimation(int _anim) {
			// Subclasses must create anim before anything sets an animation.
			if (anim == null) throw new Exception("Anim is null");
			anim.setAnimation(_anim, false);
		}
		public string getAnimation() {
			return anim.getCurrentAnimationName();
		}
		public void setAnimationToLastFrame() {
			anim.setTimeToAnimationEnd();
		}
		public EnemyStatus getStatus() {
			return status;
		}

		protected bool targetEnemyOnSight() {
			IngameLiveThing target = findViableTarget();
			if (target != null && target.hp > 0) {
				setStatusTargetGameObject(target);
				return true;
			}
			return false;
		}
		/// <summary>
		/// Puts the enemy straight into the last frame of its death animation, without the scoring,
		/// sound and item drop that receiveDamage performs.
		/// </summary>
		public void setDeadFromTombstone() {
			status = EnemyStatus.Dead;
			setAnimation(Anim.Die);
			setAnimationToLastFrame();
			removeWeaponFromModel();
		}
		/// <summary>
		/// Only troopers, mummies and zombies count as kin; any other pair, including two hostages,
		/// returns false.
		/// </summary>
		private bool sameEnemyType(IngameLiveThing other) {
			if (this is TrooperEnemy && other is TrooperEnemy) return true;
			if (this is MummyEnemy && other is MummyEnemy) return true;
			if (this is ZombieEnemy && other is ZombieEnemy) return true;
			return false;
		}
		public void removeWeaponFromModel() {
			extraAnim = null;
		}
		public float receiveDamage(Vector2 hitPos, IngameLiveThing attacker, float damage) {
			// An already dead enemy takes no damage and returns 0, so kill scoring and drops
			// cannot run twice.
			if (hp <= 0) return 0f;
			float damageDone = this.genericReceiveDamage(damage);
			if (attacker == null) attacker = g.player;
			if (attacker is Player) setStatusTargetGameObject(attacker);
			else {
				// The difficulty factor is applied after genericReceiveDamage has run, so it
				// changes only the value returned to the caller.
				if (g.partida.dificultat == 2) damageDone *= 0.75f;
				if (g.partida.dificultat == 3) damageDone *= 0.50f;
				if (g.partida.dificultat == 4) damageDone *= 0.25f;
				// A hit from a non-player attacker switches the target when there is none yet, or
				// on a 20 percent chance, unless the attacker is of the same kind.
				if (targetGameObject == null || cpp.chance(20)) {
					if (sameEnemyType(attacker) == false) setStatusTargetGameObject(attacker);
				}
			}

			if (hp <= 0) {
				if (this is HostageEnemy == false) {
					// Example: a trooper not spawned from an object scores 10 times
					// purchaseMultiplier, another enemy 5 times, and any enemy spawned from an
					// object scores 1.
					if (this.spawnedFromObject != -1) g.partida.onlineScore += 1;
					else {
						if (this is TrooperEnemy) g.partida.onlineScore += 10f * GTools.purchaseMultiplier();
						else g.partida.onlineScore += 5f * GTools.purchaseMultiplier();
					}
					g.partida.nKills++;
					if (this is ZombieEnemy) {
						TrophyManager.updateKills(TrophyType.Kill1000Zombies, 1, false);
					}
					else if (this is TrooperEnemy) {
						TrophyManager.updateKills(TrophyType.Kill500Troopers, 1, false);
					}
					else if (this is MummyEnemy) {
						TrophyManager.updateKills(TrophyType.Kill100Mummies, 1, false);
					}
				}

				setAnimation(Anim.Die);
				setStatus(EnemyStatus.Dead);
				Sound.playSfx(gruntSound, position);
				removeWeaponFromModel();
				
				if(this is HostageEnemy) {
					GameConsole.addMessage("hostageDied", true);
					g.partida.onlineScore -= 25;
					// The 25 point hostage penalty never takes the score below zero.
					if (g.partida.onlineScore < 0) g.partida.onlineScore = 0;
				}

				dropItems();
			}
			else {
				if (this.status != EnemyStatus.Appearing && attacker is Player && cpp.chance(0)) {
					this.anim.setAnimation((int)Anim.BeHit, false);
					this.setStatus(EnemyStatus.ReceiveHit);
				}
				// A surviving enemy is forced back into the walk animation.
				if (anim.isType(Anim.Walk) == false) anim.setAnimation(Anim.Walk, false);
				Sound.playSfx(gruntSound);
			}
			return damageDone;
		}
		private void dropItems() {
			int nObjects = 0;
			foreach(GameObject o in maleta) {
				o.visible = true;
				// Each axis gets an offset between 0.1 and 0.5 in size with a random sign, so
				// dropped items never land exactly on the body.
				float xOffset = cpp.fRandBetween(0.1f, 0.5f) * (cpp.randBool() ? -1 : 1);
				float zOffset = cpp.fRandBetween(0.1f, 0.5f) * (cpp.randBool() ? -1 : 1);
				Vector2 posOffset = new Vector2(xOffset, zOffset);
				o.position = this.position + posOffset;
				o.bouncingY = 0.5f;
				nObjects++;
			}
			maleta.Clear();
		}
		protected void handleAnimation(TordeNoTime kgt) {
			// Advances by the global frame time, not by the kgt argument; a finished hit animation
			// returns to walking, and idling outside Waiting also returns to walking.
			anim.update(g.tordeNoTime.secondsThisFrame);
			if (anim.endedAnimation() && anim.isType(Anim.BeHit)) anim.setAnimation(Anim.Walk, false);
			if (anim.isType(Anim.Idle) && status != EnemyStatus.Waiting) this.anim.setAnimation(Anim.Walk, false);
		}
		/// <summary>
		/// Moves one step toward targetPos and reports through collided whether any collision check
		/// fired. Returns true when the step was longer than the remaining distance or the enemy
		/// already stands on the target. Example: at speed 1.2 and 0.016 seconds per frame the step
		/// is 0.0192 units, or 0.0096 while wandering.
		/// </summary>
		protected bool advanceTo(TordeNoTime kgt, Vector2 targetPos, out bool collided, Circling circling = Circling.None) {
			float distance = kgt.secondsThisFrame * enemySpeed;
			bool collidedWithObject, collidedWithWall, collidedWithEnemy;
			const int maxCollidedTime = 250;
			const float rotationValue = 60f;
			float rotation = MathHelper.ToRadians(rotationValue);
			if (isWandering == true) distance *= 0.5f;
			Vector2 desiredPosition = targetPos - position;
			if (desiredPosition == Vector2.Zero) {
				collided = false;
				return true;
			}
			if (circling != Circling.None) {
				// (Y, -X) is the direction vector turned a quarter circle, used for sideways or
				// spiralling movement.
				Vector2 desiredPositionRotated = new Vector2(desiredPosition.Y, -desiredPosition.X);
				switch (circling) {
					case Circling.Left: desiredPosition = desiredPositionRotated; break;
					case Circling.Right: desiredPosition = desiredPositionRotated; break;
					case Circling.ApproachingLeft: desiredPosition += desiredPositionRotated; break;
					case Circling.ApproachingRight: desiredPosition -= desiredPositionRotated; break;
				}
				distance *= 0.4f;
			}
			// After circling, distToTarget is the length of the adjusted vector, and that is what
			// the return value compares with the step.
			float distToTarget = desiredPosition.Length();
			desiredPosition /= distToTarget;
			desiredPosition *= distance;
			if (this.navigationAngleRotation != 0f) {
				desiredPosition = GTools.rotate2DAngle(desiredPosition, navigationAngleRotation);
			}
			position += desiredPosition;
			collidedWithEnemy = Collisions.checkEnemyCollisions(this);
			collidedWithObject = Collisions.checkObjectCollisions(this);
			// The collision checks run after the move, on the new position.
			collidedWithWall = Collisions.checkAndCorrectWallCollisions(this);
			collided = collidedWithObject | collidedWithWall | collidedWithEnemy;
			if (collided == true) {
				continuousTimeCollision += (int)(kgt.secondsThisFrame * 1000f);
				// After 250 ms stuck, a random plus or minus 60 degree deflection is chosen; if
				// the enemy is still stuck past 1250 ms, the counter drops back to 250 and a new
				// side is picked.
				if (continuousTimeCollision > maxCollidedTime) {
					if (navigationAngleRotation == 0f) navigationAngleRotation = cpp.randBool() ? -rotation : rotation;
					else {
						if (continuousTimeCollision > maxCollidedTime + 1000) {
							continuousTimeCollision = maxCollidedTime;
							navigationAngleRotation = cpp.randBool() ? -rotation : rotation;
						}
					}
				}
			}
			else {
				navigationAngleRotation = 0f;
				continuousTimeCollision = 0;
			}
			if (distToTarget < distance) return true;
			return false;
		}
		/// <summary>
		/// Returns null while an online game keeps enemies inactive; otherwise the player is
		/// preferred, then the first visible hostage in enemyList order.
		/// </summary>
		protected IngameLiveThing findViableTarget() {
			if (g.partida.onlineGame) if (g.game.onlineStartInactiveEnemies()) return null;
			//Comprovar si veu al jugador
			if (this.checkTargetVisibility(g.player)) return g.player;
			//Comprovar si veu als hostatges
			{
				int i, nEnemies = g.level.enemyList.Count();
				for (i = 0; i < nEnemies; i++) {
					if (g.level.enemyList[i] is HostageEnemy == false) continue;
					if (this.checkTargetVisibility(g.level.enemyList[i])) return g.level.enemyList[i];
				}
			}
			return null;
		}
		/// <summary>
		/// Three tests in order: the two sectors must see each other, the target must lie within 70
		/// degrees of the facing direction unless closer than 1 unit, and a ray cast from this
		/// enemy must hit the target first. Example: a player 0.8 units behind still passes the
		/// angle test and goes to the ray cast.
		/// </summary>
		public bool checkTargetVisibility(IngameLiveThing thing) {
			if (!g.level.isSectorVisibleFrom(g.level.getSectorAt(position.X, position.Y), g.level.getSectorAt(thing.position.X, thing.position.Y))) //Els sectors són invisibles
				return false;
			Vector2 directionToPlayer = thing.position - this.position;
			float distance = directionToPlayer.Length();
			directionToPlayer /= distance;
			if (Math.Abs(GTools.getSignedAngleBetweenVector2AsDegrees(directionToPlayer, direction)) > 70f) {
				if (distance > 1f) return false; //Si els detalls geomètrics del stage fan que estigui en el límit d'angleVisibility, no torna a trobar-lo
			}
			RayCastFlags rayFlags = RayCastFlags.CheckPlayer;
			// Hostages are enemies, so the ray must also test enemies when the target is not the
			// player.
			if (thing != g.player) rayFlags |= RayCastFlags.CheckEnemies;
			object hit;
			RayCast.throwRay(this.position, directionToPlayer, out hit, rayFlags, this);
			if (hit != thing) return false;
			if (hit is Player && thing == g.player) return true;
			if (hit is HostageEnemy && thing == (HostageEnemy)hit) return true;
			return false;
		}
		/// <summary>
		/// Returns true only when the target was in direct view and a step was taken toward it.
		/// distanceToTargetSquared stays -1 unless it was measured in that direct-view case. While
		/// a targetNode is set, the enemy walks to it and leaves the path when the node is reached
		/// or its 5 seconds run out.
		/// </summary>
		protected bool advanceToTarget(TordeNoTime kgt, Vector2 targetPosition, out float distanceToTargetSquared, out bool collided, Circling circling = Circling.None) {
			distanceToTargetSquared = -1;
			collided = false;
			if (this.targetNode != null) { //El seguiment del node pot ser interromput per un altre objectiu
				bool motionCompleted = this.advanceTo(kgt, this.targetNode.getCenterPosition(), out collided, Circling.None);
				timeToMoveToTargetNode -= kgt.secondsThisFrame;
				if (timeToMoveToTargetNode <= 0 | motionCompleted) {
					this.targetNode = null;
					return false;
				}
				// On each timer tick the path is dropped if the real target has come into view, or
				// the current node is skipped if the next one is already visible.
				if (timer100ms.check()) {
					if (RayCast.isTargetPositionVisible(position, targetPosition, this, true, RayCastFlags.WallsOnly)) { //La posició del target es visible, abandonem el path
						this.targetNode = null;
					}
					else {
						if (nextTargetNode != null && RayCast.isTargetPositionVisible(position, nextTargetNode.getCenterPosition(), this, true, RayCastFlags.WallsOnly)) { //Podem saltar el node actual i anar al següent
							targetNode = nextTargetNode;
							nextTargetNode = null;
							if (timeToMoveToTargetNode > 1000) timeToMoveToTargetNode = 1000;
						}
					}
				}
				return false;
			}
			else {
				Vector2 offsetted = targetPosition;
				if (RayCast.isTargetPositionVisible(position, targetPosition, this, true, RayCastFlags.WallsOnly)) {
					Vector2 actualDirection = offsetted - this.position;
					distanceToTargetSquared = actualDirection.LengthSquared();
					Vector2 direction = targetPosition - this.position;
					Vector2 directionAccessories = new Vector2(direction.Y, -direction.X);
					if (directionAccessories == Vector2.Zero) directionAccessories = new Vector2(1, 0);
					directionAccessories.Normalize();
					// The perpendicular direction is scaled by targetingGameObjectOffset so
					// enemies chasing the same target spread around it.
					offsetted += directionAccessories * this.targetingGameObjectOffset;
					this.advanceTo(kgt, offsetted, out collided, circling);
					return true;
				}
				else {
					// Plans a breadth-first path between the nodes nearest to each end; this frame
					// only chooses targetNode, and the walking starts next frame.
					NavigationNode myNode = Navigation.getNearestVisibleNode(position);
					NavigationNode targetNode = Navigation.getNearestVisibleNode(targetPosition);
					int numNodesToRoam;
					NavigationNode[] nodePath = NavigationSearchBreadthFirst.findPathBetweenNodesBF(myNode, targetNode, out numNodesToRoam);
					if (numNodesToRoam < 1) return false; //Està al mateix node, no te sentit forçar res
					// If the second node of the path is already visible it becomes the target,
					// skipping the nearest node.
					if (numNodesToRoam > 1 && Navigation.isNodeVisibleFrom(nodePath[1], this.position)) {
						this.targetNode = nodePath[1];
						if (numNodesToRoam <= 2) this.nextTargetNode = null;
						else this.nextTargetNode = nodePath[2];
						timeToMoveToTargetNode = 5f;
					}
					else {
						this.targetNode = nodePath[0];
						if (numNodesToRoam <= 1) this.nextTargetNode = null;
						else this.nextTargetNode = nodePath[1];
						timeToMoveToTargetNode = 5f;
					}
				}
				return false;
			}
		}
		/// <summary>
		/// Starts the fire animation and clears the shot flag and aim point, so one shot per
		/// animation can be tracked.
		/// </summary>
		protected void startFireAnimation() {
			anim.setAnimation(Anim.Fire, false);
			hasFiredThisAnimation = false;
			targetFirePosition = Vector2.Zero;
		}
		protected void fireballToTarget(Vector2 tgt) {
			hasFiredThisAnimation = true;
			int fireballSpeed = 4;
			// Fireballs travel at 4, or at 5 on any difficulty above 1.
			if (g.partida.dificultat > 1) fireballSpeed = 5;
			VisibleBulletManager.addBullet(this, this.position, tgt, fireballSpeed, BulletType.Fireball);
			Sound.playSfx(Sound.fireball, position);
		}
		public void setStatus(EnemyStatus status) {
			// The targeting statuses need a target, so only the two setStatusTarget methods may
			// set them.
			if (status == EnemyStatus.TargetingGameObject || status == EnemyStatus.TargetingPosition) throw new Exception("Error: can't set this status without target");
			this.status = status;
		}
		private void setRandomTargetGameObjectOffset() {
			int i;
			// The search starts at a random index and wraps around, so with start 2 the order is
			// 2, 3, 0, 1; if no offset point is visible the offset becomes zero.
			int rndTargetOffsetIndex = cpp.randBetween(0, randTargets.Length);
			for(i = 0; i < randTargets.Length; i++) {
				this.targetingGameObjectOffset = randTargets[(i + rndTargetOffsetIndex) % randTargets.Length];
				if (this.checkTargetingObjectOffset(targetingGameObjectOffset)) return;
			}
			this.targetingGameObjectOffset = Vector2.Zero;
		}
		public void setStatusTargetGameObject(IngameLiveThing target) {
			this.status = EnemyStatus.TargetingGameObject;
			this.targetGameObject = target;
			// targetedPlayer stays true after the target changes, since nothing here clears it.
			if (target == g.player) this.targetedPlayer = true;
			this.setRandomTargetGameObjectOffset();
		}
		/// <summary>
		/// Builds the offset point with X along the perpendicular and Y pulling back toward this
		/// enemy, and accepts it if no wall blocks the view; targetGameObject must already be set.
		/// </summary>
		private bool checkTargetingObjectOffset(Vector2 offset) {
			Vector2 dir = targetGameObject.position - position;
			dir.Normalize();
			Vector2 dirAccessories = new Vector2(dir.Y, -dir.X);
			Vector2 targetPosition = targetGameObject.position + dirAccessories * offset.X - dir * offset.Y;
			if (RayCast.isTargetPositionVisible(position, targetPosition, this, true, RayCastFlags.WallsOnly)) return true;
			return false;
		}
		public IngameLiveThing getTargetGameObject() {
			return this.targetGameObject;
		}
		public void setStatusTargetPosition(Vector2 targetPosition) {
			this.status = EnemyStatus.TargetingPosition;
			this.targetPosition = targetPosition;
			// Clearing the object target lets genericTargetingPosition look for a new one.
			this.targetGameObject = null;
		}
		protected bool visibleFromPlayerSector() {
			Sector playerSector = g.level.getSectorAt(g.player.position.X, g.player.position.Y);
			Sector mySector = g.level.getSectorAt(position.X, position.Y);
			return (g.level.isSectorVisibleFrom(playerSector, mySector));
		}
		protected void genericTargetingPosition(TordeNoTime kgt) {
			// A wandering enemy stands still while its sector cannot be seen from the player's
			// sector.
			if (isWandering == true && visibleFromPlayerSector() == false) return;
			float distanceToTargetSquared;
			bool collided;
			bool targetPositionReached = this.advanceToTarget(kgt, targetPosition, out distanceToTargetSquared, out collided);
			// Within about 0.316 units of the point (0.1 squared) the enemy idles and switches to
			// Waiting.
			if (distanceToTargetSquared >= 0f && distanceToTargetSquared < 0.1f) {
				this.setAnimation(Anim.Idle);
				this.setStatus(EnemyStatus.Waiting);
			}
			if (this.targetGameObject == null && this.timer100ms.check()) {
				if (this.targetEnemyOnSight() == true) {
					Sound.playSfx(this.roarSound, position);
					setAnimation(Anim.Walk);
				}
			}
			// Whenever advanceToTarget reports false, a wandering enemy picks a fresh wander
			// point.
			if (targetPositionReached == false && this.isWandering == true) {
				this.startWandering();
			}
		}

		#region postUpdate
		public void genericPreUpdate(TordeNoTime kgt) {
			// deltaPosition holds the movement since the previous pre-update, and lastPosition
			// marks where this frame starts for genericPostUpdate.
			deltaPosition = position - lastPosition;
			lastPosition = position;
		}
		public void genericPostUpdate(TordeNoTime kgt) {
			// The enemy faces where it moved if it moved more than about 0.003 units; otherwise it
			// faces its current target.
			if ((position - lastPosition).LengthSquared() > 0.00001f) {
				direction = position - lastPosition;
				direction.Normalize();
			}
			else {
				if (status == EnemyStatus.TargetingPosition) {
					direction = targetPosition - position;
					direction.Normalize();
				}
				if (status == EnemyStatus.TargetingGameObject || status == EnemyStatus.MeleeAttack){
					direction = targetGameObject.position - position;
					direction.Normalize();
				}
			}
			// Rotation turns gradually toward the facing, then the low-framerate fade is checked.
			if (status == EnemyStatus.Dead) timeDead += (int)(kgt.secondsThisFrame * 1000f);
			float desiredRotation = calculateRotationInRadians();
			desiredRotation = normalizeAngle(desiredRotation);
			accumulateRotation(desiredRotation);
			checkEnemyDisappearOnLowFramerate();
		}
		protected void startWandering() {
			if (anim.isType(Anim.Walk) == false) anim.setAnimation(Anim.Walk, false);
			Vector2 randomTarget;
			Vector2 dForAttemps;
			// Up to 16 random points within 4 units on each axis are tried; a point more than 6
			// units from initialPosition (36 squared) is rejected, and continue still counts as an
			// attempt because it jumps to the loop condition.
			int MAX_ATTEMPS = 16;
			do {
				dForAttemps = new Vector2(cpp.fRandBetween(-4f, 4f), cpp.fRandBetween(-4f, 4f));
				randomTarget = this.position + dForAttemps;
				if ((randomTarget - initialPosition).LengthSquared() > 36) continue;
				if (RayCast.isTargetPositionVisible(position, randomTarget, this, false, RayCastFlags.WallsOnly)) {
					this.setStatusTargetPosition(randomTarget);
					return;
				}
			} while (--MAX_ATTEMPS > 0);
			// If no attempt produced a visible point, the enemy walks back to initialPosition.
			this.setStatusTargetPosition(initialPosition);
		}
		#endregion

		/// <summary>
		/// Only SkinnedEffect meshes get the alpha and lighting; each call moves currentLight 10
		/// percent toward the environment colour at the enemy's position.
		/// </summary>
		private void shaderSetup_dontCallDirectly(Effect effect, DorrarenModel model, string meshName, ref Matrix world) {
			SkinnedEffect skinnedEffect = effect as SkinnedEffect;
			if (skinnedEffect == null) return;
			skinnedEffect.Alpha = alpha / 255;
			Vector3 newLight = GameClass.getEnvironmentColorAt(position.X, position.Y, false).ToVector3();
			currentLight = currentLight * 0.9f + newLight * 0.1f;
			skinnedEffect.DiffuseColor = currentLight;

		}
		/// <summary>
		/// Snaps lighting and rotation to their current values so they do not ease in after
		/// setDeadFromTombstone.
		/// </summary>
		public void setupEnemyAfterTombstone() {
			currentLight = GameClass.getEnvironmentColorAt(position.X, position.Y, false).ToVector3();
			graphicalRotation = calculateRotationInRadians();
		}
		/// <summary>
		/// True means turning by decreasing the angle; a difference beyond 180 degrees flips the
		/// answer to take the shorter way. Example: from 350 to 10 degrees the difference is 340,
		/// which flips to false, so the angle increases through 0.
		/// </summary>
		private bool mustRotateRight(float rot, float tgtRot) {
			bool result = false;
			rot = MathHelper.ToDegrees(rot);
			tgtRot = MathHelper.ToDegrees(tgtRot);
			float rotdiff = rot - tgtRot;
			if (rotdiff > 0) result = true;
			else result = false;
			if (rotdiff > 180 || rotdiff < -180) result = !result;
			return result;
		}
		/// <summary>
		/// Wraps only once, so inputs must lie between minus 2 pi and 4 pi.
		/// </summary>
		private float normalizeAngle(float angle) {
			if (angle < 0) angle += (float)(Math.PI * 2);
			if (angle >= Math.PI * 2) angle -= (float)(Math.PI * 2);
			return angle;
		}
		private void accumulateRotation(float desiredRotation) {
			// 0.15 radians is about 8.6 degrees per update; when a step crosses the desired angle
			// the turn direction flips, and the rotation snaps to it.
			const float rotationSpeed = 0.15f;
			if (mustRotateRight(graphicalRotation, desiredRotation)) {
				graphicalRotation = normalizeAngle(graphicalRotation - rotationSpeed);
				if (!mustRotateRight(graphicalRotation, desiredRotation)) graphicalRotation = desiredRotation;
			}
			else {
				graphicalRotation = normalizeAngle(graphicalRotation + rotationSpeed);
				if (mustRotateRight(graphicalRotation, desiredRotation)) graphicalRotation = desiredRotation;
			}
		}
		public float calculateRotationInRadians() {
			// modelRotation corrects the model's own orientation; hostages use minus pi over 2.
			return (float)Math.Atan2(-direction.Y, direction.X) + modelRotation;
		}
		private void checkEnemyDisappearOnLowFramerate() {
			if (anim.isType(Anim.Die) == false) return;
			if (anim.endedAnimation() == false) return;
			float framerate = g.framerateCalculator.getFramerate();
			// Corpses fade only after the death animation ends, and only while the framerate is
			// between 0 and 20; once alpha has dropped below 255 the fade continues whatever the
			// framerate.
			if ((framerate > 0 && framerate < 20) || alpha < 255) alpha -= g.tordeNoTime.secondsThisFrame * 64f;
		}
		public virtual void render() {
			// The model is scaled, then turned about Y, then moved to the enemy's position.
			Matrix transformationMatrix = Matrix.Identity * Matrix.CreateScale(modelScale) * Matrix.CreateRotationY(graphicalRotation) * Matrix.CreateTranslation(this.position.asVector3());
			
			anim.render(g.GraphicsDevice, ref g.cameraProjectionMatrix, ref g.cameraViewMatrix, transformationMatrix, shaderCallback);
			if (this.extraAnim != null) {
				// The weapon animation copies the body's parameters so both move together;
				// removeWeaponFromModel stops it being drawn.
				extraAnim.copyParametersFrom(anim);
				extraAnim.render(g.GraphicsDevice, ref g.cameraProjectionMatrix, ref g.cameraViewMatrix, transformationMatrix, shaderCallback);
			}
		}
	}

	/// <summary>
	/// Hostage that waits until it sees the player, then walks to the level start and fades out for
	/// a rescue score.
	/// </summary>
	class HostageEnemy : GenericEnemy {
		public int liberationTimestamp;
		public HostageEnemy() {
			// A distance of -1 sets distanceToHitPlayer out of range for any comparison with a
			// real distance.
			distanceToHitPlayer = -1f;
			enemySpeed = 0.9f;
			scale = 1.2f;
			radii = 0.2f;
			modelRotation = (float)(-Math.PI / 2);
			modelScale = 0.3f;
			this.anim = new DorrarenAnimationPlayer(g.model.hostage1);
			this.anim.setAnimation((int)Anim.Idle, false);
		}
		public override void update(TordeNoTime kgt) {
			this.genericPreUpdate(kgt);
			this.update2(kgt);
			this.genericPostUpdate(kgt);
		}
		public void goToExit() {
			setStatusTargetPosition(g.level.startPosition);
			setAnimation(Anim.Walk);
			// Records the global time in milliseconds when the hostage began walking out.
			liberationTimestamp = g.tordeNoTime.totalMilis;
		}
		void update2(TordeNoTime kgt) {
			// While Disappearing the hostage fades, and the rescue is credited with 250 points
			// once alpha reaches zero or below; before that it falls through to animating only, as
			// no later branch matches.
			if (status == EnemyStatus.Disappearing) {
				alpha -= g.tordeNoTime.secondsThisFrame * 64;
				if (alpha <= 0) {
					g.partida.onlineScore += 250;
					g.partida.rescued++;
					TrophyManager.updateKills(TrophyType.Rescue100Hostages, 1, false);
					GameConsole.addMessage("hostageRescued", true);
					return;
				}
			}
			this.handleAnimation(kgt);
			if (this.status == EnemyStatus.Dead) {
				alpha -= g.tordeNoTime.secondsThisFrame * 64;
				return;
			}
			if (this.status == EnemyStatus.Waiting) {
				// The player check runs only on timer ticks, and the first sighting gives 50
				// points.
				if (this.timer100ms.check() == false) return;
				if (this.checkTargetVisibility(g.player)) {
					g.partida.onlineScore += 50;
					goToExit();
				}
				return;
			}
			else if (this.status == EnemyStatus.TargetingPosition) { //Anem a la sortida
				bool collided;
				float distanceToTargetSquared;
				bool targetPositionReached = this.advanceToTarget(kgt, this.targetPosition, out distanceToTargetSquared, out collided);
				// Arriving within about 0.316 units of the exit starts the fade from full opacity.
				if (distanceToTargetSquared >= 0f && distanceToTargetSquared < 0.1f) {
					this.setAnimation(Anim.Idle);
					this.setStatus(EnemyStatus.Disappearing);
					alpha = 255;
				}
				return;
			}
		}
	}
}
