/*
 * Runs one level of the game. loadLevel rebuilds the level and the player from g.partida and
 * g.progress, then update advances play each frame and draw renders it. Nearly all state lives in
 * the shared g object, plus a few fields and statics here, so loadLevel must run before update or
 * draw, and setupLoadLevelDebug, when used, before loadLevel. The update steps are skipped while
 * an in-game menu is open; once the exit fade ends, the level is scored, progress is saved and the
 * report menu opens. Drawing walks the sectors visible from the player's sector and culls cells by
 * a 2D view wedge and a fog distance. It draws opaque walls first, then models and particles, then
 * sorted transparent walls, and the GUI last.
 */
using Snippets;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TordeNo
{
    /// <summary>
    /// Keeps the per-level render state and the frame-by-frame game flow; gameplay values are read
    /// from and written to g.
    /// </summary>
    class GameClass
    {
        /// <summary>
        /// Built in initializeLevel with a vertex-colored BasicEffect and a capacity of 256.
        /// </summary>
        QuadBatch quadBatch;
        /// <summary>
        /// Both rasterizer states are created in initializeLevel; draw binds rsCullCCW at the start
        /// of each frame.
        /// </summary>
        RasterizerState rsCullNone;
        RasterizerState rsCullCCW;
        /// <summary>
        /// Created in initializeLevel, then bound and replaced by a fresh instance on every draw.
        /// </summary>
        SamplerState samplerState;

        static Matrix[] transforms = new Matrix[64];

        /// <summary>
        /// Holds the delegate for genericObjectEffectSetup_dontCallDirectly, assigned in the
        /// constructor, so every debugDrawModel call passes the same delegate.
        /// </summary>
        static DorrarenModel.ShaderSetupCallback goShaderSetupCallback;
        /// <summary>
        /// Staging values for the shader callback: debugDrawModel writes them just before
        /// rendering, and the callback reads whatever the most recent call wrote.
        /// </summary>
        static Color goDiffuse;
        static Vector3? goEmissive;

        int drawnCells;

        /// <summary>
        /// Fallback for draw when the player's position lies outside every sector; it is updated
        /// whenever a sector is found.
        /// </summary>
        Sector lastPlayerSector;

        /// <summary>
        /// Reused every frame: cleared and filled by renderWCF, then sorted and drawn by
        /// renderTransparentWCF.
        /// </summary>
        List<Cell> transparentCellList = new List<Cell>();

        static StringBuilder debugWorkSB = new StringBuilder(128);

        /// <summary>
        /// Squared distances in map cells. Below 8 (about 2.83 cells) the color is unfogged; beyond
        /// 168 (about 12.96 cells) cells are culled and colors turn black.
        /// </summary>
        const float nearFogSqr = 8;
        const float farFogSqr = 168;

        /// <summary>
        /// Mip-map level-of-detail bias copied into the sampler that draw rebuilds each frame.
        /// </summary>
        public float mipMapControl;

        public GameClass()
        {
            // The delegate is created once here and kept in a static, so every instance shares it.
            goShaderSetupCallback = genericObjectEffectSetup_dontCallDirectly;
        }

        public void setupLoadLevelDebug( int nCity, int nLevel )
        {
            // Only sets which city and level loadLevel will pick up; it loads nothing itself.
            g.partida.nCity = nCity;
            g.partida.nLevel = nLevel;
        }

        public void loadLevel()
        {
            // Gun is the weapon kept when no earlier player exists, and it is swapped for Axe
            // further down.
            WeaponType chosenWeapon = WeaponType.Gun;
            LightCompute.initialize();

            // Logs a flat level number, nCity * 6 + nLevel: city 2, level 3 gives 15, and the
            // tutorial (city -1, level 0) gives -6.
            g.playerLog.addToLog( "inLv", ((g.partida.nCity * 6) + g.partida.nLevel).ToString(), "no tombstone" );

            // The previous player's weapon is read here, before g.player is replaced, so the
            // choice carries into the new level.
            if( g.player != null )
            {
                chosenWeapon = g.player.currentWeapon;
            }


            // The tutorial always starts with Metralleta, whatever was carried over.
            if( g.partida.nCity == -1 )
            {
                chosenWeapon = WeaponType.Metralleta;
            }


            {
                // Fresh Level and Player objects replace the old ones; every step below writes
                // into these new objects.
                g.level = new Level();    // Level AKA mapa
                g.player = new Player();
                g.player.radii = 0.3f;
            }

            // Must follow the creation of the new Player, since it fills that object with the
            // saved progress for this difficulty and city.
            g.progress.loadInfoToPlayer( g.partida.dificultat, g.partida.nCity );

            g.player.currentWeapon = chosenWeapon;
            // A carried Gun becomes Axe, so a first load (default Gun) also starts with Axe.
            if( g.player.currentWeapon == WeaponType.Gun )
            {
                g.player.currentWeapon = WeaponType.Axe;
            }

            // Aqui carga la información del mapa (.zmp)

            string mapName;
            if ( g.partida.nCity == -1) // En caso de que sea el tutorial
            {
                mapName = string.Format("tutorial/0.zmp");
            }
            else
            {
                // "{0:000}" pads the city to three digits: city 2, level 4 gives "002/4.zmp",
                // which is loaded from "maps/002/4.zmp".
                mapName = string.Format("{0:000}/{1}.zmp", g.partida.nCity, g.partida.nLevel);
            }

            // A load failure is treated as fatal; every later step assumes g.level holds a loaded
            // map.
            if( g.level.loadMap( "maps/" + mapName ) == false )
            {
                Tools.fatalError( "Map " + mapName + " load error" );
            }

            // The start position comes from the map, so this has to follow loadMap.
            g.player.position = new Vector2( g.level.startPosition.X, g.level.startPosition.Y );

            // Up maps to -Y, so the map's Y axis grows downward. Any other startDirection value
            // leaves the direction at the Player default.
            switch( g.level.startDirection )
            {
                case Direction4Ways.Up:
                    g.player.direction = new Vector2( 0, -1 );
                    break;

                case Direction4Ways.Down:
                    g.player.direction = new Vector2( 0, 1 );
                    break;

                case Direction4Ways.Left:
                    g.player.direction = new Vector2( -1, 0 );
                    break;

                case Direction4Ways.Right:
                    g.player.direction = new Vector2( 1, 0 );
                    break;
            }

            VisibleBulletManager.initialize();

            // "Partida" es la información de la partida actual y el estado del juego. "Player" es el personaje del juego, con su posición e información
            g.partida.ingameMenu = IngameMenuType.None;
            // Touches already held during loading are ignored until every finger has lifted.
            Control.disableTouchUntilFingersOut();

            // Per-attempt counters and flags in g.partida are zeroed, because g.partida itself
            // survives between levels.
            g.partida.redScreenTint = 0;
            g.partida.finalStarScore = 0;
            g.partida.exitingLevel = false;
            g.partida.rescued = 0;
            g.partida.nKills = 0;
            g.partida.totalMilis = 0;
            g.partida.coins = 0;
            g.partida.nSecretsRevealed = 0;

            // Tests one bit of the saved level flags; renderWCF reads showSecrets to pulse the
            // secret walls.
            g.partida.showSecrets = ( g.progress.getLevelFlags( g.partida.dificultat, g.partida.nCity, g.partida.nLevel ) & (int)LevelFlags.ShowSecretsOnMap ) != 0;

            g.partida.visibilityData = new VisibleMapData();    // Estructura con las variables necesarias para calcular el area de visual del jugador

            g.gameCamera.height = 0.6f;
            g.gameCamera.forwardInclination = 0;
            g.lockHorizontalMovement = false;
            g.lockTurn = false;
            Control.railSpeed = 0;

            // Online state is reset only for online games, before the online helper is started.
            if( g.partida.onlineGame )
            {
                g.partida.onlineScore = 0;
                g.online.gameFinished = false;
                OnlineHelper.initGame();
                g.online.progressData.clear();
            }

            g.pickScreenTint = 0;

            g.lockActionButton = false;
            g.lockControls = false;

            // HP and armor are restored from progress for this difficulty and city.
            g.player.hp = g.progress.getHP( g.partida.dificultat, g.partida.nCity );
            g.player.armor = g.progress.getArmor( g.partida.dificultat, g.partida.nCity );

            // The tutorial (city -1) is not counted in either games-played stat.
            if( g.partida.nCity != -1 )
            {
                if( g.partida.onlineGame )
                {
                    g.stats.onlineGamesPlayed++;
                }
                else
                {
                    g.stats.offlineGamesPlayed++;
                }
            }

            // Light values are computed from the freshly loaded map; LightCompute.initialize at
            // the top of this method runs before it.
            LightCompute.computeLightning( g.level );

            GameConsole.clear();
            // Creates the render objects and states that draw relies on, so it must run before the
            // first draw.
            initializeLevel();

            TrackerManager.trackEvent( "level", string.Format( "level_{0}_{1}", g.partida.nCity, g.partida.nLevel ), "" );
            TrackerManager.trackEvent( "diff", string.Format( "diff_{0}", g.partida.dificultat ), "" );

            {
                Music.loadSong( -1 );
            }

            IngameMenu.initialize();

            if( pcfg.railModeVersion )
            {
                Control.initializeRailMode();
            }

            // Online games grant the three firearms and raise ammo to minimum amounts; each top-up
            // applies only when the held amount is under its threshold.
            if( g.partida.onlineGame )
            {
                if( g.player.hasWeapon[(int)WeaponType.Escopeta] == false )
                {
                    g.player.hasWeapon[(int)WeaponType.Escopeta] = true;
                }

                if( g.player.hasWeapon[(int)WeaponType.Metralleta] == false )
                {
                    g.player.hasWeapon[(int)WeaponType.Metralleta] = true;
                }

                if( g.player.hasWeapon[(int)WeaponType.Bazuka] == false )
                {
                    g.player.hasWeapon[(int)WeaponType.Bazuka] = true;
                }

                if( g.player.ammoInfo[0].amount < 15 )
                {
                    g.player.setAmmo( AmmoType.NormalBullet, 15 );
                }

                if( g.player.ammoInfo[1].amount < 10 )
                {
                    g.player.setAmmo( AmmoType.EscopetaBullet, 10 );
                }

                if( g.player.ammoInfo[2].amount < 5 )
                {
                    g.player.setAmmo( AmmoType.MissileBullet, 3 );
                }

                // Opens every switch and floor trigger of the loaded map for online play.
                unlockAllSwitches();
            }

            if( g.partida.onlineGame )
            {
                // Runs last in the setup, after the map, navigation and online state are ready,
                // because it may move the player.
                assignRandomLocation();
            }

            // Forces a full garbage collection after loading, then restarts the frame-rate
            // measurement.
            GC.Collect();
            g.framerateCalculator.reset();
        }

        /// <summary>
        /// Fires every floor trigger and switch in the level as if it had been used, passing null
        /// where an actor would go.
        /// </summary>
        private void unlockAllSwitches()
        {
            // Count() counts every slot, including empty ones; a null entry fails both type tests
            // and is skipped.
            for( int i = 0; i < g.level.objectList.Count(); i++ )
            {
                GameObject o = g.level.objectList[i];

                if( o is FloorTriggerObject )
                {
                    ( o as FloorTriggerObject ).pick( null );
                }

                if( o is SwitchObject )
                {
                    ( o as SwitchObject ).objectAction( null );
                }
            }
        }

        /// <summary>
        /// Moves the player to a random open cell that has a navigation path from the start. The
        /// target gets up to 100 attempts, each drawing up to 100 random cells. If every attempt
        /// fails, the player stays at the map start.
        /// </summary>
        private void assignRandomLocation()
        {
            int x;
            int y;
            int tries;
            int cellTries;
            int targetPathSize;

            Vector2 targetPosition = new Vector2();

            // With no navigation node near the start, no path can be checked, so the player keeps
            // the start position.
            NavigationNode startNode = Navigation.getNearestVisibleNode( g.player.position );
            if( startNode == null )
            {
                return;
            }

            for( tries = 0; tries < 100; tries++ )
            {
                // If none of the 100 draws hits an open cell, targetPosition keeps its previous
                // value, which is (0,0) on the first attempt.
                for( cellTries = 0; cellTries < 100; cellTries++ )
                {
                    x = cpp.randBetween( 1, 63 );
                    y = cpp.randBetween( 1, 63 );

                    Cell c = g.level.getCellAt( x, y );

                    if( c != null && !c.isWall )
                    {
                        // The cell center is used: cell (10,20) gives (10.5, 20.5).
                        targetPosition = new Vector2( x + 0.5f, y + 0.5f );
                        break;
                    }
                }

                NavigationNode targetNode = Navigation.getNearestVisibleNode( targetPosition );
                if( targetNode != null )
                {
                    // A breadth-first search between the two nodes; a path size of zero or less
                    // means the target is unreachable, and another attempt is made.
                    NavigationSearchBreadthFirst.findPathBetweenNodesBF( startNode, targetNode, out targetPathSize, -1, true );

                    if( targetPathSize > 0 )
                    {
                        g.player.position = targetPosition;
                        // 6000 ms of invulnerability, counted down per frame in checkMiscEvents.
                        g.partida.invulnerableTime = 6000;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Runs every frame, even with a menu open. When the level flag is set, or in online play,
        /// it hands the player keys 0, 1 and 2 again on each call.
        /// </summary>
        private void gameLogic()
        {
            if( (g.progress.getLevelFlags( g.partida.dificultat, g.partida.nCity, g.partida.nLevel ) & (int)LevelFlags.AutoUnlockSwitches) != 0
                || ( g.partida.onlineGame ) )
            {
                g.player.getKey( 0 );
                g.player.getKey( 1 );
                g.player.getKey( 2 );
            }
        }

        /// <summary>
        /// pcfg.railModeVersion selects the rail-shooter or the classic update; the two differ only
        /// in how collisions are handled.
        /// </summary>
        public void update( TordeNoTime kgt )
        {
            if( pcfg.railModeVersion )
            {
                updateRailShooter( kgt );
            }
            else
            {
                updateClassicGame( kgt );
            }
        }

        /// <summary>
        /// Menus, the ray thrower and gameLogic always run. Movement, collisions, enemies, objects,
        /// fading walls, weapons and the exit check run only while no in-game menu is open, so an
        /// open menu freezes play.
        /// </summary>
        void updateClassicGame( TordeNoTime kgt )
        {
            IngameMenu.updateMenus();

            GameMap.rayThrowerUpdate();
            gameLogic();

            if( g.partida.ingameMenu == IngameMenuType.None )
            {
                // Play time builds up only over unpaused frames. onlineStartInactiveEnemies and
                // the reported time read this total.
                g.partida.totalMilis += ( int )( g.tordeNoTime.secondsThisFrame * 1000 );

                // deltaPosition is the movement of the previous frame, measured before
                // playerControl moves the player again.
                g.player.deltaPosition = g.player.position - g.player.lastPosition;
                g.player.lastPosition = g.player.position;

                // Input moves the player first, and the collision checks below then correct that
                // new position.
                Control.playerControl();

                Collisions.checkEnemyCollisions( g.player );
                Collisions.checkObjectCollisions( g.player );
                Collisions.checkAndCorrectWallCollisions( g.player );    // Wall collisions HAS TO be the last collisions checked

                VisibleBulletManager.update( kgt );

                // Walks backward and clears the slot of any enemy whose alpha has reached zero, so
                // a faded-out enemy is no longer updated or drawn.
                for( int enemyIndex = g.level.enemyList.Count() - 1; enemyIndex >= 0; enemyIndex-- )
                {
                    if( g.level.enemyList[enemyIndex] != null )
                    {
                        g.level.enemyList[enemyIndex].update( kgt );

                        if( g.level.enemyList[enemyIndex].alpha <= 0 )
                        {
                            g.level.enemyList[enemyIndex] = null;
                        }
                    }
                }

                // Objects are expected to be packed at the front of the array; the first null slot
                // ends the loop.
                for( int i = 0; i < g.level.objectList.Length; i++ )
                {
                    if( g.level.objectList[i] == null )
                    {
                        break;
                    }

                    g.level.objectList[i].update( kgt );
                }

                processActiveCellList();

                WeaponManager.update();
                checkMiscEvents();
            }

            // The online update runs even while a menu is open, so network state keeps advancing
            // during a pause.
            if( g.partida.onlineGame )
            {
                if( g.multiplayer != null )
                {
                    g.multiplayer.ingameUpdate();
                }
                else
                {
                    OnlineHelper.ingameUpdate();
                }
            }
        }

        /// <summary>
        /// Fills finalStarScore, a value from 0.001 to 5, and the cash bonus for the level that
        /// just ended. It also raises rescued through checkHostagesEnd, so it must run only once
        /// per exit.
        /// </summary>
        void calculateEndOfGameScore()
        {
            checkHostagesEnd();

            // Enemies spawned during play count toward the kill total, and kills are clamped to
            // that total.
            int totalEnemies = g.level.nEnemies + g.partida.nEnemiesGenerated;
            
            if( g.partida.nKills > totalEnemies )
            {
                g.partida.nKills = totalEnemies;
            }

            if( g.partida.nSecretsRevealed > g.level.nSecrets )
            {
                g.partida.nSecretsRevealed = g.level.nSecrets;
            }

            g.partida.finalStarScore = 0;

            // In rail mode, 1 star is given for finishing and up to 4 for hostages: 3 of 4 rescued
            // gives 1 + 4 * 0.75 = 4. A level with no hostages gives 5.
            if( pcfg.railModeVersion )
            {
                if( g.partida.nCity == 1 )
                {
                    if( g.partida.nLevel == 3 )
                    {
                        // In rail mode, city 1, level 3 is scored as if it had no hostages, so it
                        // always gets 5.
                        g.level.nHostages = 0;  // patch para que el puntaje en este nivel no se vea bajo
                    }
                }

                if( g.level.nHostages <= 0 )        // hostages
                {
                    g.partida.finalStarScore = 5;   // 1+4
                }
                else
                {
                    g.partida.finalStarScore = 1f + (4 * ( float )g.partida.rescued / ( float )g.level.nHostages );
                }
            }
            else
            {
                // In classic mode, hostages give up to 3 stars, kills up to 1 and secrets up to 1.
                // For example, 2 of 4 hostages, 10 of 20 kills and 1 of 2 secrets give 1.5 + 0.5 +
                // 0.5 = 2.5. A missing category counts as full.
                if( g.level.nHostages <= 0 )        // hostages
                {
                    g.partida.finalStarScore += 3;
                }
                else
                {
                    g.partida.finalStarScore += ( 3 * ( float )g.partida.rescued / ( float )g.level.nHostages );
                }

                if( totalEnemies > 0 )              // kills
                {
                    g.partida.finalStarScore += ( float )g.partida.nKills / ( float )totalEnemies;
                }
                else
                {
                    g.partida.finalStarScore += 1;
                }

                if( g.level.nSecrets > 0 )          // secrets
                {
                    g.partida.finalStarScore += ( float )g.partida.nSecretsRevealed / ( float )g.level.nSecrets;
                }
                else
                {
                    g.partida.finalStarScore += 1;
                }
            }

            // Keeps the score strictly above zero and at most 5.
            if( g.partida.finalStarScore <= 0 )             // minimum
            {
                g.partida.finalStarScore = 0.001f;
            }

            if( g.partida.finalStarScore > 5f )  // maximum
            {
                g.partida.finalStarScore = 5;
            }

            g.partida.cashBonus = 0;
            // The kills of this level count down the shared counter. When it reaches zero, one
            // bonus is awarded and the counter is reset to a new threshold; any surplus kills are
            // not carried over.
            g.stats.killsToNextBonus -= g.partida.nKills;

            if( g.stats.killsToNextBonus <= 0 )
            {
                g.partida.cashBonus = 1;
                g.cfg.cashBonus++;

                calculateNextCashBonus();
            }
        }

        void calculateNextCashBonus()
        {
            // The threshold grows by 10 * cashBonusDivider per bonus already earned and is capped
            // at cashBonusCap. For example, 2 earned bonuses with a divider of 1 give 70 + 20 = 90
            // kills.
            int kills = (int)(70 + ( g.cfg.cashBonus * 10 * g.cashBonusDivider ) );

            if( kills > g.cashBonusCap )
            {
                kills = (int)g.cashBonusCap;
            }

            g.stats.killsToNextBonus = kills;
        }

        /// <summary>
        /// True during the first 5000 ms of unpaused play time of the current level.
        /// </summary>
        public bool onlineStartInactiveEnemies()
        {
            if( g.partida.totalMilis < 5000 )
            {
                return true;
            }

            return false;
        }

        private void checkMiscEvents()
        {
            // Counts the invulnerability down by the frame time in ms and clamps it at zero.
            if( g.partida.invulnerableTime > 0 )
            {
                g.partida.invulnerableTime -= ( int )( g.tordeNoTime.secondsThisFrame * 1000 );

                if( g.partida.invulnerableTime < 0 )
                {
                    g.partida.invulnerableTime = 0;
                }
            }

            // Waits until the fade started by enterExitMode reaches zero. Setting ReportMode stops
            // the update body, which is the only caller, so this block runs once per exit.
            if (g.partida.exitingLevel && g.fadeoutValue <= 0)
            {
                calculateEndOfGameScore();
                // The save must follow the score calculation, because it stores finalStarScore
                // into the level stars.
                saveProgressStatus();

                g.partida.ingameMenu = IngameMenuType.ReportMode;
                g.reportModeStart = g.tordeNoTime.totalMilis;

                GameStorage.eraseTombstone();
                // Runs after saveProgressStatus, so g.progress already holds this level's stars
                // when the scores are computed.
                updatePlayServices();
            }
        }

        private void updatePlayServices()
        {
            float gameScore;
            float totalScore;

            g.progress.computeGameScore( out gameScore, out totalScore );

            // The float score is truncated to a whole number for the leaderboard.
            LeaderboardManager.submitScore((int)LeaderboardType.GlobalScore, (long)gameScore);

            if( g.partida.nCity == -1 )
            {
                TrophyManager.setProgress( TrophyType.BeatTutorial, 1 );
            }
            else if( g.partida.nLevel == 5 )
            {
                // Finishing level 5 of a city completes that episode; city 0 also grants the
                // tutorial trophy.
                if( g.partida.nCity == 0 )
                {
                    TrophyManager.setProgress( TrophyType.BeatTutorial, 1 );
                    TrophyManager.setProgress( TrophyType.BeatEpisode1, 1 );
                }

                if( g.partida.nCity == 1 )
                {
                    TrophyManager.setProgress( TrophyType.BeatEpisode2, 1 );
                }

                if( g.partida.nCity == 2 )
                {
                    TrophyManager.setProgress( TrophyType.BeatEpisode3, 1 );
                }

                if( g.partida.nCity == 3 )
                {
                    TrophyManager.setProgress( TrophyType.BeatEpisode4, 1 );
                }

                if( g.partida.nCity == 4 )
                {
                    TrophyManager.setProgress( TrophyType.BeatEpisode5, 1 );
                }

                if (g.partida.nCity == 5)
                {
                    TrophyManager.setProgress(TrophyType.BeatEpisode6, 1);
                }
            }

            // Progress toward the 128-star trophy is the overall score divided by 128, so a score
            // of 64 reports 0.5.
            TrophyManager.setProgress(TrophyType.Get128Stars, gameScore / 128);
            TrophyManager.flushTrophies();
        }

        /// <summary>
        /// Writes the result of the level into g.progress for this difficulty and city. It skips
        /// everything when g.dontUpdateProgress is set, and for the tutorial it only marks the
        /// tutorial as passed.
        /// </summary>
        private void saveProgressStatus()
        {
            if (g.dontUpdateProgress)
            {
                return;
            }

            if( g.partida.nCity == -1 )
            {
                g.cfg.tutorialPassed = true;
                return;
            }

            CityProgress cityProgress;

            cityProgress = g.progress.getCityProgress( g.partida.dificultat, g.partida.nCity );

            if( cityProgress == null )
            {
                cityProgress = new CityProgress();
            }

            // Every level up to the current one is raised to at least this score: finishing level
            // 3 with 4 stars lifts levels 0 to 3 to at least 4 and never lowers any of them.
            for( int i = 0; i <= g.partida.nLevel; i++ )
            {
                cityProgress.stars[i] = Math.Max( cityProgress.stars[i], g.partida.finalStarScore );
            }

            // New arrays are built for the weapons and ammo, so the saved progress holds its own
            // copies of the player's values.
            cityProgress.hasWeapon = new bool[g.player.hasWeapon.Length];

            for( int i = 0; i < g.player.hasWeapon.Length; i++ )
            {
                cityProgress.hasWeapon[i] = g.player.hasWeapon[i];
            }

            cityProgress.ammoAmmount = new int[g.player.ammoInfo.Length];

            for( int i = 0; i < cityProgress.ammoAmmount.Length; i++ )
            {
                // Null ammo slots leave 0 in the saved array.
                if( g.player.ammoInfo[i] != null )
                {
                    cityProgress.ammoAmmount[i] = g.player.ammoInfo[i].amount;
                }
            }

            g.progress.setCityProgress( g.partida.dificultat, g.partida.nCity, cityProgress );

            int coins;

            coins = g.progress.getCoins( g.partida.dificultat, g.partida.nCity );
            coins += g.partida.coins;
            // Coins picked up in this level are added to the saved total, and g.partida.coins is
            // zeroed below so they cannot be added a second time.
            g.progress.setCoins( g.partida.dificultat, g.partida.nCity, coins );

            g.progress.setHpArmor( g.partida.dificultat, g.partida.nCity, g.player.hp, g.player.armor );
            g.partida.coins = 0;
        }

        /// <summary>
        /// Fades out the walls in the active list. A cell starts fading only once its wallAlpha
        /// drops below 255; cells still at 255 stay in the list untouched.
        /// </summary>
        private void processActiveCellList()
        {
            // Walks backward because fully faded cells are removed from the list during the loop.
            for( int i = g.level.activeCellList.Count() - 1; i >= 0; i-- )
            {
                Cell c = g.level.activeCellList[i];

                if( c.wallAlpha < 255 )
                {
                    // Loses half the frame time in ms: a 16 ms frame takes 8 off, so a wall
                    // starting at 254 fades out in about 32 frames.
                    c.wallAlpha -= ( ( int )( g.tordeNoTime.secondsThisFrame * 1000 ) / 2 );

                    if( c.wallAlpha <= 0 )
                    {
                        // Setting wallIndex to -1 removes the wall graphic, and the cell then
                        // leaves the active list.
                        c.wallIndex = -1;
                        g.level.activeCellList.Remove( c );
                    }
                }
            }
        }

        /// <summary>
        /// Starts the exit fade only once, and never in online games. It locks the controls and
        /// sets fadeoutValue to 255; checkMiscEvents finishes the exit when the fade reaches zero.
        /// </summary>
        public void enterExitMode( StairsObject exit )
        {
            if( g.partida.exitingLevel )
            {
                return;
            }

            if( g.partida.onlineGame )
            {
                return;
            }

            g.partida.exitObject = exit;
            g.partida.exitingLevel = true;

            g.fadeoutValue = 255;

            g.lockControls = true;
        }

        /// <summary>
        /// Counts each hostage that is neither Invalid nor Dead as rescued when the level ends,
        /// advancing the hostage trophy for each one, then clamps the count to nHostages. Null
        /// enemy slots fail the type test.
        /// </summary>
        void checkHostagesEnd()
        {
            foreach( GenericEnemy enemy in g.level.enemyList )
            {
                if( enemy is HostageEnemy )
                {
                    if( enemy.getStatus() != EnemyStatus.Invalid && enemy.getStatus() != EnemyStatus.Dead )
                    {
                        g.partida.rescued++;

                        TrophyManager.updateKills( TrophyType.Rescue100Hostages, 1 );
                    }
                }
            }

            if( g.partida.rescued > g.level.nHostages )
            {
                g.partida.rescued = g.level.nHostages;
            }
        }

        /// <summary>
        /// Shader callback for debugDrawModel; it reads the goDiffuse and goEmissive statics set
        /// just before the render. The three directional lights are switched off, so the ambient
        /// light, set to the diffuse color, plus the emissive light give the whole shading. Effects
        /// that are not BasicEffect are left unchanged.
        /// </summary>
        static void genericObjectEffectSetup_dontCallDirectly( Effect eff, DorrarenModel model, string meshName, ref Matrix world )
        {
            BasicEffect be = eff as BasicEffect;

            if( be == null )
            {
                return;
            }

            be.EnableDefaultLighting();

            be.AmbientLightColor = goDiffuse.ToVector3();

            be.DirectionalLight0.Enabled = false;
            be.DirectionalLight1.Enabled = false;
            be.DirectionalLight2.Enabled = false;

            be.Alpha = 1f;
            be.DiffuseColor = new Vector3( 1f, 1f, 1f );

            // With no emissive value, emissive is black, so only the ambient color lights the
            // model.
            if (goEmissive != null)
            {
                be.EmissiveColor = (Vector3)goEmissive;
            }
            else
            {
                be.EmissiveColor = new Vector3(0f, 0f, 0f);
            }
        }

        /// <summary>
        /// Draws a model with the shared BasicEffect setup; a null model draws nothing. The statics
        /// are written first because the callback reads them during render.
        /// </summary>
        public static void debugDrawModel( DorrarenModel model, Vector3 pos, Matrix rotationMatrix, Color diffuseColor, Vector3? emissive = null )
        {
            if( model == null )
            {
                return;
            }

            // XNA multiplies matrices left to right, so the model is rotated first and then moved
            // to pos.
            Matrix translateMatrix = Matrix.Identity * rotationMatrix * Matrix.CreateTranslation( pos );

            goEmissive = emissive;
            goDiffuse = diffuseColor;
            model.render( g.GraphicsDevice, ref g.cameraProjectionMatrix, ref g.cameraViewMatrix, translateMatrix, goShaderSetupCallback );
        }

        /// <summary>
        /// True when the squared distance to the player is over 168, about 12.96 cells; renderWCF
        /// skips such cells.
        /// </summary>
        public static bool isBeyondFog( Vector2 pos )
        {
            if( ( ( g.player.position.X - pos.X ) * ( g.player.position.X - pos.X ) )
                + ( ( g.player.position.Y - pos.Y ) * ( g.player.position.Y - pos.Y ) ) > farFogSqr )
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the light color at a map position, darkened with distance. Fog runs on a 0 to
        /// 128 scale: 128 keeps the full color up to a squared distance of 8, it falls linearly to
        /// 0 at 168, and beyond 168 the result is black.
        /// </summary>
        public static Color getEnvironmentColorAt( float x, float y, bool floorCeil = false )
        {
            Color color;

            float distanceSqr = ( ( g.player.position.X - x ) * ( g.player.position.X - x ) )
                                + ( ( g.player.position.Y - y ) * ( g.player.position.Y - y ) );

            int fog = 128;

            if( distanceSqr < nearFogSqr )
            {
                fog = 128;
            }
            else
            {
                if( distanceSqr > farFogSqr )
                {
                    fog = 0;
                    return Color.Black;
                }

                float inverseFogPercentage;

                // The fraction covered between the two limits: a squared distance of 88 gives (88
                // - 8) / 160 = 0.5, so fog = 64.
                inverseFogPercentage = ( distanceSqr - nearFogSqr ) / ( farFogSqr - nearFogSqr );

                fog = ( int )( ( 1 - inverseFogPercentage ) * 128 );
            }

            if( floorCeil )
            {
                // The color is read at the integer cell, so every point inside one cell gets the
                // same light before fog.
                color = LightCompute.getFloorCeilColorAtIntegerPosition( (int)x, (int)y );
            }
            else
            {
                color = LightCompute.getColorAtIntegerPosition( (int)x, (int)y );
            }

            int r;
            int gz;
            int b;

            // Scales each channel by fog / 128: with fog 64, a red of 200 becomes 100.
            r = ( int )( ( color.R * fog ) / 128 );
            gz = ( int )( ( color.G * fog ) / 128 );
            b = ( int )( ( color.B * fog ) / 128 );

            return new Color( r, gz, b );
        }

        /// <summary>
        /// Builds the per-level render objects and states; loadLevel calls it after lighting is
        /// computed.
        /// </summary>
        void initializeLevel()
        {
            BasicEffect quadEffect;

            quadEffect = new BasicEffect( g.GraphicsDevice );
            quadEffect.VertexColorEnabled = true;

            quadBatch = new QuadBatch( quadEffect, 256, null );

            GameObjectRender.initialize();
            EnemyRender.initialize();
            ShadowRender.initialize();

            ParticleManager.initialize();

            rsCullNone = new RasterizerState();
            rsCullNone.CullMode = CullMode.None;

            rsCullCCW = new RasterizerState();
            rsCullCCW.CullMode = CullMode.CullCounterClockwiseFace;

            samplerState = new SamplerState();
            samplerState.Filter = TextureFilter.Anisotropic;
            samplerState.AddressU = TextureAddressMode.Wrap;
            samplerState.AddressV = TextureAddressMode.Wrap;
            samplerState.AddressW = TextureAddressMode.Wrap;
            samplerState.MipMapLevelOfDetailBias = 0;
            samplerState.MaxAnisotropy = 4;
        }

        /// <summary>
        /// Opens the batch of every floor and ceiling texture, and of every existing wall texture,
        /// with the current camera. It must be paired with endWCFBatches around the wall, floor and
        /// ceiling drawing.
        /// </summary>
        void initWCFBatches()
        {
            // Floor and ceiling textures are used without a null check, unlike wall textures.
            for( int i = 0; i < g.tex.floorCeilTexture.Length; i++ )
            {
                g.tex.floorCeilTexture[i].batch.begin( g.GraphicsDevice, ref g.cameraProjectionMatrix, ref g.cameraViewMatrix, Matrix.Identity );
            }

            for( int i = 0; i < g.tex.wallTexture.Length; i++ )
            {
                if( g.tex.wallTexture[i] != null )
                {
                    g.tex.wallTexture[i].batch.begin( g.GraphicsDevice, ref g.cameraProjectionMatrix, ref g.cameraViewMatrix, Matrix.Identity );
                }
            }
        }

        /// <summary>
        /// Closes the same batches that initWCFBatches opened, in the same order.
        /// </summary>
        void endWCFBatches()
        {
            for( int i = 0; i < g.tex.floorCeilTexture.Length; i++ )
            {
                g.tex.floorCeilTexture[i].batch.end( g.GraphicsDevice );
            }

            for( int i = 0; i < g.tex.wallTexture.Length; i++ )
            {
                if( g.tex.wallTexture[i] != null )
                {
                    g.tex.wallTexture[i].batch.end( g.GraphicsDevice );
                }
            }
        }

        /// <summary>
        /// Draws the walls, floors and ceilings of the cells in the sectors visible from the
        /// current sector. Transparent walls that are partly faded go to transparentCellList for a
        /// later pass; other walls are drawn at once. drawnCells counts only the non-wall cells
        /// drawn.
        /// </summary>
        private void renderWCF(Sector currentSector)
        {
            transparentCellList.Clear();

            drawnCells = 0;

            int x, y;

            foreach (Sector s in currentSector.visibleArray)    // Recorre todos los sectores llamados sector visible. 
            {
                // The scan reaches one cell beyond each sector's bounds, so neighboring sectors
                // overlap; the per-cell tick stamp below keeps shared cells from being drawn
                // twice.
                for (y = s.y1 - 1; y < s.y2 + 1; y++)
                {
                    for (x = s.x1 - 1; x < s.x2 + 1; x++)
                    {
                        if (g.remoteConsole.disableFrustumCheckWCF || isInsideFrustum2D(new Vector2(x + 0.5f, y + 0.5f))) // Como tiene una forma cuadrangular, es un área de visibilidad
                        {
                            if (!isBeyondFog(new Vector2(x + 0.5f, y + 0.5f)))
                            {
                                Cell c;

                                c = g.level.getCellAt(x, y);

                                // Null cells are skipped, and so are cells already stamped with
                                // this frame's tick.
                                if (c == null || c.lastTickRendered == g.tordeNoTime.totalMilis)
                                {
                                    continue;
                                }

                                c.lastTickRendered = g.tordeNoTime.totalMilis;  // Cada vez que la entes, actualizi el ultimo tick en el que se renderizo. Se usa en el 
                                                               // pickerray, para optimizar y no volver a comprobar esto

                                if (c.isWall)
                                {
                                    // A transparent wall with alpha below 255 is held back, so it
                                    // can be drawn after the opaque geometry.
                                    if (c.transparentCell && c.wallAlpha != 255)
                                    {
                                        transparentCellList.Add(c);
                                    }
                                    else
                                    {
                                        if (g.partida.showSecrets && c.secretCell)  
                                        {
                                            int q;
                                            // Gives a triangle wave with a period of 2044 ms: q
                                            // climbs from 0 to 255 and back down (q = 300 becomes
                                            // 211). The wall is drawn with 1024 + q in place of
                                            // the byte alpha.
                                            q = ((g.tordeNoTime.totalMilis / 4) % 511);

                                            if (q > 255)
                                            {
                                                q = 511 - q;
                                            }

                                            WallRender.drawCube(x, y, c.wallIndex, 1024 + q, c.sticker);
                                            if (c.ceilIndex != -1)
                                            {
                                                WallRender.drawCeiling(x, y, c.ceilIndex);
                                            }
                                            if (c.floorIndex != -1)
                                            {
                                                WallRender.drawFloor(x, y, c.floorIndex);
                                            }

                                            continue;
                                        }

                                        // A plain wall draws only its cube, and continue skips the
                                        // floor, ceiling and drawnCells.
                                        WallRender.drawCube(x, y, c.wallIndex, (byte)c.wallAlpha, c.sticker);
                                        continue;
                                    }
                                }

                                // Non-wall cells draw a ceiling and a floor when their index is
                                // not -1.
                                if (c.ceilIndex != -1)
                                {
                                    WallRender.drawCeiling(x, y, c.ceilIndex);
                                }

                                if (c.floorIndex != -1)
                                {
                                    WallRender.drawFloor(x, y, c.floorIndex);
                                }

                                drawnCells++;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Squared distance from the player to the center of the cell, so cell (3,4) is measured
        /// from (3.5, 4.5).
        /// </summary>
        public static float distanceSquareToPlayer( Cell cell )
        {
            Vector2 cellpos = new Vector2( cell.x + 0.5f, cell.y + 0.5f );
            Vector2 playerpos = g.player.position;

            playerpos -= cellpos;

            return playerpos.LengthSquared();
        }

        /// <summary>
        /// Sorts cells by distance from the player, farthest first.
        /// </summary>
        class CellComparer_SortByDistanceToPlayer : IComparer<Cell>
        {
            public int Compare( Cell c1, Cell c2 )
            {
                // c2 is compared to c1, reversing the order, so farther cells come first and are
                // drawn back to front for blending.
                return distanceSquareToPlayer( c2 ).CompareTo( distanceSquareToPlayer( c1 ) );
            }
            
            public static CellComparer_SortByDistanceToPlayer sortFunc = new CellComparer_SortByDistanceToPlayer();
        }

        void sortTransparentList()
        {
            transparentCellList.Sort( CellComparer_SortByDistanceToPlayer.sortFunc );
        }

        /// <summary>
        /// Runs after models and particles, inside its own batch pass, and draws the cells
        /// collected by renderWCF.
        /// </summary>
        void renderTransparentWCF()
        {
            sortTransparentList();

            foreach( Cell c in transparentCellList )
            {
                WallRender.drawCube( c.x, c.y, c.wallIndex, (byte)c.wallAlpha, c.sticker );
            }
        }

        /// <summary>
        /// The wedge lines computed by computeFrustum2DParameters, each stored as two points;
        /// isInsideFrustum2D reads the f2 and f3 lines.
        /// </summary>
        class FrustumData
        {
            public static Vector2 f1p1;
            public static Vector2 f1p2;
            public static Vector2 f2p1;
            public static Vector2 f2p2;
            public static Vector2 f3p1;
            public static Vector2 f3p2;
        }

        /// <summary>
        /// Builds the 2D view lines from the player's position and direction. aux is the direction
        /// turned 90 degrees, and the two side lines begin one unit behind the player, offset by
        /// +aux and -aux. Their directions are the view direction turned by plus and minus 0.7
        /// times viewAngle.
        /// </summary>
        void computeFrustum2DParameters( float viewAngle )
        {
            Vector2 lA;
            Vector2 aux;

            lA = g.player.direction;
            aux = new Vector2( lA.Y, -lA.X );

            FrustumData.f1p1 = g.player.position - lA;
            FrustumData.f1p2 = FrustumData.f1p1 + aux;

            double angle;

            // With the 55 degree field of view used by draw, each side turns by 38.5 degrees.
            angle = MathHelper.ToRadians( viewAngle ) * 0.7f;

            double x;
            double y;

            // Rotates lA by the angle; for direction (1,0) and 90 degrees this gives (0,-1).
            x = lA.X * Math.Cos( angle ) + lA.Y * Math.Sin( angle );
            y = -lA.X * Math.Sin( angle ) + lA.Y * Math.Cos( angle );

            Vector2 lB;
            lB = new Vector2( ( float )x, ( float )y );

            FrustumData.f2p1 = g.player.position - g.player.direction + aux;
            FrustumData.f2p2 = FrustumData.f2p1 + lB;

            angle = MathHelper.ToRadians( -viewAngle ) * 0.7f;

            x = lA.X * Math.Cos( angle ) + lA.Y * Math.Sin( angle );
            y = -lA.X * Math.Sin( angle ) + lA.Y * Math.Cos( angle );

            Vector2 lC;
            lC = new Vector2( ( float )x, ( float )y );

            FrustumData.f3p1 = g.player.position - g.player.direction - aux;
            FrustumData.f3p2 = FrustumData.f3p1 + lC;
        }

        /// <summary>
        /// A point is inside when it lies on the non-positive side of the f2 line and on the
        /// non-negative side of the f3 line, which is the wedge between the two side lines.
        /// </summary>
        public static bool isInsideFrustum2D( Vector2 pos )
        {
            if( GTools.sideOfALine( FrustumData.f2p1, FrustumData.f2p2, pos ) > 0 )
            {
                return false;
            }

            if( GTools.sideOfALine( FrustumData.f3p1, FrustumData.f3p2, pos ) < 0 )
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Renders one frame: device states, camera, 2D frustum and current sector first, then
        /// opaque walls, shadows, enemies, objects, bullets, multiplayer players, particles,
        /// transparent walls and two GUI sprite batches. With no current or earlier sector, the
        /// frame stops after the clear.
        /// </summary>
        public void draw( TordeNoTime kgt )
        {
            Profiler.startStopwatch( 0 );
            Profiler.startStopwatch( 2 );

            g.framerateCalculator.newFrame();

            g.GraphicsDevice.Clear( Color.Black );

            g.GraphicsDevice.DepthStencilState = DepthStencilState.Default;
            g.GraphicsDevice.BlendState = BlendState.NonPremultiplied;

            g.GraphicsDevice.RasterizerState = rsCullCCW;

            g.GraphicsDevice.SamplerStates[0] = samplerState;   // Es muy importante!

            // HACK to keep the sampling effect from changing due to invalid references after LoadContent is called
             samplerState = new SamplerState();
            samplerState.Filter = TextureFilter.Anisotropic;
            samplerState.AddressU = TextureAddressMode.Wrap;
            samplerState.AddressV = TextureAddressMode.Wrap;
            samplerState.AddressW = TextureAddressMode.Wrap;
            // mipMapControl is read only here, so a change reaches SamplerStates[0] on the next
            // draw.
            samplerState.MipMapLevelOfDetailBias = mipMapControl;
            samplerState.MaxAnisotropy = 4;

            float angle = 55;

            // A 55 degree field of view with near plane 0.1 and far plane 1300; the same 55
            // degrees feeds the 2D frustum below.
            g.cameraProjectionMatrix = Matrix.CreatePerspectiveFieldOfView( MathHelper.ToRadians(angle), g.GraphicsDevice.Viewport.AspectRatio, 0.1f, 1300f );

            // cameraMode 0 uses the game camera; any other value uses the debug camera.
            if( g.cameraMode == 0 )
            {
                g.gameCamera.update();
                g.cameraViewMatrix = g.gameCamera.getMatrix();
            }
            else
            {
                g.debugCamera.update();
                g.cameraViewMatrix = g.debugCamera.getMatrix();
            }

            // The inverted view matrix is kept in g for code that needs it later in this frame.
            g.invertedCameraMatrix = Matrix.Invert( g.cameraViewMatrix );

            // FRUSTUM 2D
            computeFrustum2DParameters( angle );

            Sector currentSector;

            currentSector = g.level.getSectorAt( g.player.position.X, g.player.position.Y );

            // When the player stands outside every sector, the sector of the last frame is used.
            if( currentSector == null )
            {
                currentSector = lastPlayerSector;
            }

            if( currentSector == null )
            {
                return;
            }

            lastPlayerSector = currentSector;

            Profiler.stopStopwatch( 2 );

            Profiler.startStopwatch( 3 );

            // Opaque walls are drawn inside the sticker batch and the texture batches, all opened
            // with this frame's camera matrices.
            StickerManager.batch.begin( g.GraphicsDevice, ref g.cameraProjectionMatrix, ref g.cameraViewMatrix, Matrix.Identity );
            initWCFBatches();

            renderWCF( currentSector );

            endWCFBatches();
            StickerManager.batch.end( g.GraphicsDevice );

            Profiler.stopStopwatch( 3 );
            Profiler.startStopwatch( 4 );

            // Shadows, enemies and objects are drawn for the same current sector used for the
            // walls.
            ShadowRender.renderShadows( currentSector );
            EnemyRender.renderEnemies( currentSector );
            GameObjectRender.renderObjects( currentSector );

            VisibleBulletManager.draw( kgt );

            Profiler.stopStopwatch( 4 );

            if( g.multiplayer != null )
            {
                MultiplayerRender.render( currentSector );
            }

            Profiler.startStopwatch( 5 );

            ParticleManager.draw( kgt );

            // The batches are opened a second time, so the transparent walls are drawn over what
            // is already on screen.
            StickerManager.batch.begin( g.GraphicsDevice, ref g.cameraProjectionMatrix, ref g.cameraViewMatrix, Matrix.Identity );
            initWCFBatches();

            renderTransparentWCF();

            endWCFBatches();
            StickerManager.batch.end( g.GraphicsDevice );

            // The first GUI batch holds the weapon, console, tutorial and screen tint; the second
            // holds the status bar, HUD, menus and online data.
            GTools.beginGuiSpriteBatch();
            WeaponManager.draw();
            GameConsole.draw( kgt );

            if( Tutorial.levelRequiresTutorial() )
            {
                Tutorial.draw( kgt );
            }

            ScreenTint.processScreenTint( kgt );

            g.spriteBatch.End();

            GTools.beginGuiSpriteBatch();

            IngameMenu.showStatusBar();
            HUDRender.draw();

            Profiler.stopStopwatch( 5 );

            IngameMenu.showMenus();

            if( Tutorial.levelRequiresTutorial() )
            {
                Tutorial.inmenuDraw();
            }

            if( g.partida.onlineGame )
            {
                OnlineRender.drawExtraOnlineData();
            }

            g.spriteBatch.End();

            Profiler.stopStopwatch( 0 );
        }

        /// <summary>
        /// Same per-frame flow as updateClassicGame, except that an enemy or wall collision sends
        /// the player back to the previous rail position.
        /// </summary>
        private void updateRailShooter( TordeNoTime kgt )
        {
            bool checkChoques = false;
            IngameMenu.updateMenus();

            GameMap.rayThrowerUpdate();
            gameLogic();

            if( g.partida.ingameMenu == IngameMenuType.None )
            {
                g.partida.totalMilis += ( int )( g.tordeNoTime.secondsThisFrame * 1000 );

                g.player.deltaPosition = g.player.position - g.player.lastPosition;
                g.player.lastPosition = g.player.position;

                Control.playerControl();

                // The results are combined with |= so that every check still runs; the object
                // check does not affect the restore.
                checkChoques |= Collisions.checkEnemyCollisions( g.player );
                Collisions.checkObjectCollisions( g.player );
                checkChoques |= Collisions.checkAndCorrectWallCollisions( g.player );    // Wall collisions HAS TO be the last collisions checked

                if( checkChoques )
                {
                    // Undoes the movement of this frame whenever an enemy or wall collision was
                    // reported.
                    Control.restorePreviousRailShooterPosition();
                }
                

                VisibleBulletManager.update( kgt );

                for( int enemyIndex = g.level.enemyList.Count() - 1; enemyIndex >= 0; enemyIndex-- )
                {
                    if( g.level.enemyList[enemyIndex] != null )
                    {
                        g.level.enemyList[enemyIndex].update( kgt );

                        if( g.level.enemyList[enemyIndex].alpha <= 0 )
                        {
                            g.level.enemyList[enemyIndex] = null;
                        }
                    }
                }

                for( int i = 0; i < g.level.objectList.Length; i++ )
                {
                    if( g.level.objectList[i] == null )
                    {
                        break;
                    }

                    g.level.objectList[i].update( kgt );
                }

                processActiveCellList();

                WeaponManager.update();
                checkMiscEvents();
            }

            if( g.partida.onlineGame )
            {
                if( g.multiplayer != null )
                {
                    g.multiplayer.ingameUpdate();
                }
                else
                {
                    OnlineHelper.ingameUpdate();
                }
            }
        }

        /// <summary>
        /// True when a living non-hostage enemy, or a visible enemy generator, passes
        /// checkPlayerToPositionVisibility with 12; the first match returns at once.
        /// </summary>
        public bool thereAreEnemiesNearby()
        {
            for( int i = 0; i < g.level.enemyList.Length; i++ )
            {
                if( g.level.enemyList[i] != null && !( g.level.enemyList[i] is HostageEnemy ) && g.level.enemyList[i].hp > 0 )
                {
                    if( Control.checkPlayerToPositionVisibility( g.level.enemyList[i].position, 12 ) )
                    {
                        return true;
                    }
                }
            }

            // Unlike the update loop, this scan checks every slot and skips nulls instead of
            // stopping at the first one.
            for( int i = 0; i < g.level.objectList.Length; i++ )
            {
                GameObject o = g.level.objectList[i];

                if( o != null )
                {
                    if( o is EnemyGenerator )
                    {
                        if( ( o as EnemyGenerator ).visible )
                        {
                            if( Control.checkPlayerToPositionVisibility( o.position, 12 ) )
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }
    }
}
