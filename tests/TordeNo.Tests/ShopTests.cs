/*
 * Checks in-app purchases, currency, the login bonus, ads, rate-us prompts, store links and
 * notifications. Most tests run the whole program with a step callback that acts once the wanted
 * menu is current. install writes a fresh config to storage, so the next run starts from it.
 * Results are read from static records on the platform classes, such as
 * ActivityHost.externalIntents, InAppBillingHandler.lastPurchaseResult, AlarmManager.alarms and
 * the tracker's event list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Snippets;
using TordeNo.Menu;
using Xamarin.InAppBilling;
using Xunit;

namespace TordeNo.Tests
{
	public class ShopTests
	{
		//! A new install whose saved config is cfg.
		static void install(GameConfig cfg)
		{
			// Sets up storage without running the program, so saveData writes the config that the
			// next run will load.
			ProgramRun.useStorage();
			g.cfg = cfg;
			g.stats = new Stats();
			g.progress = new GameProgress();
			GameStorage.saveData();
		}

		/// <summary>
		/// TrackerManager's private tracker, read by reflection; it can be null before any run has
		/// created it, hence the ?. in the interstitial test.
		/// </summary>
		internal static GoogleTracker tracker => (GoogleTracker)typeof(TrackerManager).GetField("googleTracker", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

		static string lastExternalAddress()
		{
			// The list is locked while it is read; Last throws if it is empty, and the result is
			// null for an intent without Data.
			lock(ActivityHost.externalIntents)
				return ActivityHost.externalIntents.Last().Data?.ToString();
		}

		[Fact]
		public void ShopPurchaseIsCancelledAndUnlocksNothing()
		{
			install(new GameConfig { askedUpDown = true });
			InAppBillingHandler.lastPurchaseResult = null;
			bool shopOpened = false;
			// Each frame, clicks shop2 until the shop has been seen, then clicks the ad-removal
			// purchase while in the shop; the run ends once a purchase result exists and the main
			// menu is back.
			Assert.True(ProgramRun.run(() => InAppBillingHandler.lastPurchaseResult != null && g.menuManager.getCurrentMenu() is MenuMain, step: () =>
			{
				if(g.menuManager.getCurrentMenu() is MenuInAppShop2)
				{
					shopOpened = true;
					MenuGenerator.setForcedNextOptionIfAvailable("purchase_removeads");
				}
				else if(!shopOpened)
					MenuGenerator.setForcedNextOptionIfAvailable("shop2");
			}));
			// The purchase comes back cancelled, so nothing is owned and cash stays at the
			// starting 5.
			Assert.Equal(Result.Canceled, InAppBillingHandler.lastPurchaseResult);
			Assert.Equal(new[] { "removeads.0", "unlockall.0", "ccash50", "ccash250", "infiniteammo.0" }, g.inAppManager.inAppList.Select(p => p.productID));
			Assert.Empty(g.inAppManager.purchasedItems);
			Assert.False(g.cfg.noAdvertsPurchased || g.cfg.infiniteAmmoPurchased || g.cfg.allUnlockedPurchased);
			Assert.Equal(5, CurrencyManager.getRemainingCash());
		}

		[Fact]
		public void PurchaseSetThroughTheStoreUnlocksWhatCurrencyManagerSays()
		{
			install(new GameConfig { askedUpDown = true });
			string got = null;
			Assert.True(ProgramRun.run(() => got != null, step: () =>
			{
				// Acts on the first main-menu frame only, since setting got ends the run.
				if(!(g.menuManager.getCurrentMenu() is MenuMain))
					return;
				string s = "";
				// Each product is marked bought, the flags and cash are read, and then every
				// purchase is consumed and refreshed, so each reading reflects that product alone.
				foreach(string id in new[] { "removeads.0", "infiniteammo.0", "unlockall.0" })
				{
					InAppBillingServiceConnection.testSetPurchased(id);
					g.inAppManager.refreshPurchasedItems();
					s += string.Format("{0} {1} {2} {3};", g.cfg.noAdvertsPurchased, g.cfg.infiniteAmmoPurchased, g.cfg.allUnlockedPurchased, CurrencyManager.getRemainingCash());
					g.inAppManager.__DEBUG__consumeAllPurchases();
					g.inAppManager.refreshPurchasedItems();
				}
				got = s + g.cfg.noAdvertsPurchased + g.cfg.allUnlockedPurchased;
			}));
			// After removeads only no-ads is on; after infiniteammo both no-ads and infinite ammo
			// are on, though removeads was consumed; after unlockall all three are on and cash
			// reads 999; at the end no-ads and unlock-all are off.
			Assert.Equal("True False False 5;True True False 5;True True True 999;FalseFalse", got);
		}

		[Fact]
		public void SavedUnlocksAreCorrectedByTheStoreAtStart()
		{
			// The saved config claims every unlock, but the store owns none, so the refresh at
			// start must clear all three.
			install(new GameConfig { askedUpDown = true, noAdvertsPurchased = true, infiniteAmmoPurchased = true, allUnlockedPurchased = true });
			Assert.True(ProgramRun.run(() => g.menuManager.getCurrentMenu() is MenuMain));
			Assert.False(g.cfg.noAdvertsPurchased || g.cfg.infiniteAmmoPurchased || g.cfg.allUnlockedPurchased);
		}

		[Fact]
		public void BoughtCashIsAddedOnceAndConsumed()
		{
			install(new GameConfig { askedUpDown = true });
			int cash = -1;
			Assert.True(ProgramRun.run(() => cash >= 0, step: () =>
			{
				if(!(g.menuManager.getCurrentMenu() is MenuMain))
					return;
				// Buys, reports and refreshes ccash50: 5 + 50 = 55 is expected, and the purchase
				// must be consumed so that purchasedItems ends empty.
				InAppBillingServiceConnection.testSetPurchased("ccash50");
				g.inAppManager.refreshPurchasedItems();
				g.inAppManager.notifyPurchaseToApp("ccash50");
				g.inAppManager.refreshPurchasedItems();
				cash = CurrencyManager.getRemainingCash();
			}));
			Assert.Equal(55, cash);
			Assert.Empty(g.inAppManager.purchasedItems);
		}

		[Fact]
		public void MoneySpentTakesMissingCoinsFromTheCityAndCashFromTheBank()
		{
			g.cfg = new GameConfig();
			g.progress = new GameProgress();
			// On difficulty 1, city 2 has 100 banked coins and the current game holds 30: 130 in
			// all, so 131 coins cannot be spent, and 6 cash is more than the starting 5.
			g.partida = new Partida { dificultat = 1, nCity = 2, coins = 30 };
			g.progress.setCoins(1, 2, 100);
			Assert.False(MoneyManager.canSpend(new Price(131, 0)));
			Assert.False(MoneyManager.canSpend(new Price(0, 6)));
			// The 50 coins take the game's 30 and the missing 20 from the city, leaving 80; 2 cash
			// leaves 3.
			MoneyManager.spend(new Price(50, 2));
			Assert.Equal(0, g.partida.coins);
			Assert.Equal(80, MoneyManager.getTotalCoins());
			Assert.Equal(3, MoneyManager.getTotalCash());
		}

		[Fact]
		public void LoginBonusIsGrantedOnceADay()
		{
			// The last login was a day ago with the tutorial passed, so the start must show the
			// bonus popup, which the step dismisses; cash goes from 5 to 6.
			install(new GameConfig { askedUpDown = true, tutorialPassed = true, lastLoginTicks = DateTime.Now.AddDays(-1).Ticks });
			bool popup = false;
			Assert.True(ProgramRun.run(() => popup && g.menuManager.getCurrentMenu() is MenuMain, step: () =>
			{
				if(g.menuManager.getCurrentMenu() is MenuPopups)
				{
					popup = true;
					MenuGenerator.setForcedNextOptionIfAvailable("dismissMessage");
				}
			}));
			Assert.Equal(6, CurrencyManager.getRemainingCash());

			// A second run on the same day must open straight on the main menu, with cashBonus
			// still 1.
			Assert.True(ProgramRun.run(() => g.menuManager.getCurrentMenu() != null));
			Assert.IsType<MenuMain>(g.menuManager.getCurrentMenu());
			Assert.Equal(1, g.cfg.cashBonus);
		}

		[Fact]
		public void LoginBonusNeedsTheTutorialAndAnotherDate()
		{
			// No program run here: BonusManager is called directly, with the menu stack cleared.
			TrackerManager.initialize();
			g.menuManager.clear();
			g.cfg = new GameConfig();
			// With no earlier login, the call only records this one.
			BonusManager.checkAndShowBonus();
			Assert.True(g.cfg.lastLoginTicks > 0);
			g.cfg = new GameConfig { lastLoginTicks = DateTime.Now.AddDays(-2).Ticks };
			// Neither of the next two calls may grant anything: the first lacks the tutorial, and
			// the second has a login only three hours back.
			BonusManager.checkAndShowBonus();
			g.cfg.tutorialPassed = true;
			g.cfg.lastLoginTicks = DateTime.Now.AddHours(-3).Ticks;
			BonusManager.checkAndShowBonus();
			Assert.Equal(0, g.cfg.cashBonus);
			Assert.Null(g.menuManager.getCurrentMenu());

			// A month back with the tutorial passed grants the bonus and pushes its popup.
			g.cfg.lastLoginTicks = DateTime.Now.AddMonths(-1).Ticks;
			BonusManager.checkAndShowBonus();
			Assert.Equal(1, g.cfg.cashBonus);
			Assert.IsType<MenuPopups>(g.menuManager.getCurrentMenu());
		}

		[Fact]
		public void InterstitialOnReturnToTheMenuFindsNoAdAndTheMenuGoesOn()
		{
			install(new GameConfig { askedUpDown = true });
			// Counts the events logged so far, so only the ones from this run are searched.
			int events = tracker?.events.Count ?? 0;
			FetchStatus atLoading = FetchStatus.Initializing;
			bool returned = false, optionsOpened = false;
			Assert.True(ProgramRun.run(() => optionsOpened, step: () =>
			{
				// The interstitial manager with short name g is cast to read its fetch status,
				// which is recorded while the program is in FSM_LOAD_P2.
				AdmobIntManager admob = (AdmobIntManager)g.intAdManager.getManagerByShortName("g");
				if(g.status == FSMStatus.FSM_LOAD_P2)
					atLoading = admob.getFetchStatus();
				if(g.status != FSMStatus.FSM_MENU)
					return;
				// On the first menu frame the main menu is entered again, where the return
				// interstitial is tried; after that, options is clicked until its menu is current.
				if(!returned)
				{
					returned = true;
					g.mainFSM.initMainMenu();
				}
				optionsOpened = g.menuManager.getCurrentMenu() is MenuOptions;
				if(!optionsOpened)
					MenuGenerator.setForcedNextOptionIfAvailable("options");
			}));
			Assert.Equal(FetchStatus.NoAd, atLoading);
			Assert.Null(g.ownAdsControl);
			// The tracker must hold an intad event with False, logged after the run began.
			Assert.Contains(tracker.events.Skip(events), e => e[0] == "intad" && e[1] == "False");
		}

		[Fact]
		public void OwnAdFromTheServerIsShownOnReturnAndTryOpensItsGameOnce()
		{
			// The interstitial order string puts provider o before g.
			install(new GameConfig { askedUpDown = true, intAdCfg = { advertString = "{intOrder}o,g\n" } });
			// The server is given an ad list with one entry, id 7, and a three-byte image for it.
			KMLWriter list = new KMLWriter();
			list.incTabLevel("ad");
			list.writeProperty("id", 7);
			list.writeProperty("img", "7.png");
			list.writeProperty("link", "http://games.example/7");
			list.decTabLevel();
			// files is read by the server while it handles requests, hence the lock; the finally
			// block empties it, so later tests get no ads.
			lock(Stubs.GameServer.files)
			{
				Stubs.GameServer.files["ads/ownAds/list.php"] = list.getMemoryStream().ToArray();
				Stubs.GameServer.files["ads/ownAds/img/7.png"] = new byte[] { 1, 2, 3 };
			}
			bool downloaded = false, shown = false, again = false;
			try
			{
				// Each frame: while the own ad is up, click try; otherwise act only on the main
				// menu; once shown, re-enter the menu once more and end; before that, reset the ad
				// counters when ownad_0007.bin first appears, and re-enter the menu whenever an ad
				// is available.
				Assert.True(ProgramRun.run(() => again, step: () =>
				{
					if(g.ownAdsControl != null)
					{
						shown = true;
						MenuGenerator.setForcedNextOptionIfAvailable("try");
					}
					else if(!(g.menuManager.getCurrentMenu() is MenuMain))
						return;
					else if(shown)
					{
						g.mainFSM.initMainMenu();
						again = true;
					}
					else if(!downloaded && FileIO.localFileExists("ownad_0007.bin"))
					{
						downloaded = true;
						g.intAdManager.resetAdvertCounters();
					}
					else if(g.intAdManager.isAdAvailable())
						g.mainFSM.initMainMenu();
				}));
			}
			finally
			{
				lock(Stubs.GameServer.files)
					Stubs.GameServer.files.Clear();
			}
			Assert.Null(g.ownAdsControl);
			// try must have opened the ad's link, and id 7 is listed as clicked exactly once.
			Assert.Equal("http://games.example/7", lastExternalAddress());
			Assert.Equal(new[] { 7 }, g.cfg.ownAdsConfig.clickedGames);
		}

		[Fact]
		public void BannersFindNoAdDorrarenAdsAskTheServerAndNoVideoRewards()
		{
			install(new GameConfig { askedUpDown = true });
			Stubs.GameServer.clearReceived();
			List<string> providers = new List<string>();
			bool configured = false;
			// Within 40 s, the banner manager must have switched to providers 6 and g, and a
			// request to a page ending requestAdAndroid.php must have reached the server.
			Assert.True(ProgramRun.run(() => providers.Contains("6") && providers.Contains("g") && Stubs.GameServer.received().Any(r => r.page.EndsWith("requestAdAndroid.php")), 40, () =>
			{
				if(g.status != FSMStatus.FSM_MENU || configured)
					return;
				configured = true;
				// The handler is hooked and the order set on the first menu frame only, so every
				// provider change after that is recorded.
				g.dorrarenAdvertManager.OnAdvertProviderChanged += (s, e) => providers.Add(e.providerID);
				g.dorrarenAdvertManager.setAdvertConfiguration("{adOrder}6,g\n");
			}));
			Assert.IsType<MenuMain>(g.menuManager.getCurrentMenu());
			Assert.False(g.rewardsManager.isReady);
			Assert.Equal(5, CurrencyManager.getRemainingCash());
		}

		[Fact]
		public void RateUsAnswersAreStored()
		{
			install(new GameConfig { askedUpDown = true, sessions = 4 });
			g.askedToRateUsThisSession = false;
			int stage = 0;
			bool asked = false, askedAgain = true, ratedAfterNo = true;
			Assert.True(ProgramRun.run(() => g.cfg.ratedUs && g.menuManager.getCurrentMenu() is MenuMain, step: () =>
			{
				if(g.status != FSMStatus.FSM_MENU)
					return;
				// Popups are answered rateGame, except in stage 1, when noRateGame is chosen.
				if(g.menuManager.getCurrentMenu() is MenuPopups)
					MenuGenerator.setForcedNextOptionIfAvailable(stage == 1 ? "noRateGame" : "rateGame");
				else if(stage == 0)
				{
					// Stage 0: re-entering the main menu must bring up the rate-us popup, which is
					// answered no.
					stage = 1;
					g.mainFSM.initMainMenu();
					asked = g.menuManager.getCurrentMenu() is MenuPopups;
				}
				else if(stage == 1)
				{
					// Stage 1: after a no, ratedUs stays false and re-entering the menu must not
					// ask again this session; then 20 minutes played and maybeShowRateUs bring it
					// back, answered yes, which ends the run.
					stage = 2;
					ratedAfterNo = g.cfg.ratedUs;
					g.mainFSM.initMainMenu();
					askedAgain = g.menuManager.getCurrentMenu() is MenuPopups;
					g.stats.minutesPlayed = 20;
					g.mainFSM.maybeShowRateUs();
				}
			}));
			Assert.True(asked);
			Assert.False(ratedAfterNo || askedAgain);
			// Rating opens the game's store page, and the answer must survive a reload from
			// storage.
			Assert.Equal("market://details?id=TordeNo", lastExternalAddress());
			g.cfg = new GameConfig();
			GameStorage.loadData();
			Assert.True(g.cfg.ratedUs);
		}

		[Fact]
		public void RateUsIsAskedOnEveryFifthSessionOnceUntilRated()
		{
			TrackerManager.initialize();
			string asked = "";
			// Each session count is tried unrated and then rated, appending the number of popups
			// that three showInitialInterstitial calls leave; 10001000 means only the unrated
			// sessions 5 and 20 ask, and only once each.
			foreach(int sessions in new[] { 5, 6, 20, 25 })
				foreach(bool rated in new[] { false, true })
				{
					g.cfg = new GameConfig { sessions = sessions, ratedUs = rated, noAdvertsPurchased = true };
					g.askedToRateUsThisSession = false;
					g.menuManager.clear();
					MainFSM fsm = new MainFSM(null);
					for(int i = 0; i < 3; i++)
						fsm.showInitialInterstitial();
					int n = 0;
					// back() pops each popup, so a repeated prompt would be counted more than
					// once.
					for(; g.menuManager.getCurrentMenu() is MenuPopups; n++)
						g.menuManager.back();
					asked += n;
				}
			Assert.Equal("10001000", asked);
		}

		[Fact]
		public void FreeGamesAsksTheStoreForTheMakersGames()
		{
			install(new GameConfig { askedUpDown = true });
			int before = ActivityHost.externalIntents.Count;
			Assert.True(ProgramRun.run(() => ActivityHost.externalIntents.Count > before, step: () =>
			{
				// Clicks freeGames until an external intent appears; a store search for the
				// publisher is expected.
				if(ActivityHost.externalIntents.Count == before)
					MenuGenerator.setForcedNextOptionIfAvailable("freeGames");
			}));
			Assert.StartsWith("market://search?q=pub:", lastExternalAddress());
		}

		[Fact]
		public void ScheduledNotificationReachesAlarmReceiverAndStartsSplashScreenWithItsId()
		{
			install(new GameConfig { askedUpDown = true });
			Assert.True(ProgramRun.run(() => g.menuManager.getCurrentMenu() is MenuMain));
			AlarmManager.Alarm alarm;
			lock(AlarmManager.alarms)
				alarm = AlarmManager.alarms.Single(a => a.Operation.Intent.GetIntExtra("id", 0) == 75000);
			// After a run to the main menu, an alarm with id 75000 must be set between 23 and 24
			// hours ahead.
			Assert.InRange(alarm.TriggerAtMillis - DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), 23 * 3600000L, 24 * 3600000L);

			// Firing the alarm by hand posts notification 75000; sending its content intent starts
			// the program through SplashScreen, which must keep the id and log a notId event.
			alarm.Operation.Send();
			Notification notification = NotificationManager.notifications[75000];
			Assert.Equal("Fancy killing some more zombies?", notification.ContentText);
			notification.ContentIntent.Send();
			Assert.True(ProgramRun.run(() => g.status == FSMStatus.FSM_MENU));
			Assert.Equal(75000, SplashScreen.notificationID);
			Assert.Contains(tracker.events, e => e[0] == "notId" && e[1] == "75000");
		}
	}
}
