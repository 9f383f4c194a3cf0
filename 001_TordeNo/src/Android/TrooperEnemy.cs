/*
 * Drives the two trooper variants, which are ranged soldiers. The type chosen in the constructor
 * selects the models, the sounds and either a shotgun or a rapid-fire gun. update wraps update2
 * between the shared genericPreUpdate and genericPostUpdate steps. update2 waits until the target
 * is seen, then chases it through advanceToTarget, optionally circling it. A millisecond
 * countdown, timeToNextShot, schedules shots, scaled by distance, circling and difficulty. A shot
 * is aimed at the target position captured early in the Fire animation. The rapid-fire variant
 * keeps re-firing while the player stays visible.
 */
using Microsoft.Xna.Framework;
using Snippets;
namespace TordeNo
{
    class TrooperEnemy : GenericEnemy
    {
        /// <summary>
        /// These are distances in world units; the code compares each one squared against
        /// targetDistanceSquare.
        /// </summary>
        const float MaxFireDistance = 12;
        const float CirclingDistance = 4;
        const float MinFireDistance = 1.8f;


        public TrooperEnemy(GameObjectEnum _type)
        {
            type = _type;

            distanceToHitPlayer = -1;

            enemySpeed = 1.3f;
            scale = 1.25f;
            radii = 0.2f;
            // Most troopers are stunned 85% of the time. A roll of 10 + difficulty×10 percent,
            // which is 30% at difficulty 2, drops this to 15.
            stunChance = 85;
            if (cpp.chance(10 + (g.partida.dificultat * 10)))
                stunChance = 15;

            modelRotation = MathHelper.PiOver2;
            modelScale = 0.45f;


            circling = Circling.None;

            // Trooper0 gets the shotgun model and sounds, and every other type gets the second
            // set. extraAnim holds the separate weapon model.
            if (type == GameObjectEnum.Trooper0)

            {


                gruntSound = Sound.trooper0Grunt;
                roarSound = Sound.trooper0Roar;

                anim = new DorrarenAnimationPlayer(g.model.trooper1);
                extraAnim = new DorrarenAnimationPlayer(g.model.trooper1weapon);
            }
            else
            {

                gruntSound = Sound.trooper1Grunt;
                roarSound = Sound.trooper1Roar;

                anim = new DorrarenAnimationPlayer(g.model.trooper2);
                extraAnim = new DorrarenAnimationPlayer(g.model.trooper2weapon);
            }
            anim.setAnimation(Anim.Idle, false);
        }





        public override void update(TordeNoTime kgt)
        {
            genericPreUpdate(kgt);

            update2(kgt);

            genericPostUpdate(kgt);
        }
        void update2(TordeNoTime kgt)
        {
            handleAnimation(kgt);


            // Outside chasing, the circling offset is cleared and a Walk animation is swapped for
            // WalkIdle, so the trooper does not walk in place.
            if (status != EnemyStatus.TargetingGameObject)
                targetingGameObjectOffset = Vector2.Zero;

            if (status != EnemyStatus.TargetingGameObject)
                if (anim.isType(Anim.Walk))
                {
                    anim.setAnimation(Anim.WalkIdle, false);
                }






            if (status == EnemyStatus.Dead)
            {
                return;
            }





            if (status == EnemyStatus.Waiting)
            {
                if (timer100ms.check())
                    if (targetEnemyOnSight())
                    {
                        Sound.playSfx(roarSound, position);
                        setAnimation(Anim.Walk);

                        // On a sighting, a roll of 55 + 5×difficulty percent schedules an early
                        // shot at 500 − 75×difficulty ms. At difficulty 2 this is a 65% chance of
                        // a shot at 350 ms.
                        if (cpp.chance(55 + g.partida.dificultat * 5))
                            timeToNextShot = 500 - g.partida.dificultat * 75;
                    }



                // With staticTracking the trooper keeps facing the player while it waits.
                if (staticTracking) // el soldat persegueix cap a la direccio en la que mira
                {
                    direction = g.player.position - position;
                    direction.Normalize();
                }

                if (wanderingMob)
                {
                    isWandering = true;
                    startWandering();
                }



                return;
            }




            bool isCloseToPlayerOrBody;

            if (anim.isType(Anim.Fire))
            {

                if (!hasFiredThisAnimation)
                {

                    // At 0.1 s into the animation, the target position is captured once, with
                    // Vector2.Zero serving as "not yet captured". The shot at 0.2 s goes toward
                    // that captured point, so a target that moves in between can dodge it.
                    if (anim.timePassedThisFrame(0.1f))
                        if (targetFirePosition == Vector2.Zero)
                        {
                            // la direcció del jugador en el moment d'iniciar l'animació de tiro
                            targetFirePosition = targetGameObject.position;
                        }


                    if (anim.timePassedThisFrame(0.2f))
                    {
                        Vector2 newDirection;

                        newDirection = targetFirePosition - position;
                        newDirection.Normalize();





                        // Trooper0 fires the shotgun damage routine and the other type fires the
                        // machine-gun routine, each along the locked-in direction.
                        if (type == GameObjectEnum.Trooper0)
                            WeaponManager.escopetaDoDamage(this, position, newDirection, 4, 1.5f);
                        else
                            WeaponManager.metralletaDoDamage(this, position, newDirection, 1f, 5f);



                        hasFiredThisAnimation = true;

                        if (type == GameObjectEnum.Trooper0)

                        {
                            Sound.playSfx(Sound.escopeta, position); // so de l'escopeta



                            {
                                // The flash is placed slightly ahead along the facing direction
                                // and 0.07 against the perpendicular (direction.Y, -direction.X),
                                // at the weapon's muzzle.
                                Vector2 directionLeft = new Vector2(direction.Y, -direction.X);
                                Vector2 point;

                                // el fstart de des de el canó
                                point = position;
                                point += (direction * 0.2f);
                                point -= (directionLeft * 0.07f);

                                ParticleManager.emitParticle(ParticleType.FireFlash, point, 0.59f).particleDirection = direction;
                            }
						}
						else
						{
							Sound.playSfx	(Sound.metralladora, position); // so de la metralladora



							{
								Vector2 directionLeft = new Vector2(direction.Y, -direction.X);
								Vector2 point;
								
								// el fstart de des de el canó
								point = position;
								// The machine gun's muzzle is a little closer than the shotgun's,
								// at 0.16 instead of 0.2.
								point += (direction * 0.16f);
								point -= (directionLeft * 0.07f);

						ParticleManager.emitParticle(ParticleType.FireFlash, point, 0.59f).particleDirection = direction;
							}
						}


                    }
                    
                }




                if (anim.endedAnimation())
                {
                    // At the end of the animation, the shotgun trooper goes back to walking. The
                    // other type restarts Fire for as long as the player is alive and visible with
                    // only enemies blocking, which gives a sustained burst.
                    if (type == GameObjectEnum.Trooper0)
					{
						anim.setAnimation(Anim.Walk, false);
					}
					else  // si es una metralleta i segueix el movimient no pot pas parar el foc, ha de continuar
					if (RayCast.isTargetPositionVisible(position,g.player.position, this, false,RayCastFlags.CheckEnemies ) && g.player.hp > 0)
					{
						hasFiredThisAnimation = false;
						startFireAnimation();
					}
					else
                    {
						anim.setAnimation(Anim.Walk, false);
                    }
                }

                return;
            }




            if (status == EnemyStatus.TargetingGameObject)
            {
                // A dead target is replaced by the player only when the trooper was targeting the
                // player and the player is alive. Otherwise it returns to initialPosition.
                if (targetGameObject.hp <= 0)
                {
                    if (targetedPlayer && g.player.hp > 0)
                        setStatusTargetGameObject(g.player);
                    else 
                    {
                        if (targetGameObject == g.player) targetedPlayer = false;
						setStatusTargetPosition(initialPosition);
                        return;
					}

                }


	

                float targetDistanceSquare;
                bool circlingFinished;
                // The returned flag means "close" here. The current circling mode is passed in, so
                // advanceToTarget can move the trooper sideways around the target.
                isCloseToPlayerOrBody = advanceToTarget(kgt, targetGameObject.position, out targetDistanceSquare, out circlingFinished, circling);

				if (circling != Circling.None)
				{
					// A finished circle blocks new circling for 1.5 s.
					if (circlingFinished)
                    {
						disabledCirclingTime = 1.5f;
						circling = Circling.None;
                    }
				}



				// Circling starts when the trooper is close, within 4 units (squared 16), and the
				// cooldown has run out. A random side is picked, using the walking variants when
				// the squared distance is below −4 and the running ones otherwise.
				if (isCloseToPlayerOrBody && targetDistanceSquare < CirclingDistance * CirclingDistance && disabledCirclingTime <= 0)
                {
					if (circling == Circling.None)
					{
						if (targetDistanceSquare < -CirclingDistance)
							circling = cpp.randBool() ? Circling.WalkingLeft : Circling.WalkingRight;
						else
							circling = cpp.randBool() ? Circling.RunningLeft : Circling.RunningRight;
					}
				}
				else
				{
					// Outside those conditions, circling is cancelled and the cooldown counts
					// down.
					circling = Circling.None;
					disabledCirclingTime -= g.tordeNoTime.secondsThisFrame;
				}



			


                // The countdown runs only while a shot is scheduled; -1 means unscheduled.
                if (timeToNextShot != -1)
                {
                    timeToNextShot -= (int)(kgt.secondsThisFrame * 1000);
                }


                if (isCloseToPlayerOrBody)
                {

                    if (timeToNextShot == -1)
                    {
						// The delay depends on range. Within 12 units it is 2000–4000 ms. Farther
						// out it is 700–2000 ms while circling, or else 1000 up to 4000 −
						// 300×difficulty.
						if (targetDistanceSquare < MaxFireDistance * MaxFireDistance)
							timeToNextShot = cpp.randBetween(2000,4000);
						else
						if (circling != Circling.None)
							timeToNextShot = cpp.randBetween(700, 2000);
						else
                            timeToNextShot = cpp.randBetween(1000, 4000 - (g.partida.dificultat * 300));

                        // modificar factor dificultat de la partida, el resultat es que hi havar més bales volant pel mig

                        if (g.partida.dificultat > 1)
                        {

                            float factor; // factor de dificultat 1.0 es normal!


                            // Above difficulty 1 the delay shrinks by 10% per level. At difficulty
                            // 3 the factor is 0.8, so 3000 ms becomes 2400.
                            factor = (1.0f) - (g.partida.dificultat - 1) * 0.1f; // si puja de dificultat el factor redueix al calcul


                            timeToNextShot = (int)(timeToNextShot * factor); // redueixo el temps de generar l'event de shoot, augmenta le's bales


                        }				// fi de modificar dificultat de la partida, 



                    }


					// Within 1.8 units (squared 3.24) the delay is capped at 300 ms. The
					// rapid-fire type always has this cap.
					if (targetDistanceSquare < MinFireDistance * MinFireDistance)   // demanam disparar mes rapid
                        if (timeToNextShot > 300)
                            timeToNextShot = 300;

                    if (type == GameObjectEnum.Trooper1)   // metralleta de foc rapid
                        if (timeToNextShot > 300)
                            timeToNextShot = 300;



                    if (timeToNextShot <= 0)
                    {

                        RayCastFlags flags = RayCastFlags.CheckEnemies | RayCastFlags.CheckWalls;

                        bool permeable = true;
                        // Once a shot is more than 3000 ms overdue, the visibility test drops the
                        // wall check, tests only trooper enemies, and is non-permeable. A trooper
                        // blocked that long will then fire anyway.
                        if (timeToNextShot < -3000)
                        {
                            flags = RayCastFlags.CheckTrooperEnemies; // una bala disparada que no fa mal a nigu, es diverteix fent merda
                            permeable = false;
                        }

                        if (RayCast.isTargetPositionVisible(position, g.player.position, this, permeable, flags))
                        {
                            startFireAnimation();

                            timeToNextShot = -1;
                        }
                    }
                }


                // Every 1300 ms tick, the same target is re-issued through
                // setStatusTargetGameObject.
                if (timer1300ms.check())
                {
                    setStatusTargetGameObject(targetGameObject);
                }



                return;
            }

            if (status == EnemyStatus.TargetingPosition)
            {
                genericTargetingPosition(kgt);

                return;
            }



            if (status == EnemyStatus.ReceiveHit)
            {
                // This trooper resumes chasing after a hit only once its animation is back to
                // Walk.
                if (anim.isType(Anim.Walk))
                    setStatusTargetGameObject(targetGameObject);
            }



        }
    }
}
