/*
 * Destructible spawner that periodically creates mummy or zombie enemies near itself and keeps a
 * list of the ones it made. Once destroyed, it sinks and fades out over two seconds. update drives
 * the cycle: it emits smoke, advances destruction, and schedules spawns about spawnRatio seconds
 * apart with ±20% jitter. While the list is at maxActiveSpawns, update prunes dead enemies instead
 * of spawning. receiveDamage starts a hit flash, turns living spawned enemies onto the player, and
 * awards a kill and score on destruction. Wave launchers keep pending enemies waiting until a
 * breadth-first path search from the player's nearest node to the generator's returns nodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using Microsoft.Xna.Framework;
using Snippets;

namespace TordeNo
{
    class EnemyGenerator : GameObject, IReceiveDamage, IModel3DObject
    {
        /// <summary>
        /// Seconds the destroyed generator takes to sink and fade before it is hidden.
        /// </summary>
        const float TotalDestructionTime = 2f;

        float hp = 200;
        /// <summary>
        /// Absolute time of the next spawn attempt, in total milliseconds; -1 means not yet
        /// scheduled, so the first update only schedules.
        /// </summary>
        int nextSpawn = -1;
        public DorrarenModel model3D;
        /// <summary>
        /// Average seconds between spawn attempts, multiplied by a random 0.8–1.2 factor; a value
        /// of 5 gives 4000–6000 ms.
        /// </summary>
        public float spawnRatio;
        public int maxActiveSpawns;
        public bool isWaveLauncher;

        int createdSpawns = 0;//this field doesn't do anything, may be used as enemy index when bosses are not generated in the same chunk
        float destructionTime = 0;
        /// <summary>
        /// Enemies spawned here or registered through addEnemyToSpawnedList. Dead ones are removed
        /// only in checkActiveEnemies, which update calls only when the list is full.
        /// </summary>
        List<GenericEnemy> createdEnemyList = new List<GenericEnemy>();
        /// <summary>
        /// Total milliseconds at the latest hit, which drives the 500 ms flash in draw3DModel.
        /// </summary>
        int lastHitReceived = 0;
        
        public float receiveDamage(Vector2 hitPos, IngameLiveThing attacker, float damage)
        {
            // Once destroyed, the generator absorbs nothing, so the kill and score are counted
            // only once.
            if (hp <= 0) return 0;
            lastHitReceived = g.tordeNoTime.totalMilis;
            {
                for (int i = 0; i < 4; i++)
                    ParticleManager.emitParticle(ParticleType.Smoke1, hitPos, cpp.fRandBetween(0.3f, 0.5f));
            }
            
            // Every living spawned enemy is pointed at the player, whoever the attacker was.
            foreach (var e in createdEnemyList)
                if (e.hp > 0)
                    e.setStatusTargetGameObject(g.player);
            
            hp -= damage;
            if (hp <= 0)
            {
                hp = 0;
                // Starts the sink-and-fade timer that update advances each frame.
                destructionTime = 0.001f;
                g.partida.nKills++;
                g.partida.onlineScore += 50 * GTools.purchaseMultiplier();
            }

            return damage;
        }

        float getDeadHeightOffset()
        {
            // Sinks half a unit per second, reaching 1 unit at the full 2 s.
            return destructionTime * 0.5f;
        }

        public bool draw3DModel()
        {
            Vector3? effect = null;
            Vector3 heightOffset = Vector3.Zero;

            // After the fade completes nothing is drawn, but true is still returned.
            if (hp <= 0 && destructionTime >= TotalDestructionTime) return true;

            Color c = GameClass.getEnvironmentColorAt(position.X, position.Y, false);
            
            if (hp <= 0)
            {
                // Gray level fades linearly from the environment red channel to black over 2 s
                // while alpha rises with destructionTime; at 1 s, a red of 200 gives 200/255 × 0.5
                // ≈ 0.39.
                float color = ((float)c.R / 255f) * ((2f - destructionTime) / 2f);
                c = new Color(color, color, color, destructionTime);

                heightOffset = new Vector3(0, -getDeadHeightOffset(), 0);
            }

            if (g.tordeNoTime.totalMilis < lastHitReceived + 500)
            {
                // Flash strength falls from 1 to 0 over 500 ms after a hit; 250 ms after a hit it
                // is 0.5 in the first effect component.
                float totalRatio = (float)(g.tordeNoTime.totalMilis - lastHitReceived) / 500f;

                effect = new Vector3(1 - totalRatio, 0, 0);
            }
            // The rotation in radians is total seconds, so the model turns once about every 6.28
            // s.
            GameClass.debugDrawModel(model3D, position.asVector3() + new Vector3(0, 0.15f, 0) + heightOffset, Matrix.CreateRotationY((float)g.tordeNoTime.totalMilis / 1000), c, effect);
            return true;
        }

        private void calculateNextSpawnTime(TordeNoTime kgt)
        {
            float newSpawn = spawnRatio * cpp.fRandBetween(0.8f, 1.2f);
            nextSpawn = kgt.totalMilis + (int)(newSpawn * 1000);
        }

        private Vector2 getRandomPosition()
        {
            Vector2 v = new Vector2(cpp.randBetween(-3, 3), cpp.randBetween(-3, 3));
            // A zero offset is rejected by retrying, so a spawn never lands on the generator's own
            // point.
            if (v == Vector2.Zero) return getRandomPosition();
            return v;
        }
        
        public void addEnemyToSpawnedList(GenericEnemy enemy)
        {
            createdEnemyList.Add(enemy);
        }

        private void checkActiveEnemies()
        {
            //limpieza de enemigos
            for (int i = createdEnemyList.Count() - 1; i >= 0; i--)
            {
                // Iterates backward so that RemoveAt does not skip entries.
                if (createdEnemyList[i].hp <= 0)
                    createdEnemyList.RemoveAt(i);
            }

            if(isWaveLauncher)
            {
                //wave enemies are activated if player is near this generator
                var playerNode = Navigation.getNearestVisibleNode(g.player.position);
                int nnodes;
                var generatorNode = Navigation.getNearestVisibleNode(this.position);
                NavigationSearchBreadthFirst.findPathBetweenNodesBF(playerNode, generatorNode, out nnodes, -1, false);

                if (nnodes != 0)
                {
                    foreach (var e in createdEnemyList)
                        if (e.getStatus() == EnemyStatus.PendingEnemy)
                            e.setStatusTargetGameObject(g.player);
                }
            }
        }

        private void generateSmoke()
        {
            if (!visible) return;
            // Smoke appears only at or below 75 hit points; the threshold against cpp.fRand() is
            // 0.1, rises to 0.2 below 30, and is 0.4 with red smoke once destroyed.
            if (hp > 75) return;

            float probability;

            if (hp <= 0) probability = 0.4f;
            else if (hp < 30) probability = 0.2f;
            else probability = 0.1f;

            if (cpp.fRand() > probability) return;

            ParticleType type = ParticleType.Smoke1;
            if (hp <= 0)
                type = ParticleType.RedSmoke;

            float height = cpp.fRandBetween(0.5f, 0.8f);
            // Lowers the smoke by the same offset that sinks the model.
            height -= getDeadHeightOffset();
            ParticleManager.emitParticle(type, position, height).setViewBias(0.6f);
        }

        public override void update(TordeNoTime kgt)
        {
            Vector2 newCreationPoint = Vector2.Zero;

            if (!visible) return;

            generateSmoke();

            if (hp <= 0)
            {
                destructionTime += kgt.secondsThisFrame;
                if (destructionTime >= TotalDestructionTime)
                    visible = false;
                return;
            }

            if (nextSpawn == -1)
            {
                calculateNextSpawnTime(kgt);
                return;
            }

            if (kgt.totalMilis < nextSpawn)
                return;

            // When the list is full, the attempt is spent on pruning and rescheduling, so a freed
            // slot is used only at the next interval.
            if (createdEnemyList.Count() >= maxActiveSpawns)
            {
                checkActiveEnemies();
                calculateNextSpawnTime(kgt);
                return;
            }

            //determinar posicion valida
            int iterations = 0;
            // Up to 32 random offsets are tried for one with a wall-free line from the generator.
            // If every try fails, nextSpawn stays in the past, so the attempt repeats on the next
            // update.
            for (; iterations < 32; iterations++)
            {
                newCreationPoint = position + getRandomPosition();
                if (RayCast.isTargetPositionVisible(this.position, newCreationPoint, null, false, RayCastFlags.WallsOnly))
                    break;
            }
            if (iterations == 32)
                return;

            GenericEnemy newEnemy;
            // Only Mummy0Generator makes mummies; every other type makes zombies.
            if (type == GameObjectEnum.Mummy0Generator)
                newEnemy = EnemyGenerationHelper.createMummy0(newCreationPoint, Vector2.Zero);
            else
                newEnemy = EnemyGenerationHelper.createZombie0(newCreationPoint, Vector2.Zero);

            newEnemy.spawnedFromObject = objectID;
            g.level.addToEnemyList(newEnemy);
            createdSpawns++;
            g.partida.nEnemiesGenerated++;

            calculateNextSpawnTime(kgt);
            createdEnemyList.Add(newEnemy);
            newEnemy.setStatus(EnemyStatus.Appearing);
            newEnemy.scale = 0;
        }
    }
}
