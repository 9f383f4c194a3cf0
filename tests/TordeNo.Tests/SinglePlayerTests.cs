/*
 * Drives single-player play through ProgramRun.run, which repeats a step callback each frame until
 * a condition holds, then checks the global game state in g. The step callbacks move through the
 * menus with pick, which forces the next option of whichever menu is on top. During play they act
 * directly: placing enemies, aiming and firing, setting the rail speed or teleporting the player.
 * Most tests start with ProgramRun.clearStorage so config, progress and tombstones stored by
 * earlier tests are not carried over. Some tests chain two runs so the second sees what the first
 * stored.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Snippets;
using TordeNo.Menu;
using Xunit;

namespace TordeNo.Tests
{
	public class SinglePlayerTests
	{
		//! Each frame in the menus, picks the option named for the menu on top (popups by their option id).
		static void pick(string popupOption = "whatever", int level = 0)
		{
			// Outside the menus nothing is forced, so steps can call pick on every frame,
			// including frames of play.
			if(g.status != FSMStatus.FSM_MENU)
				return;
			object m = g.menuManager.getCurrentMenu();
			// A popup is offered hardControl first and popupOption after it, so the same pick
			// answers the control question and a later popup such as the tombstone one.
			if(m is MenuPopups) { MenuGenerator.setForcedNextOptionIfAvailable("hardControl"); MenuGenerator.setForcedNextOptionIfAvailable(popupOption); }
			if(m is MenuMain) MenuGenerator.setForcedNextOptionIfAvailable("play");
			if(m is MenuCities) MenuGenerator.setForcedNextOptionIfAvailable("city0");
			if(m is MenuLevel) MenuGenerator.setForcedNextOptionIfAvailable("level" + level);
			if(m is MenuPreStart) MenuGenerator.setForcedNextOptionIfAvailable("start");
		}

		/// <summary>
		/// Skips empty slots, enemies at or below zero hp and hostages, so index 0 is a living
		/// hostile; ToArray takes a snapshot, so damaging enemies while iterating does not change
		/// the sequence.
		/// </summary>
		static GenericEnemy[] liveEnemies()
		{
			return g.level.enemyList.Where(e => e != null && e.hp > 0 && !(e is HostageEnemy)).ToArray();
		}

		//! Kills what is left and rides the rails to the stairs.
		static void rideToTheExit()
		{
			foreach(GenericEnemy e in liveEnemies())
				e.receiveDamage(e.position, g.player, 1000);
			// A rail speed that is already set is left as it is; only a stopped rail is started.
			if(Control.railSpeed == 0)
				Control.railSpeed = 1;
		}

		/// <summary>
		/// The count grows only on frames in FSM_PLAYING because of the short-circuit; for example,
		/// playing(30, ref n) first returns true on the 31st playing frame.
		/// </summary>
		static bool playing(int frames, ref int count)
		{
			return g.status == FSMStatus.FSM_PLAYING && ++count > frames;
		}

		[Fact]
		public void PlayFromTheMainMenuLoadsTheFirstShippedLevel()
		{
			ProgramRun.clearStorage();
			int frames = 0;
			Assert.True(ProgramRun.run(() => playing(30, ref frames), step: () => pick()));
			Assert.Equal(0, g.partida.nCity);
			Assert.Equal(0, g.partida.nLevel);
			// These values are fixed facts of the shipped map for city 0, level 0.
			Assert.Equal(new Vector2(1.5f, 2.5f), g.level.startPosition);
			Assert.Equal(3, g.level.nEnemies);
			Assert.Equal(4, g.level.pathList[0].nodeList.Length);
			Assert.Contains(g.level.objectList, o => o is StairsObject);
			Assert.True(Cell.IsWall(g.level.getCellAt(0, 0)));
			Assert.False(Cell.IsWall(g.level.getCellAt(1, 1)));
		}

		[Fact]
		public void AnEnemyShotUntilItDiesCountsAKill()
		{
			ProgramRun.clearStorage();
			GenericEnemy target = null;
			Assert.True(ProgramRun.run(() => target != null && target.getStatus() == EnemyStatus.Dead, 60, () =>
			{
				pick();
				if(g.status != FSMStatus.FSM_PLAYING)
					return;
				// The target is chosen once, on the first playing frame, so every later shot aims
				// at the same enemy.
				target = target ?? liveEnemies()[0];
				// The player is turned toward the target with a unit direction before each shot,
				// so the enemy is hit until the condition sees it Dead.
				Vector2 aim = target.position - g.player.position;
				aim.Normalize();
				g.player.direction = aim;
				WeaponManager.fireWeapon();
			}));
			Assert.Equal(1, g.partida.nKills);
			Assert.Equal(0, target.hp);
		}

		[Fact]
		public void AZombiesBlowMissesAPlayerWhoStepsOutOfItsReach()
		{
			ProgramRun.clearStorage();
			ZombieEnemy zombie = null;
			float hpBefore = -1;
			Assert.True(ProgramRun.run(() => hpBefore >= 0 && zombie.getStatus() != EnemyStatus.MeleeAttack, 60, () =>
			{
				pick();
				// Once hp has been recorded the zombie is no longer moved, so it can finish the
				// blow and the run can end when it leaves MeleeAttack.
				if(g.status != FSMStatus.FSM_PLAYING || hpBefore >= 0)
					return;
				zombie = zombie ?? liveEnemies().OfType<ZombieEnemy>().First();
				bool attacking = zombie.getStatus() == EnemyStatus.MeleeAttack;
				zombie.position = g.player.position + new Vector2(attacking ? 0.9f : 0.5f, 0);	// once the blow starts, 0.9 away
				if(attacking)
					hpBefore = g.player.hp;
			}));
			Assert.Equal(hpBefore, g.player.hp);
		}

		[Fact]
		public void TheLevelWonSavesItsStarsAndUnlocksTheNext()
		{
			ProgramRun.clearStorage();
			// Each playing frame kills the rest and keeps the rails moving until the report screen
			// appears.
			Assert.True(ProgramRun.run(() => g.status == FSMStatus.FSM_PLAYING && g.partida.ingameMenu == IngameMenuType.ReportMode, 90, () =>
			{
				pick();
				if(g.status == FSMStatus.FSM_PLAYING)
					rideToTheExit();
			}));
			Assert.Equal(5f, g.partida.finalStarScore);
			Assert.False(GameStorage.isTombstoneAvailable());
			Assert.False(g.level.objectList.First(o => o is MoneyObject).visible);
			ArmorPlusObject armor = g.level.objectList.OfType<ArmorPlusObject>().First();
			g.player.armor = armor.armorMax;	// as bought in the shop
			// With armor already at armorMax, picking up the armor object is refused.
			Assert.False(armor.pick(g.player));

			// the next run finds level 1 open on MenuLevel and starts it
			Assert.True(ProgramRun.run(() => g.status == FSMStatus.FSM_PLAYING && g.partida.nLevel == 1, 60, () => pick(level: 1)));
			CityProgress cp = g.progress.getCityProgress(g.partida.dificultat, 0);
			Assert.Equal(5f, cp.stars[0]);
			Assert.False(cp.isLevelLocked(1));
			Assert.True(cp.isLevelLocked(2));
			Assert.Equal(10, g.cfg.maxLevelReached);
		}

		[Fact]
		public void ATombstoneResumesTheLevelWhereItWasLeft()
		{
			ProgramRun.clearStorage();
			int frames = 0;
			Vector2 position = default;
			Partida left = null;
			// The result is not asserted; the tombstone checks below show whether the run reached
			// the save.
			ProgramRun.run(() => playing(60, ref frames), 60, () =>
			{
				pick();
				// The rails keep the player moving, which is why the saved position lies past the
				// start.
				Control.railSpeed = 1;
				if(frames == 60)
				{
					// Distinctive values are set so the resumed game can be compared field by
					// field; OnDeactivated is what stores the tombstone.
					g.player.hp = 42;
					g.partida.coins = 1;
					g.partida.nKills = 2;
					g.partida.rescued = 1;
					g.mainFSM.OnDeactivated();
					position = g.player.position;
					left = g.partida;
				}
			});
			Assert.True(GameStorage.isTombstoneAvailable());
			Assert.True(position.X > g.level.startPosition.X);
			Assert.True(left.totalMilis > 0);

			// The counter is reset so the second run counts its own playing frames from zero.
			frames = 0;
			Assert.True(ProgramRun.run(() => playing(1, ref frames), 60, () => pick("continueTombstone")));
			Assert.Equal(position, g.player.position);
			Assert.Equal(42, g.player.hp);
			Assert.Equal((1, 2, 1, left.totalMilis, IngameMenuType.MainMenu),
				(g.partida.coins, g.partida.nKills, g.partida.rescued, g.partida.totalMilis, g.partida.ingameMenu));
		}

		[Fact]
		public void TheIngameMenuPausesResumesAndQuitsToTheMainMenu()
		{
			ProgramRun.clearStorage();
			int frames = 0;
			bool resumed = false;
			Assert.True(ProgramRun.run(() => resumed && g.status == FSMStatus.FSM_MENU && g.menuManager.getCurrentMenu() is MenuMain, 60, () =>
			{
				// For the first 10 playing frames the menus are only navigated.
				if(!playing(10, ref frames))
				{
					pick();
					return;
				}
				// Back opens the in-game menu; it is closed once, and after play has resumed the
				// same path quits with exit.
				if(g.partida.ingameMenu == IngameMenuType.None)
					g.backPressed = true;
				else
					MenuGenerator.setForcedNextOptionIfAvailable(resumed ? "exit" : "closeMenu");
				// Play counts as resumed only after frame 12 shows no in-game menu, which happens
				// after closeMenu has taken effect.
				resumed |= frames > 12 && g.partida.ingameMenu == IngameMenuType.None;
			}));
		}

		[Fact]
		public void WhenHealthIsGoneTheDeadMenuRestartsTheLevel()
		{
			ProgramRun.clearStorage();
			bool died = false;
			Assert.True(ProgramRun.run(() => died && g.player.hp > 0, 60, () =>
			{
				pick();
				if(g.status != FSMStatus.FSM_PLAYING)
					return;
				// The lethal hit is dealt only once; died latches, so the later hp above zero can
				// only come from the restart.
				if(!died)
					g.player.receiveDamage(g.player.position, liveEnemies()[0], 100000);
				died |= g.player.hp <= 0;
				// restart is requested on every frame and takes effect once the dead menu offers
				// it.
				MenuGenerator.setForcedNextOptionIfAvailable("restart");
			}));
			Assert.Equal(g.level.startPosition, g.player.position);
			// All three enemies of level 0 are alive again after the restart.
			Assert.Equal(3, liveEnemies().Length);
		}

		[Fact]
		public void ACityWithoutMapsIsNotOpenedAndABrokenTombstoneFallsBackToTheCities()
		{
			ProgramRun.clearStorage();
			// The first run only gets past the control popup to the main menu.
			Assert.True(ProgramRun.run(() => g.status == FSMStatus.FSM_MENU && g.menuManager.getCurrentMenu() is MenuMain, step: () => pick("hardControl")));
			Assert.False(new Level().loadMap("maps/001/0.zmp"));
			// A malformed tombstone is written so that continuing from it cannot succeed.
			FileIO.writeLocalFile("tombstone.kml", new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes("{partida}broken\n")));

			bool sawCities = false;
			Assert.True(ProgramRun.run(() => sawCities && g.menuManager.getCurrentMenu() is MenuPopups, 60, () =>
			{
				object m = g.menuManager.getCurrentMenu();
				if(m is MenuMain)
					MenuGenerator.setForcedNextOptionIfAvailable("play");
				if(m is MenuPopups)
					MenuGenerator.setForcedNextOptionIfAvailable("continueTombstone");
				if(m is MenuCities)
				{
					sawCities = true;
					// city1 is the city whose map failed to load above; picking it must leave the
					// game in the menus.
					MenuGenerator.setForcedNextOptionIfAvailable("city1");
				}
			}));
			Assert.Equal(FSMStatus.FSM_MENU, g.status);
		}

		[Fact]
		public void TheLastShippedLevelWonWithItsHostageSafeGivesFullStarsAndNoNextLevel()
		{
			ProgramRun.clearStorage();
			int reportFrames = 0;
			// The report must stay up for 30 frames while nextLevel is forced each frame, so the
			// run only succeeds if no next level is started.
			Assert.True(ProgramRun.run(() => g.partida.ingameMenu == IngameMenuType.ReportMode && ++reportFrames > 30, 90, () =>
			{
				pick("hardControl");
				// Level 1 of city 0 is loaded and started directly from the main menu, without
				// going through the level menu.
				if(g.status == FSMStatus.FSM_MENU && g.menuManager.getCurrentMenu() is MenuMain)
				{
					g.partida.nCity = 0;
					g.partida.nLevel = 1;
					g.game.loadLevel();
					g.mainFSM.initPlay();
				}
				if(g.status != FSMStatus.FSM_PLAYING)
					return;
				rideToTheExit();
				MenuGenerator.setForcedNextOptionIfAvailable("nextLevel");
			}));
			Assert.Equal(FSMStatus.FSM_PLAYING, g.status);
			Assert.Equal(1, g.partida.rescued);
			Assert.Equal(5f, g.partida.finalStarScore);
		}

		[Fact]
		public void WithoutTheRailsANewPlayersPlayWalksTheTutorialToItsReport()
		{
			ProgramRun.clearStorage();
			// pcfg is shared by all tests, so the finally block restores rail mode even if the run
			// fails.
			pcfg.railModeVersion = false;
			(int index, bool passed)? report = null;
			try
			{
				Assert.True(ProgramRun.run(() => report != null && (g.status == FSMStatus.FSM_MENU || g.partida.nCity == 0), 90, () =>
				{
					pick();
					// Only frames of the tutorial (city -1) are acted on.
					if(g.status != FSMStatus.FSM_PLAYING || g.partida.nCity != -1)
						return;
					if(g.partida.ingameMenu == IngameMenuType.ReportMode)
					{
						report = report ?? (Tutorial.currentIndex, g.cfg.tutorialPassed);	// only set in the tutorial (city -1)
						MenuGenerator.setForcedNextOptionIfAvailable("continueTutorial");
					}
					else if(!g.partida.exitingLevel)	// walks onto the next marker, then onto the stairs
						g.player.position = (g.level.objectList.FirstOrDefault(o => o is GameFlowControl && o.visible)
							?? g.level.objectList.First(o => o is StairsObject)).position;
				}));
			}
			finally
			{
				pcfg.railModeVersion = true;
			}
			Assert.Equal((8, true), report);
			// Reading the config file written under the test home shows the passed tutorial was
			// stored.
			Assert.Contains("<tutorialPassed>true</tutorialPassed>",
				System.IO.File.ReadAllText(System.IO.Path.Combine(ProgramRun.home, "Documents", "tordeno.kml")));
		}

		[Fact]
		public void ALevelOpensOnceThePreviousOneHasStars()
		{
			// A fresh config is set without touching storage, since only CityProgress is under
			// test.
			g.cfg = new GameConfig();
			CityProgress cp = new CityProgress();
			Assert.False(cp.isLevelLocked(0));
			Assert.True(cp.isLevelLocked(1));
			// A fraction of a star on level 0 is enough to open level 1.
			cp.stars[0] = 0.5f;
			Assert.False(cp.isLevelLocked(1));
			Assert.True(cp.isLevelLocked(2));
			cp.stars[5] = 5;
			Assert.True(cp.isLevelLocked(6));
		}
	}
}
