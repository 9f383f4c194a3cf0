/*
 * Title menu and root of the menu stack. Update maps each button id to an action: starting the
 * tutorial or city selection, opening submenus with addMenu, store purchases, links out, or
 * handleEndOfGame on back. renderOptions decides which buttons exist from platform flags and
 * config, and Draw adds the score row and an invisible cash-zone button over the bottom info. Back
 * here does not pop a menu; it shows an interstitial ad or exits the program.
 */
using Snippets;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TordeNo.Gui;
using TordeNo.Networking;



namespace TordeNo.Menu
{
	class MenuMain : GenericMenu
	{
        bool pressedPlay = false;

		public override void Initialize()
		{
            // The stored default difficulty is copied into the match state each time this menu is
            // created.
            g.partida.dificultat = g.cfg.dificultatDefault;
		}

        public override void OnActivated(bool activatedWithBackButton)
        {
            base.OnActivated(activatedWithBackButton);
        }
    
        void handleEndOfGame()
        {
            // An ad is shown only if an ad manager exists, no-ads has not been bought and an ad is
            // ready; otherwise the program exits, where that is allowed.
            if (g.intAdManager != null && !g.cfg.noAdvertsPurchased && g.intAdManager.isAdAvailable())
            {
                g.intAdManager.displayAd(true);
            }
            else
            {
                if (pcfg.exitAllowed)
                {
                    g.mainFSM.Exit();
                }
            }
        }

		public override void Update(TordeNoTime gameTime)
		{
			if(g.backPressed)
			{
				g.backPressed = false;
				Sound.playSfx(Sound.back);
				handleEndOfGame();
			}

			string retVal;

			if (MenuGenerator.RtUpdate(out retVal))
			{
				switch (retVal)
				{
				case "play":
                    // The tracking event is sent only on the first play press for this MenuMain
                    // instance.
                    if (!pressedPlay)
                    {
                        pressedPlay = true;
                        TrackerManager.trackEvent("gameServ", g.gamesServices.IsSignedIn().ToString(), "");
                    }
                    g.partida.onlineGame = false;

                    Tutorial.currentIndex = 0;
                    // Until the tutorial is passed, outside rail mode, play starts the tutorial
                    // directly, using city -1 and level 0.
                    if (!g.cfg.tutorialPassed && !pcfg.railModeVersion)
                    {
                        g.partida.nCity = -1;
                        g.partida.nLevel = 0;
                        TrackerManager.trackEvent("tutorial", "tutorial", "start");
                        g.game.loadLevel();
                        g.mainFSM.initPlay();
                    }
                    else
                    {
                    	Sound.playSfx(Sound.accept);

                        // A saved tombstone game is offered through a popup before the city menu.
                        if(GameStorage.isTombstoneAvailable())
                        {
                            g.menuManager.addMenu(new MenuPopups(MenuPopupType.PlayTombstone));
                        }
                        else
                        {
                            g.menuManager.addMenu(new MenuCities());
                        }
                    }
					break;

                case "tombs":
                    Sound.playSfx(Sound.accept);
                    GameStorage.loadTombstone();

                    break;

                case "wifi":
                    Sound.playSfx(Sound.accept);
                    g.menuManager.addMenu(new MenuWifi());
                    // MenuEnterName is pushed after MenuWifi, so when the name is unset it is
                    // shown first, and closing it returns to the wifi menu.
                    if (Tools.isUnsetPlayerName(g.cfg.playerName))
                    {
                        g.menuManager.addMenu(new MenuEnterName());
                    }
                    break;

                case "freeGames":
                    Sound.playSfx(Sound.accept);

                    TrackerManager.trackEvent("gameClick", "moreGamesMainMenu", "");

                    Tools.openOurGames("freeGames_mainMenu", 19, g.cfg.onlineID, null);
                    break;

				case "removeAds":
					Sound.playSfx(Sound.accept);
					g.inAppManager.purchaseProduct("removeads.0");
					break;

				case "onligp":
					g.menuManager.addMenu(new MenuOnlineGooglePlay());
					Sound.playSfx(Sound.accept);
					break;

				case "options":
					g.menuManager.addMenu(new MenuOptions());
					Sound.playSfx(Sound.accept);
					break;

				case "totalScore":
					g.menuManager.addMenu(new MenuPopups(MenuPopupType.TotalScore));
					Sound.playSfx(Sound.accept);
					break;

				// Both "back" and "exit" set the flag, so the next Update runs handleEndOfGame.
				case "back":
					g.backPressed = true;
					break;

				case "exit":
					g.backPressed = true;
					break;
                    
				case "rate":
					Sound.playSfx(Sound.accept);
					Tools.rateGame("");
					break;

				case "shop2":
					Sound.playSfx(Sound.accept);
					g.menuManager.addMenu(new MenuInAppShop2());
					break;

				case "gamesServices":
					Sound.playSfx(Sound.accept);
					g.menuManager.addMenu(new MenuGamesServices());
					break;

				case "cashZone":
					Sound.playSfx(Sound.accept);

					g.menuManager.addMenu(new MenuInAppShop2());
					break;
				}
			}

			base.Update(gameTime);
		}


		void renderOptions(TordeNoTime gameTime)
		{
			int dy = 70;
			int x1,x2;
			int y = 190;

			if (pcfg.exitAllowed)
			{
				MenuGfx.addBackButton("back");
			}

			x1 = g.guiWidth / 4 + 20;
			x2 = 3 * g.guiWidth / 4 - 20;

			OptionButton.drawButton("play", "play", x1, y);
			OptionButton.drawButton("options", "options", x1, y+dy);
			OptionButton.drawButton("freeGames", "freeGames", x2, y + dy * 2, Color.White, 280);

            // The shop button appears only when in-app purchases are available, not everything is
            // unlocked, and in-app purchases are allowed by config.
            if (g.inAppManager.isAvailable && !g.cfg.allUnlockedPurchased && g.cfg.allowInApp_appLevel)
			{
				OptionButton.drawButton("shop2", "shop", x1, y + dy * 2);
			}

			OptionButton.drawButton("gamesServices", "Games Services", x2, y + dy, Color.White, 280);
            
			{ 
				// Local multiplayer is offered only outside rail mode, with wifi allowed and an
				// online id above zero.
				if (!pcfg.railModeVersion && g.cfg.wifiAllowed && g.cfg.onlineID > 0)
				{

					string wif = "Local multiplayer";

					OptionButton.drawButton("wifi", wif, x2, y, Color.White, 280);
				}
			}
		}

		public static void drawBackground()
		{
			Rectangle rect = new Rectangle(0, 0, g.guiWidth, g.guiHeight);
			Color col;
            col = new Color(110, 150, 240);
			// This overload draws at layer depth 0.99, which places it behind other sprites when
			// the sprite batch sorts by depth.
			g.spriteBatch.Draw(g.img.menuTexture, rect, MenuGfx.menuBackground, col, 0, Vector2.Zero, SpriteEffects.None, 0.99f);
		}

		public static void drawBackground(Color col)
		{
			g.spriteBatch.Draw(g.img.menuTexture, new Rectangle(0, 0, g.guiWidth, g.guiHeight), MenuGfx.menuBackground, col);
		}

		void drawScore(int x, int y)
		{
			int i;

			float score, total;

			g.progress.computeGameScore(out score, out total);

			// The score is scaled to five stars, e.g. 30 out of 60 gives 2.5, so stars 0 to 4 get
			// 2.5, 1.5, 0.5, -0.5 and -1.5 over the red base.
			float s = 5 * score / total;

			g.menuFont.print(g.spriteBatch, x, y + 10, "Total score:", PrintFlags.RightAlign);

			for (i = 0; i < 5; i++)
			{
				Rectangle rect = new Rectangle(x + i * 32, y, MenuGfx.star.Width, MenuGfx.star.Height);
				GTools.drawStar(rect, 1, new Color(128, 0, 0));//red
				GTools.drawStar(rect, s - i, Color.Yellow);
			}

			g.menuFont.print(g.spriteBatch, x + 170, y + 10, string.Format("{0}/{1}", (int)score, (int)total));
            // An invisible button over the whole score row opens the total score popup.
            InvisibleButton.place("totalScore", x - 150, y, 350, 36, false);
		}


		public static void drawMenuPad()
		{
		}

		override public void Draw(TordeNoTime gt)
		{
			drawBackground();

			GTools.drawMenuBase("Zombie Rail Shooter", -20);

			MenuGenerator.RtDraw();
			renderOptions(gt);

			Rectangle rect = IngameMenu.drawBottomInfo(2);
            // The bottom info area is made 20 pixels taller before the invisible cash-zone button
            // is placed over it.
            rect.Height += 20;
            InvisibleButton.place("cashZone", rect, false);

            if (!pcfg.railModeVersion)
            {
                drawScore(320, 128);
            }

		}
	}
}
