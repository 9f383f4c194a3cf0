/*
 * Loads the game's sound effects into static fields and plays them at a volume scaled from
 * g.cfg.soundSetting, optionally attenuated and panned by position relative to g.player. Until
 * loadSounds runs, and for any file that failed to load, a field is null and every playSfx
 * overload returns without playing. SoundPropagation separately wakes waiting enemies that a sound
 * could reach through the navigation graph within a hearing distance.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Audio;

using TordeNo.Networking;
using Snippets;

namespace TordeNo
{
    static class Sound
    {
        public static SoundEffect openDoor1, switchOn, keyTap, zombieGrunt1, zombieRoar1, back, accept, pickItem, pickItem2, gunshot, weapon1b, escopeta, metralladora, llencamissils, emptyWeapon1, axe, fireball, fireballExplode, meleeDamage, barrelExplode, hearth, trooper0Grunt, trooper0Roar, trooper1Grunt, trooper1Roar, mummyRoar, playerGrunt, playerDead, cantOpen, purchaseItem;

        /// <summary>
        /// Any exception from the content loader is logged through NetSend.debugLog and becomes a
        /// null result, so a missing asset silences only that effect.
        /// </summary>
        static SoundEffect safeLoadSound(string fn)
        {
            try
            {
                SoundEffect a = g.Content.Load<SoundEffect>(fn);
                return a;
            }
            catch
            {
                NetSend.debugLog(-1, "Error loading sound file " + fn);
                return null;
            }
        }
        public static void loadSounds()
        {
            gunshot = safeLoadSound("sfx/weapon1");
            weapon1b = safeLoadSound("sfx/weapon1b");
            escopeta = safeLoadSound("sfx/escopeta");
            metralladora = safeLoadSound("sfx/metralleta");
            llencamissils = safeLoadSound("sfx/llencamissils");
            emptyWeapon1 = safeLoadSound("sfx/emptyWeapon");
            axe = safeLoadSound("sfx/axe");
            openDoor1 = safeLoadSound("sfx/openDoor1");
            switchOn = safeLoadSound("sfx/switchOn");
            keyTap = safeLoadSound("sfx/keyTap");
            zombieGrunt1 = safeLoadSound("sfx/zombieGrunt1");
            zombieRoar1 = safeLoadSound("sfx/zombieRoar1");
            trooper0Grunt = safeLoadSound("sfx/trooper0grunt");
            trooper0Roar = safeLoadSound("sfx/trooper0roar");
            trooper1Grunt = safeLoadSound("sfx/trooper1grunt");
            trooper1Roar = safeLoadSound("sfx/trooper1roar");
            mummyRoar = safeLoadSound("sfx/mummyRoar1");
            fireball = safeLoadSound("sfx/fireball");
            fireballExplode = safeLoadSound("sfx/fireballExplode");
            meleeDamage = safeLoadSound("sfx/meleeDamage");
            pickItem = safeLoadSound("sfx/pickItem");
            pickItem2 = safeLoadSound("sfx/pickItem2");
            barrelExplode = safeLoadSound("sfx/barrel");
            hearth = safeLoadSound("sfx/hearth");
            playerGrunt = safeLoadSound("sfx/recvHit");
            playerDead = safeLoadSound("sfx/dead");
            cantOpen = safeLoadSound("sfx/noOpen");
            purchaseItem = safeLoadSound("sfx/purchase");
            accept = safeLoadSound("sfx/menuAction");
            back = safeLoadSound("sfx/menuCancel");
        }
        public static void playSfx(SoundEffect effect)
        {
            // Exceptions raised while playing are swallowed, so a playback failure never reaches
            // the calling game code.
            try
            {
                if (effect == null)
                    return;
                // Setting scaled and clamped to 0..1: a setting of 2 gives 0.668, while 3 gives
                // 1.002 and is clamped to 1.
                float volume = Tools.clampF(g.cfg.soundSetting * 0.334f, 0f, 1f);
                effect.Play(volume, 0f, 0f);
            }
            catch
            {
            }
        }
        public static void playSfx(SoundEffect effect, float volumeModifier)
        {
            try
            {
                if (effect == null)
                    return;
                // The modifier applies before clamping, so a modifier of 2 with setting 1 gives
                // 0.668.
                float volume = Tools.clampF(g.cfg.soundSetting * 0.334f * volumeModifier, 0f, 1f);
                effect.Play(volume, 0f, 0f);
            }
            catch
            {
            }
        }
        public static void playSfx(SoundEffect effect, Vector2 soundPos)
        {
            float volume;
            float minDistance = 1f;
            float maxDistance = 8f;

            try
            {
                if (effect == null)
                    return;

                float baseVolume = Tools.clampF(g.cfg.soundSetting * 0.334f, 0f, 1f);

                Vector2 soundRelativeToPlayer;
                soundRelativeToPlayer = soundPos - g.player.position;
                float distance;
                distance = (float)soundRelativeToPlayer.Length();
                // Distance falloff gives full volume within 1 unit, a floor of 0.2 beyond 8, and a
                // linear ramp between; at distance 4.5 the ramp gives 1 - (3.5 / 7) * 0.8 = 0.6.
                if (distance < minDistance)
                    volume = 1f;
                else if (distance > maxDistance)
                    volume = 0.2f;
                else
                    volume = 1f - ((distance - minDistance) / (maxDistance - minDistance)) * 0.8f;

                soundRelativeToPlayer.Normalize();

                // Pan comes from the signed angle between the player's facing and the direction to
                // the sound, converted to degrees and divided by 90, so 45 degrees pans 0.5 and
                // anything past 90 degrees either side is clamped to full pan; the sign follows
                // GTools' convention.
                float dirAngle = GTools.getSignedAngleBetweenVector2AsRadians(g.player.direction, soundRelativeToPlayer);
                dirAngle= (float)(((dirAngle * 180.0) / System.Math.PI));
                dirAngle /= 90f;   //-1f, 1f
                dirAngle = Tools.clampF(dirAngle, -1f, 1f);

                float finalVolume = baseVolume;
                finalVolume *= volume;
                // A sound setting of 0 makes the final volume zero, so playback is skipped.
                if (finalVolume <= 0.0)
                    return;
                if (finalVolume > 1.0)
                    finalVolume = 1f;

                if (dirAngle < -360f || dirAngle > 360f)
                    return;

                effect.Play(finalVolume, 0f, dirAngle);
            }
            catch
            {
            }
        }
        public static void stopAllIngameSounds()
        {
        }
        public static void initSound()
        {
        }
        public static void updateAudio(TordeNoTime gt)
        {
        }
    }

    static class SoundPropagation
    {
        /// <summary>
        /// Wakes each enemy that is alive, not a hostage, not deaf and in Waiting status when a
        /// walkable route from the sound to it is shorter than maxDistanceHeard; woken enemies
        /// target g.player and start walking.
        /// </summary>
        public static void awakeWaitingEnemiesBySound(Vector2 position, float maxDistanceHeard)
        {
            // Online games whose enemies start inactive never wake them by sound.
            if (g.partida.onlineGame && g.game.onlineStartInactiveEnemies())
                return;

            // With no visible navigation node near the sound, no enemy can hear it.
            NavigationNode soundNavNode = Navigation.getNearestVisibleNode(position);
            if (soundNavNode == null)
                return;
            float distanceFromSoundToNode = (position - soundNavNode.getCenterPosition()).Length();

            for (int i = 0; i < g.level.enemyList.Length; i++)
            {
                GenericEnemy ene = g.level.enemyList[i];
                if (ene == null || ene.hp <= 0 || ene is HostageEnemy || ene.deaf || ene.getStatus() != EnemyStatus.Waiting)
                    continue;

                NavigationNode enemyNavNode = Navigation.getNearestVisibleNode(ene.position);
                if (enemyNavNode == null)
                    continue;
                // Quick reject on hammingDistance times 1.4 before the costlier breadth-first
                // search.
                if (Navigation.hammingDistance(soundNavNode,enemyNavNode) * 1.4f > maxDistanceHeard)
                    continue;

                int finalBfIndex;
                // The search budget is what remains after the leg from the sound to its node; a
                // finalBfIndex of 0 or less means no path fit.
                NavigationNode[] bfArray = NavigationSearchBreadthFirst.findPathBetweenNodesBF(soundNavNode, enemyNavNode, out finalBfIndex, maxDistanceHeard - distanceFromSoundToNode, false);
                if (finalBfIndex <= 0)
                    continue;

                float distanceFromEnemyToNode = (ene.position - enemyNavNode.getCenterPosition()).Length();
                // Route length is the sound-to-node leg plus the enemy-to-node leg plus the
                // distance stored on the last search node; 1 + 2 + 6 = 9 does not wake an enemy
                // when maxDistanceHeard is 9, since the test is >=.
                if (distanceFromSoundToNode + distanceFromEnemyToNode + bfArray[finalBfIndex-1].sInfo.distanceFromStart >= maxDistanceHeard)
                    continue;

                ene.setStatusTargetGameObject(g.player);
                ene.setAnimation(Anim.Walk);
            }
        }
    }
}
