/*
 * Runs the game's top-level state machine on g.status, split between Update and Draw. Draw moves
 * FSM_INITIALIZE to FSM_LOAD_P1. Update then runs loadP1, creates the loading coroutine and moves
 * to FSM_LOAD_P2. Draw steps that coroutine once per frame, optionally held back while an
 * interstitial ad loads, until it ends and sets FSM_LOAD_END; the next Update enters the main menu
 * (FSM_MENU), and initPlay switches to FSM_PLAYING. While own adverts are shown, both Update and
 * Draw handle only those. The lifecycle hooks save data and tombstone state through GameStorage.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using Snippets;
using Snippets.GamePads;
using TordeNo.Menu;

namespace TordeNo
{
	public class MainFSM
	{
		/// <summary>
		/// Created in Update's FSM_LOAD_P1 case and stepped only in Draw's FSM_LOAD_P2 case.
		/// </summary>
		Coroutine<bool> loadingCoroutine = null;
		/// <summary>
		/// Rises by one per coroutine step; drawLoadingScreen caps it at 16, which is a full bar.
		/// </summary>
		int percentageLoaded = 0;
        /// <summary>
        /// Counts calls to showInitialInterstitial; the first call gets no rate-us popup and
        /// triggers the bonus check.
        /// </summary>
        int mainMenuInitializations = 0;
        public delegate void ExitFunction();
        public ExitFunction Exit;
        /// <summary>
        /// -1 means no minute has been recorded yet, so the first call counts nothing.
        /// </summary>
        int lastMinute = -1;
        /// <summary>
        /// Grows only while loading waits for an ad; compared against a 3.5 s cap.
        /// </summary>
        float currentDelayTime = 0;

        public MainFSM(ExitFunction exitFunction)
        {
            Exit = exitFunction;
            // Registers itself globally so other code can reach the state machine.
            g.mainFSM = this;
        }

        public void Initialize()
        {
	        TouchPanel.EnabledGestures = GestureType.Tap | GestureType.Flick | GestureType.FreeDrag | GestureType.Pinch;
        }

        //--------------------------------------

		public void LoadContent()
        {
            g.gameSpriteBatch = new SpriteBatch(g.GraphicsDevice);
            g.guiSpriteBatch = new SpriteBatch(g.GraphicsDevice);

			g.screenWidth = g.GraphicsDevice.PresentationParameters.BackBufferWidth;
			g.screenHeight = g.GraphicsDevice.PresentationParameters.BackBufferHeight;

			// The GUI space is fixed at 800x480, while the game space keeps height 480 and follows
			// the screen's aspect: 1920x1080 gives 480*1.777…+0.1, which truncates to 853.
			var aspectRatio = g.screenWidth/(double)g.screenHeight;
			g.guiWidth = 800;
			g.guiHeight = 480;
			g.gameWidth = (int)(480*aspectRatio + 0.1f);
			g.gameHeight = 480;

			g.tordeNoTime.setFrameLimitsInMilis(50,50);

		}

		//--------------------------------------

		public void UnloadContent()
		{
			g.Content.Unload();
		}

		//--------------------------------------

        void handleTimeCounter(TordeNoTime kgt)
		{
			// Whole minutes of total time: 125000 ms gives minute 2. A minute is added to both
			// counters each time this value changes.
			int currentMinute = kgt.totalMilis / (60 * 1000);
		
			if( (lastMinute != -1) && (lastMinute != currentMinute) )
					{
						g.stats.minutesPlayed++;
                        g.minutesPlayedThisSession++;
					}

			lastMinute = currentMinute;
		}

		//--------------------------------------

		public void initMainMenu(bool allowIntersticial = true )
		{
		    g.menuManager.clear();
		    g.menuManager.addMenu( new MenuMain() );
		    g.status = FSMStatus.FSM_MENU;
                
            g.inAppManager.refreshPurchasedItems();

		    // The up/down popup is shown once, and the flag keeps it from coming back.
		    if (!g.cfg.askedUpDown)
		    {
		        g.menuManager.replaceMenu(new MenuPopups(MenuPopupType.UpDownRequest));
		        g.cfg.askedUpDown = true;
		    }

		    if (allowIntersticial)
		    {
		        showInitialInterstitial();

		        // The counter was just raised by showInitialInterstitial, so the bonus check runs
		        // only on the first of those calls.
		        if (mainMenuInitializations <= 1)
		        {
		            BonusManager.checkAndShowBonus();
		        }
		    }

            TrackerManager.update(true);
		}

        public void restartOnlineMenu()
        {
            showInitialInterstitial();

            g.menuManager.clear();
            g.menuManager.addMenu(new MenuOnlineRoomEnd());

            g.status = FSMStatus.FSM_MENU;
        }

        public void restartMultiplayerMenu()
        {
            showInitialInterstitial();

            g.menuManager.clear();
            g.menuManager.addMenu(new MenuMain());

            // MenuMain is added first, with MenuWifiEndGame on top of it.
            MenuWifiEndGame menuEnd = new MenuWifiEndGame();
            g.menuManager.addMenu(menuEnd);

            g.status = FSMStatus.FSM_MENU;
        }

	    public void maybeShowRateUs()
	    {
	        if (canShowRateUs())
	            g.menuManager.addMenu(new MenuPopups(MenuPopupType.RateUs));
	    }

	    /// <summary>
	    /// Rate-us is allowed only when the player has not rated, has played at least 20 minutes
	    /// and has had at least 2 sessions.
	    /// </summary>
	    public bool canShowRateUs()
	    {
	        if (g.cfg.ratedUs)
	            return false;

	        if (g.stats.minutesPlayed < 20)
	            return false;

	        if( g.cfg.sessions < 2)
	            return false;

	        return true;
	    }

		//-----------------	

		public bool showInitialInterstitial()
		{
		    mainMenuInitializations++;

		    // Never on the first call: only in sessions 5, 10, 15 and 20, when the player has not
		    // rated and was not asked this session. The popup then takes the place of the ad and
		    // the method returns false.
		    if (mainMenuInitializations > 1 && g.cfg.sessions > 4 && (g.cfg.sessions % 5 == 0) && g.cfg.sessions <= 20 && (!g.cfg.ratedUs) && !g.askedToRateUsThisSession)
		    {
		        g.askedToRateUsThisSession = true;
                g.menuManager.addMenu(new MenuPopups(MenuPopupType.RateUs));
                return false;
		    }

            if (!g.cfg.noAdvertsPurchased )
            {
                if( g.intAdManager != null)
                {
                    bool displayed = g.intAdManager.maybeDisplayAd();

                    // Whether the first interstitial was displayed is tracked only once per
                    // instance.
                    if (mainMenuInitializations == 1)
                    {
                        TrackerManager.trackEvent("intad", displayed.ToString(), "");
                    }

                    return displayed;
                }
            }
            

            return false;
        }

		//-------------------

		public void initPlay()
		{
			// A touch still held from the menu is ignored until all fingers lift, and a collection
			// runs before gameplay starts.
			Control.disableTouchUntilFingersOut();
			System.GC.Collect();
			g.status = FSMStatus.FSM_PLAYING;
            TrackerManager.update(true);

            // Progress is sent only when updateMaxLevelReached reports a new maximum.
            if( GTools.updateMaxLevelReached())
            {
                TrackerManager.trackEvent("max_level_reached", g.cfg.maxLevelReached.ToString(), "");
                Networking.NetSend.sendProgress();
            }
		}

		//--------------------------------------

		void endLoadingStartMenu()
		{
            Networking.NetSend.hello();
            // initMainMenu sets FSM_MENU, so this runs once per FSM_LOAD_END.
            initMainMenu();
		}

		//--------------------------------------

		public void Update(TordeNoTime kgt)
		{
			// Reads g.tordeNoTime, which Draw sets from its own argument; the kgt parameter is not
			// used here.
			handleTimeCounter(g.tordeNoTime);

            // Recomputed each frame, mapping the 800x480 GUI space onto the full back buffer.
            CoordConv.setGUITransformationParameters(g.guiWidth, g.guiHeight, new Rectangle(0, 0, g.screenWidth, g.screenHeight));
            GestureManager.Update(g.tordeNoTime);

            Networking.NetTools.processInmenuMessages();
            TrackerManager.update(false);

            if (g.pad != null)
            {
                g.pad.update(g.tordeNoTime.secondsThisFrame);

                if (g.pad.buttonJustPressed(PadKey.Select) || g.pad.buttonJustPressed(PadKey.O))
                    g.backPressed = true;
            }

            if (g.ownAdsControl != null)
            {
                g.ownAdsControl.Update(g.tordeNoTime);
                return; //Si se estan mostrando adverts propios, no dejar que nada mas se mueva por debajo
            }

            // Ad and reward managers are not updated during initialization or loading.
            if (g.status != FSMStatus.FSM_INITIALIZE &&
                g.status != FSMStatus.FSM_LOAD_P1 && g.status != FSMStatus.FSM_LOAD_P2 && g.status != FSMStatus.FSM_LOAD_END)
            {
                if (g.dorrarenAdvertManager != null)
                    g.dorrarenAdvertManager.update(g.tordeNoTime, g.cfg.noAdvertsPurchased);
                if (g.intAdManager != null)
                    g.intAdManager.update(g.tordeNoTime, g.cfg.noAdvertsPurchased);

                if (g.rewardsManager != null)
                    g.rewardsManager.update((float) g.tordeNoTime.secondsThisFrame, g.cfg.noAdvertsPurchased);
            }

			switch (g.status)
			{
				case FSMStatus.FSM_LOAD_P1:
					Initialization.loadP1();
					loadingCoroutine = new Coroutine<bool>(ThreadLoading.secondLoadObject());
					g.status = FSMStatus.FSM_LOAD_P2;
					break;

				case FSMStatus.FSM_LOAD_END:
					endLoadingStartMenu();
					break;

                case FSMStatus.FSM_MENU:
                    g.menuManager.Update(g.tordeNoTime);

                    // If the menu stack empties, the main menu is rebuilt.
                    if (g.menuManager.getCurrentMenu() == null)
                        initMainMenu();

                    break;

				case FSMStatus.FSM_PLAYING:
                    Snippets.Profiler.startStopwatch(1);
					g.game.update(g.tordeNoTime);
                    Snippets.Profiler.stopStopwatch(1);
					break;
			}

            VibrationManager.update(g.tordeNoTime);
		}

		//-------------------

		void drawLoadingScreen()
		{
            GTools.beginGuiSpriteBatch(); 

            // The bar is 340 px wide, centred and 40 px below the screen centre. Red shows the
            // whole bar, and blue fills percentageLoaded/16 of it, so 8 fills 170 px.
            const int MARGINX = 340;

            if (MenuGfx.isAvailable())
                MenuMain.drawBackground();

            g.menuFont.print(g.guiSpriteBatch, g.guiWidth / 2, g.guiHeight / 2, g.tUP("loading"), PrintFlags.Centered);

            Rectangle rect = new Rectangle(g.guiWidth / 2 - MARGINX/2, g.guiHeight / 2+40, MARGINX, 32);

            RectangleDrawer.draw(g.guiSpriteBatch,rect, Color.Red, -1);

            if( percentageLoaded > 16)
                percentageLoaded = 16;

            rect.Width = MARGINX * percentageLoaded / 16;

            RectangleDrawer.draw(g.guiSpriteBatch,rect, Color.Blue, -1);

            g.guiSpriteBatch.End(); 
		}

        /// <summary>
        /// Returns true when loading may take its next step. It waits until the AdMob interstitial
        /// manager named "g" has fetched an ad or reported none, for at most 3.5 s of frame time in
        /// total. There is no wait before two steps have run, when ads were purchased, or when that
        /// manager is absent.
        /// </summary>
        bool delayWhenNoAdLoaded()
        {
            const float maxMaxMaxDelay = 3.5f;
            if (percentageLoaded < 2) //No empezar a contar si todavia no estamos mostrando contenido
                return true;

            if( g.cfg.noAdvertsPurchased )
                return true;

            AdmobIntManager intMgr = g.intAdManager.getManagerByShortName("g") as AdmobIntManager;
            if (intMgr == null)
                return true;

            FetchStatus status = intMgr.getFetchStatus();
            if (status == FetchStatus.Fetched || status == FetchStatus.NoAd)
            {
                return true;
            }

            currentDelayTime += (float)g.tordeNoTime.secondsThisFrame;
            if (currentDelayTime >= maxMaxMaxDelay)
            {
                return true;
            }

            return false;
        }

		public void Draw(TordeNoTime kgt)
		{
			// The frame's time is stored globally first, since Update and the rest of the code
			// read g.tordeNoTime.
			g.tordeNoTime = kgt;
			g.nFrames++;

            if (g.ownAdsControl != null)
            {
                g.ownAdsControl.Draw(g.tordeNoTime);
                return;
            }

			switch( g.status )
			{
				// Initialization runs inside the first Draw, then Update takes over with
				// FSM_LOAD_P1.
				case FSMStatus.FSM_INITIALIZE:
					Initialization.initialize();
					g.status = FSMStatus.FSM_LOAD_P1;
					break;

				case FSMStatus.FSM_LOAD_P1:
					drawLoadingScreen();
					break;

				case FSMStatus.FSM_LOAD_P2:
				    // While waiting for the ad, the loading screen is redrawn without stepping the
				    // coroutine.
				    if (!delayWhenNoAdLoaded())
				    {
				        drawLoadingScreen();
				        break;
				    }

				    // executeStep returns false once the coroutine is exhausted, so each frame
				    // runs one loading step and adds one to the bar.
				    bool loadingCoroutineFinished = !loadingCoroutine.executeStep();
					percentageLoaded++;

                    if (loadingCoroutineFinished)
					{
						g.status = FSMStatus.FSM_LOAD_END;
					}
					drawLoadingScreen();
					break;

				case FSMStatus.FSM_LOAD_END:	
					drawLoadingScreen();
					break;

                case FSMStatus.FSM_MENU:
					g.GraphicsDevice.Clear(new Color(0, 0, 0));
                    GTools.beginGuiSpriteBatch(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, DepthStencilState.None, RasterizerState.CullNone);
					g.menuManager.Draw(g.tordeNoTime);

                    if (g.pad != null && g.pad.isConnected())
                        MenuMain.drawMenuPad();

					g.guiSpriteBatch.End();
					break;

				case FSMStatus.FSM_PLAYING:
					g.game.draw(g.tordeNoTime);
					break;
			}

            // Adverts are drawn after the state's own drawing, so they appear on top.
            renderAdverts();
		}
        
        void drawDebugLog()
        {
            g.defaultFont.setScale(0.6f);
            // Each log line sits 12 px below the previous one, starting at (30, 30), at 0.6 scale.
            for (int i = 0; i < g.logText.Count; i++)
            {
                g.defaultFont.print(g.spriteBatch, 30, 30 + i * 12, g.logText[i], PrintFlags.Scale);
            }
        }

        void renderAdverts()
        {
            if (g.cfg.noAdvertsPurchased)
                return;

            if (g.dorrarenAdvertManager != null)
            {
                GTools.beginGuiSpriteBatch();
                g.dorrarenAdvertManager.draw(g.tordeNoTime, g.cfg.noAdvertsPurchased);
                g.guiSpriteBatch.End();
            }
        }

		/// <summary>
		/// Activation pauses the game and refreshes purchases. A tombstone saved while playing is
		/// erased, and the network thread is restarted if needed.
		/// </summary>
		public void OnActivated()
		{
			g.pauseMode = true;
            g.inAppManager.refreshPurchasedItems();

			//reset tombstone si estabamos jugando. Se restaurara despues
			if (g.status == FSMStatus.FSM_PLAYING)
				GameStorage.eraseTombstone();

			g.playerLog.addToLog("activ");
			g.gameIsDeactivated = false;
			g.framerateCalculator.reset();
            Networking.NetThread.restartIfNotRunning();

            BonusManager.OnActivated();
		}

		public void OnDeactivated()
		{
			// If the game is deactivated mid-play with no menu open, the in-game main menu is
			// opened before state is saved.
			if (g.status == FSMStatus.FSM_PLAYING )
			{
				if (g.partida.ingameMenu == IngameMenuType.NoMenu)
                {
					g.partida.ingameMenu = IngameMenuType.MainMenu;
                }
			}
			
			g.playerLog.addToLog("deact");
			g.playerLog.flush();

            BonusManager.OnDeactivated();
			saveGameStatus();
			g.gameIsDeactivated = true;
		}

        /// <summary>
        /// During play this pauses and writes a tombstone unless in ReportMode; in every state it
        /// then saves data and network thread data.
        /// </summary>
        public void saveGameStatus()
        {
            if (g.status == FSMStatus.FSM_PLAYING)
            {
                g.pauseMode = true;
                if (g.partida.ingameMenu != IngameMenuType.ReportMode)
                {
                    GameStorage.saveTombstone();
                }
            }

            GameStorage.saveData();
            GameStorage.saveNetworkThreadData();
        }

		//--------------------------------------

		public void OnExiting()
		{
			saveGameStatus();
			g.exitMode = true;
		}

		//--------------------------------------

		public void OnDeviceReset()
        {
            g.log("device reset");
			TrackerManager.trackEvent("device_reset", "device_reset");
			RectangleDrawer.createTexture(g.GraphicsDevice);

			// The empty loop drives the iterator to its end, so all custom model loading steps run
			// here at once.
			foreach (bool load in ThreadLoading.loadCustomModels())
			{
			}

			GC.Collect();
        }

		public static string getCrashAppString()
		{
		    return String.Format("status: {0}  , dif {1} lev {2},{3}", g.status, g.partida.dificultat, g.partida.nCity,
		        g.partida.nLevel);
		}

		public static string getTotalTimePlayed()
		{
			return String.Format("{0} min.", g.stats.minutesPlayed);
		}
	}
}
