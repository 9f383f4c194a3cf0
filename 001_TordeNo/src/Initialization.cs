/*
 * Brings the game up in stages. preInitialize starts the network thread, loads saved data, sets up
 * logging, tracking, vibration, language and the gamepad, and finally sets g.loadPassed.
 * initialize loads the first objects, reloads own-ad data, builds the banner, interstitial and
 * reward ad managers, and then creates the GameClass. loadP1 updates session and first-install
 * data, recreates the in-app purchase wrapper when buying is allowed, and falls back to a dummy
 * games-services object. Most state lives in the shared g object and its g.cfg configuration.
 */
using Android.Gms.Ads;
using TordeNo.Networking;
using Snippets;
using Snippets.GamePads;
using System;
using Microsoft.Xna.Framework;

namespace TordeNo
{
    static class Initialization
    {
        public static void preInitialize()
        {
            #region Load basic information

            // Started before any data loads, because player log entries are later queued on this
            // thread.
            NetThread.initialize();

            GameStorage.loadData();
            GameStorage.loadNetworkThreadData();

            // A blank stored ID is replaced with a generated identifier, which later sessions
            // reuse once it is saved.
            if (string.IsNullOrWhiteSpace(g.cfg.anonymousUserId))
                g.cfg.anonymousUserId = Tools.getUniqueIdentifier();


            // The log writes its output through bdSavingFunction below.
            g.playerLog = new BDLog(bdSavingFunction);

            TrackerManager.initialize();

            VibrationManager.enableVibration(g.cfg.vibration);

            #endregion

            #region Load language

            reloadLanguageData();

            #endregion

            #region Initialize pad system

            g.pad = new GenericGamePad(DesiredPad.Emulating);

            #endregion


            g.loadPassed = true;
        }

        /// <summary>
        /// Queues the written KML as an important "BD" request to bd.php on the network thread.
        /// </summary>
        private static void bdSavingFunction(KMLWriter kml)
        {
            NetThread.addMessageToRequestQueue("bd.php", "BD", kml, NetFlags.IsImportant);
        }

        static string currentLanguage;
        public static void reloadLanguageData()
        {
            // An empty selectedLanguage falls back to the device's two-letter code, and English is
            // loaded alongside it; for example, "de" gives text/en.xml plus text/de.xml.
            string lang = string.IsNullOrEmpty(g.cfg.selectedLanguage) ? PlatformInfo.getTwoLetterLanguage() : g.cfg.selectedLanguage;
            string xmlFile = "text/en.xml";
            string xmlLanguageFile = "text/" + lang + ".xml";
            Lang.initializeXML(xmlFile, xmlLanguageFile, lang);
            g.yes = Lang.getText("yes");
            g.no = Lang.getText("no");
            // The upper-case variants come from the translated yes/no, so they follow each
            // language reload.
            g.YES = g.yes.ToUpper();
            g.NO = g.no.ToUpper();
            currentLanguage = lang;
        }


        private static void initializeAdverts()
        {
            string defaultAdvert;
            // Decoded default advert configuration, stored as the fallback in g.cfg.adCfg.
            defaultAdvert = B64.dec("e2FkZ31jYS1hcHAtcHViLTY1MDc2NTc5NjI0OTAxODcvNzgxNTE2NjAyNFxue2FkT3JkZXJ9Z1xu", true);

            g.cfg.adCfg.setDefaultAdvertString(defaultAdvert);
            g.dorrarenAdvertManager = new AdvertManager3(ref g.cfg.adCfg);
            var pos = new Vector2(480, 80);
            pos = GTools.guiToScreen(pos);
            pos = new Vector2(480, 80);
            g.dorrarenAdvertManager.setAdvertPosition(new Rectangle(0, 0, (int)pos.X, (int)pos.Y));

            // Phones use Banner. Tablets use FullBanner below 1200 screen pixels wide and
            // Leaderboard from 1200 up, so a width of 1280 gives Leaderboard.
            AdSize adSize = AdSize.Banner;
            if (AndroidTools.isTablet(g.activity))
            {
                if (g.screenWidth < 1200)
                    adSize = AdSize.FullBanner;
                else
                    adSize = AdSize.Leaderboard;
            }

            g.dorrarenAdvertManager.registerAdvertType(new AdMobManager(B64.dec("Y2EtYXBwLXB1Yi02NTA3NjU3OTYyNDkwMTg3Lzc4MTUxNjYwMjQ=", false), adSize, false));
            g.dorrarenAdvertManager.registerAdvertType(new DorrarenAdsManager("azo", g.cfg.country));

            // Applies the configuration string from g.cfg.adCfg at once, after both advert types
            // are registered.
            if (g.dorrarenAdvertManager != null)
                g.dorrarenAdvertManager.setAdvertConfiguration(g.cfg.adCfg.getAdvertString(), SetAdConf.SetConfigurationImmediately);
        }

        private static void initializeInterstitials()
        {
            string defaultAdvert;
            defaultAdvert = "{intOrder}g\n";
            
            g.cfg.intAdCfg.setDefaultAdvertString(defaultAdvert);
            g.intAdManager = new IntAdManager(ref g.cfg.intAdCfg);

            g.intAdManager.registerAdvertType(new OwnAdsIntManager());
            g.intAdManager.registerAdvertType(new AdmobIntManager("Y2EtYXBwLXB1Yi02NTA3NjU3OTYyNDkwMTg3LzUwMDc4Mjc4Mzg="));

            if (g.intAdManager != null)
            {
                // The spacing is set before the configuration is applied, and update receives the
                // game time and whether ad removal was bought.
                g.intAdManager.setTimeBetweenAds(120);
                g.intAdManager.setAdvertConfiguration(g.cfg.intAdCfg.getAdvertString());
                g.intAdManager.update(g.tordeNoTime, g.cfg.noAdvertsPurchased);
            }
        }

        public static void initializeRewards()
        {
            string adPublisherID = "Y2EtYXBwLXB1Yi02NTA3NjU3OTYyNDkwMTg3LzYzNzkxMjQzMzI=";

            // Earned rewards are handed to CurrencyManager.addReward, and the no-ads flag is
            // passed on initialization.
            g.rewardsManager = new AdmobRewards(g.activity, adPublisherID, CurrencyManager.addReward);
            g.rewardsManager.initialize(g.cfg.noAdvertsPurchased);
        }

        public static bool isAppExiting()
        {
            return g.exitMode;
        }

        public static void initialize()
        {
            // The first objects load before the ad managers and the GameClass are built.
            ThreadLoading.firstLoadObject();

            g.ownAds.reloadOwnAdInformation(19, g.cfg.country);

            initializeAdverts();
            initializeInterstitials();
            initializeRewards();

            g.game = new GameClass();
        }

        public static void loadP1()
        {
            // Each call counts as one session.
            g.cfg.sessions++;
            // A value of -1 marks a first run: the version is set to 0 and the full extended
            // version string is recorded once.
            if (g.cfg.firstInstalledVersion == -1)
            {
                g.cfg.firstInstalledVersion = 0;
                g.cfg.firstInstalledVersionFullVersion = Tools.getGameExtendedVersion();
            }

            // Sent on every call with the recorded first-install version.
            TrackerManager.trackEvent("firstInst", string.Format("{0}", g.cfg.firstInstalledVersionFullVersion), "");

            // Only on exactly the tenth session is a bloodMode of 0 switched to 1; any other value
            // is kept.
            if (g.cfg.sessions == 10 && g.cfg.bloodMode == 0)
            {
                g.cfg.bloodMode = 1;
            }

            if (g.cfg.allowInApp)
            {
                // Any previous wrapper is closed before a new one replaces it.
                if (g.inAppManager != null)
                    g.inAppManager.close();
                g.inAppManager = new InAppWrapper();
                // Purchasable items are registered and the debug callback is hooked up before
                // initialize runs, and owned items are refreshed only when the store reports it is
                // available.
                CurrencyManager.initializePurchasableItems();
                g.inAppManager.OnInAppsDebugMessage += CurrencyManager.inAppErrorCallback;
                g.inAppManager.initialize(CurrencyManager.inAppPurchased, CurrencyManager.inAppStatusChanged, g.cfg.iapLogErrors, g.cfg.iapLogAll);
                if (g.inAppManager.isAvailable)
                    g.inAppManager.refreshPurchasedItems();
            }
            g.ownAds.reloadOwnAdInformation(19, g.cfg.country);
            // A dummy stands in when no games service was set, so g.gamesServices is non-null
            // after this call.
            if (g.gamesServices == null)
                g.gamesServices = new DummyGamesServices();
        }
    }
}
