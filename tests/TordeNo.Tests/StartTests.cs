/*
 * Checks startup, menu tap input, reporting of update crashes, saving and loading of config and
 * progress, and text lookup. Each run drives the game loop until a condition on g holds. The first
 * test chains two runs, so the second sees the session count stored by the first. Crash reports
 * are read from a stub server that receives them asynchronously.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Snippets;
using TordeNo.Menu;
using Xunit;

namespace TordeNo.Tests
{
	public class StartTests
	{
		[Fact]
		public void StartChainLoadsAndShowsMainMenuThenStoresConfig()
		{
			ProgramRun.clearStorage();
			bool sawLoading = false;
			// On a first start the state must pass through FSM_LOAD_P2 and end on a popup.
			Assert.True(ProgramRun.run(() => g.status == FSMStatus.FSM_MENU && g.menuManager.getCurrentMenu() is MenuPopups,
				step: () => sawLoading |= g.status == FSMStatus.FSM_LOAD_P2));
			Assert.True(sawLoading);
			Assert.Equal(1, g.cfg.sessions);
			Assert.True(g.cfg.askedUpDown);

			// A second start skips the popup, since askedUpDown was stored, and counts a second
			// session.
			Assert.True(ProgramRun.run(() => g.status == FSMStatus.FSM_MENU && g.menuManager.getCurrentMenu() is MenuMain));
			Assert.Equal(2, g.cfg.sessions);
		}

		[Fact]
		public void TapOnPlacedButtonSelectsIt()
		{
			// missed starts non-null, so the null assert proves that the tap at (5, 5) selected
			// nothing.
			string tapped = null, missed = "none";
			ProgramRun.run(() => tapped != null, step: () =>
			{
				if(!(g.menuManager.getCurrentMenu() is MenuMain))
				{
					// Marks the up/down question as asked on every frame until the main menu is on
					// top.
					g.cfg.askedUpDown = true;
					return;
				}
				GestureManager.gestureList.Add(new GestureSample(GestureType.Tap, TimeSpan.Zero, new Vector2(5, 5), Vector2.Zero, Vector2.Zero, Vector2.Zero));
				MenuGenerator.RtUpdate(out missed);
				GestureManager.gestureList.Clear();
				GestureManager.gestureList.Add(new GestureSample(GestureType.Tap, TimeSpan.Zero, new Vector2(220, 262), Vector2.Zero, Vector2.Zero, Vector2.Zero));
				MenuGenerator.RtUpdate(out tapped);
			});
			Assert.Null(missed);
			Assert.Equal("options", tapped);
		}

		class CrashingMenu : Snippets.GenericMenu
		{
			/// <summary>
			/// The first two Update calls throw; later ones only count down, so a value below -10
			/// proves the loop kept running after both faults.
			/// </summary>
			public int faults = 2;
			public override void Initialize() { }
			public override void Draw(TordeNoTime gameTime) { }
			public override void Update(TordeNoTime gameTime)
			{
				if(faults-- > 0)
					throw new InvalidOperationException("menu fault");
			}
		}

		[Fact]
		public void CrashesInUpdateAreReportedAndTheGameGoesOn()
		{
			ProgramRun.clearStorage();
			Stubs.GameServer.clearReceived();
			CrashingMenu menu = new CrashingMenu();
			Assert.True(ProgramRun.run(() => menu.faults < -10, 60, () =>
			{
				if(g.status == FSMStatus.FSM_MENU && g.menuManager.getCurrentMenu() != menu)
					g.menuManager.addMenu(menu);
			}));
			// Reports arrive asynchronously, so this waits up to 300 sleeps of 100 ms for both.
			for(int i = 0; i < 300 && Stubs.GameServer.received().Count(r => r.bodyText.Contains("menu fault")) < 2; i++)
				System.Threading.Thread.Sleep(100);
			Assert.Equal(2, Stubs.GameServer.received().Count(r => r.bodyText.Contains("menu fault")));
		}

		[Fact]
		public void ConfigAndProgressSurviveStorage()
		{
			ProgramRun.useStorage();
			g.cfg = new GameConfig { sessions = 7, playerName = "ana", musicSetting = 1 };
			g.progress = new GameProgress();
			g.progress.setCoins(2, 1, 40);
			g.progress.setLevelFlags(2, 1, 3, 5);
			g.stats = new Stats { minutesPlayed = 12 };
			GameStorage.saveData();

			g.cfg = new GameConfig();
			g.progress = new GameProgress();
			g.stats = new Stats();
			GameStorage.loadData();
			Assert.Equal(7, g.cfg.sessions);
			Assert.Equal("ana", g.cfg.playerName);
			Assert.Equal(1, g.cfg.musicSetting);
			Assert.Equal(40, g.progress.getCoins(2, 1));
			Assert.Equal(5, g.progress.getLevelFlags(2, 1, 3));
			// Only the entries written before saving come back; other progress stays null.
			Assert.Null(g.progress.getCityProgress(0, 1));
			Assert.Equal(12, g.stats.minutesPlayed);
		}

		[Fact]
		public void TextsFallBackToEnglishThenToTheKey()
		{
			ProgramRun.useStorage();
			// Lookups try the xx texts, then English, then return the key itself.
			Lang.initializeXML("text/en.xml", "text/xx.xml", "xx");
			Assert.Equal("Options", g.t("options"));
			Assert.Equal("no such key", g.t("no such key"));
		}
	}
}
