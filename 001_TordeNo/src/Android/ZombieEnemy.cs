/*
 * Runs a zombie enemy as a per-frame state machine keyed on status and the current animation.
 * update runs genericPreUpdate, then the zombie's own update2, then genericPostUpdate. update2
 * grows the zombie in while Appearing and waits for a sighting while Waiting. Once chasing, it
 * switches to a melee swing inside distanceToHitPlayer, and at range it throws a fireball on a
 * randomised timer. render passes shaderSetup_dontCallDirectly to the animation player as a
 * per-mesh callback. That callback applies alpha, picks one of three textures by enemyID and
 * smooths the tint toward the environment colour.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Snippets;
using System;

namespace TordeNo
{
    class ZombieEnemy : GenericEnemy
    {
        /// <summary>
        /// Target size for the Appearing growth, and the value restored whenever scale later drops
        /// below 1.
        /// </summary>
        const float realScale = 1.4f;



        public ZombieEnemy()
        {
            radii = 0.2f;
            scale = realScale;
            enemySpeed = 1.8f;
            stunChance = 70;
            modelRotation = MathHelper.PiOver2;
            modelScale = 0.5f;


            gruntSound = Sound.zombieGrunt1;
            roarSound = Sound.zombieRoar1;

            anim = new DorrarenAnimationPlayer(g.model.zombie1);
            anim.setAnimation(Anim.Idle, false);

            shaderCallback = shaderSetup_dontCallDirectly;
        }




        public override void update(TordeNoTime kgt)
        {
            genericPreUpdate(kgt);

            update2(kgt);

            genericPostUpdate(kgt);
        }



        /// <summary>
        /// Each call rolls a new random value between 6 and 18.
        /// </summary>
        float meleeDamage() { return cpp.fRandBetween(6f, 18f);  }

        void update2(TordeNoTime kgt)
        {
            bool isCloseToPlayerOrBody;
            float distance = 9999;

            // el zombie esta mort, per perilla d'algun tipus de bug
            if (float.IsNaN(position.X))
            {
                // A NaN X position zeroes hp and alpha and skips the rest of the frame, so the
                // zombie is treated as dead and invisible.
                hp = 0;
                alpha = 0;
                return;
            }




            handleAnimation(kgt);

            if (status != EnemyStatus.TargetingGameObject)
                targetingGameObjectOffset = Vector2.Zero;







            if (status == EnemyStatus.Dead)
            {
                return;
            }


            if (status == EnemyStatus.Appearing)
            {
                if (cpp.chance(20))
                {
                    Particle sq = ParticleManager.emitParticle(ParticleType.Smoke1, position, cpp.fRandBetween(0.2f, 0.5f));

                    sq.speedX = 0;
                    sq.setViewBias(0.3f);

                }


                // Scale grows at one unit per second of frame time, so from 0.4 it reaches 1.4 in
                // one second, after which the zombie waits.
                scale += g.tordeNoTime.secondsThisFrame; // 1 segon creixement

                if (scale > realScale)
                {
                    scale = realScale;
                    setStatus(EnemyStatus.Waiting);
                }

                return;
            }

            // Outside Appearing, any scale below 1 snaps back to full size.
            if (scale < 1)
            {
                scale = realScale;
            }



            if (status == EnemyStatus.Waiting)
            {
                // Sighting is polled on the timer100ms tick. A 40% roll zeroes timeToNextShot, so
                // the first fireball is thrown at the first moment the player is visible.
                if (timer100ms.check())
                    if (targetEnemyOnSight())
                    {
                        Sound.playSfx(roarSound, position);
                        setAnimation(Anim.Walk);


                        // quan es desperten disparen
                        if (cpp.chance(40)) timeToNextShot = 0;
                    }


                if (staticTracking) // el zombie persegueix cap a la direccio en la que mira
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


            // While the Fire animation plays, nothing else runs.
            if (anim.isType(Anim.Fire))
            {

                if (!hasFiredThisAnimation)
                {
                    // The fireball is thrown toward the target's current position on the frame
                    // that passes 0.32 s, unless hasFiredThisAnimation is already set.
                    if (anim.timePassedThisFrame(0.32f))
                    {
                        fireballToTarget(targetGameObject.position);
                    }
                    
                }




                if (anim.endedAnimation())
                {
                    anim.setAnimation(Anim.Walk, false);
                }



                return;
            }



            if (status == EnemyStatus.MeleeAttack)
            {
                if (!hasFiredThisAnimation)
                {
                    // The swing connects on the frame that crosses 0.45 s. It damages the target
                    // only within 1.2× distanceToHitPlayer, with squared distances compared on
                    // both sides.
                    if (anim.timePassedThisFrame(0.45f))
                    {
                        distance = distanceSquareTo(targetGameObject);


                        if (distance < (distanceToHitPlayer * 1.2f) * (distanceToHitPlayer * 1.2f))
                        {
                            if (targetGameObject is Player)
                                (targetGameObject as Player).receiveDamage(position, this, meleeDamage());

                            if (targetGameObject is GenericEnemy)
                                (targetGameObject as GenericEnemy).receiveDamage(position, this, meleeDamage());
                            Sound.playSfx(Sound.meleeDamage, position);
                        }

                        hasFiredThisAnimation = true;
                    }
                }


                // After the swing, the zombie re-targets and swings again at once if the target is
                // alive and within hit range.
                if (anim.endedAnimation())
                {
                    anim.setAnimation(Anim.Walk, false);

                    setStatusTargetGameObject(targetGameObject);

                    if ((distanceSquareTo(targetGameObject) <= distanceToHitPlayer * distanceToHitPlayer) && (targetGameObject.hp > 0))
                    {
                        hasFiredThisAnimation = false;
                        setStatus(EnemyStatus.MeleeAttack);
                        anim.setAnimation(Anim.Attack, false);
                    }
                }

                return;
            }








            if (status == EnemyStatus.TargetingGameObject)
            {
                isWandering = false;

                if (targetGameObject.hp <= 0)
                {
                    // A dead target gives way to the player only when the player was the target
                    // and is alive. Otherwise the zombie heads back to initialPosition.
                    if (targetedPlayer && g.player.hp > 0)
                    {
                        setStatusTargetGameObject(g.player);
                    }
                    else
                    {
                        if (targetGameObject == g.player) targetedPlayer = false;
                        setStatusTargetPosition(initialPosition);
                        return;
                    }
                }


                float targetDistanceSquare;
                bool circlingFinished;
                bool targetInRange = advanceToTarget(kgt, targetGameObject.position, out targetDistanceSquare, out circlingFinished);


                // A negative squared distance from advanceToTarget never counts as close.
                if (targetDistanceSquare < 0)
                {
                    isCloseToPlayerOrBody = false;
                }
                else
                {
                    isCloseToPlayerOrBody = targetDistanceSquare <= distanceToHitPlayer * distanceToHitPlayer;
                }


                if (isCloseToPlayerOrBody)
                {
                    hasFiredThisAnimation = false;

                    setStatus(EnemyStatus.MeleeAttack);
                    anim.setAnimation(Anim.Attack, false);
                }
                else
                if (targetInRange)
                {


                    if (anim.isType(Anim.Attack))
                        if (anim.endedAnimation())
                            anim.setAnimation(Anim.Walk, false);

                    // -1 marks an unscheduled shot. A new delay of 400–1500 ms is drawn and
                    // reduced by each frame's milliseconds. When it expires, the player must be
                    // visible past enemies and walls, or the check repeats the next frame.
                    if (timeToNextShot == -1)
                        timeToNextShot = cpp.randBetween(400, 1500);

                    timeToNextShot -= (int)(kgt.secondsThisFrame * 1000);
                    if (timeToNextShot <= 0)
                    {
                        if (RayCast.isTargetPositionVisible(position, g.player.position, this, true, RayCastFlags.CheckEnemies | RayCastFlags.CheckWalls))
                        {
                            startFireAnimation();

                            timeToNextShot = -1;
                        }

                    }





                    // Within 1.2 units, the circling offset is cleared.
                    if (targetDistanceSquare < 1.2f * 1.2f)  // si ets a una certa distancia es para el circular i es dedica a llençar foc...
                    {
                        targetingGameObjectOffset = Vector2.Zero;
                    }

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
                // Once a hit has played out, back to Walk or Idle, the zombie resumes chasing its
                // target.
                if (anim.isType(Anim.Walk) || anim.isType(Anim.Idle))
                    setStatusTargetGameObject(targetGameObject);
            }




            return;
        }


        void shaderSetup_dontCallDirectly(Effect effect, DorrarenModel model, string meshName, ref Matrix world)
        {
            SkinnedEffect sk;

            sk = effect as SkinnedEffect;

            if (sk == null) return;


            // Converts 0–255 alpha to the effect's 0–1 range.
            sk.Alpha = (float)alpha / 255;

            // enemyID modulo 3 spreads zombies across three textures.
            sk.Texture = g.tex.zombieTextures[enemyID % 3];


            Vector3 currentLightTarget;

            currentLightTarget = GameClass.getEnvironmentColorAt(position.X, position.Y, false).ToVector3(); /// com es la seva llum targeteada ara mateix

            // Each draw moves the light 10% of the way to the environment colour, smoothing
            // changes over several frames.
            this.currentLight = (this.currentLight * 0.9f + currentLightTarget * 0.1f); /// interporlar la llum


            sk.DiffuseColor = currentLight; // assignam la llum interpolada
        }




        public override void render()
        {
            Matrix transformation;  // la transformació del model bàsic
            // Scale, then Y rotation, then translation, applied in that order to the model's
            // vertices.
            transformation = 	Matrix.CreateScale(modelScale) * Matrix.CreateRotationY(graphicalRotation) *
                Matrix.CreateTranslation(position.asVector3());



            anim.render(g.GraphicsDevice, ref g.cameraProjectionMatrix, ref g.cameraViewMatrix, transformation, shaderCallback);
        }
    }
}
