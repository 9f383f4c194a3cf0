using System;
using Snippets;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TordeNo.Gui;
using Snippets.Achievements;

namespace TordeNo.Menu
{
	class MenuPreStart : GenericMenu
	{
		public override void Initialize()
		{
            if (g.partida.nCity == 0 && g.partida.nLevel == 0 && g.stats.offlineGamesPlayed == 0)
            {
                g.menuManager.addMenu(new MenuPopups(MenuPopupType.History0));
            }
		}

        public override void Update(TordeNoTime gameTime)
        {
			if (g.backPressed)
			{
                g.menuManager.back();
				Sound.playSfx(Sound.back);
                g.backPressed = false;
			}

			string retVal;

			if (MenuGenerator.RtUpdate(out retVal))
			{
                Sound.playSfx(Sound.accept);

                switch (retVal)
                {
                	case "play":
						g.menuManager.addMenu(new MenuPreStart());
                        g.game.loadLevel();
                        g.mainFSM.initPlay();

                        break;

                    case "back":
                        g.backPressed = true;
                        break;

                    default:
                        if (retVal.StartsWith("purchase_"))
                        {
                            IngameMenuPopup.processPurchaseInApp(retVal);
                        }
						break;
                }
			}
			base.Update(gameTime);
		}

		void renderOptions(TordeNoTime gameTime)
		{
			CityProgress cp = TordeNo.g.progress.getCityProgress(TordeNo.g.partida.dificultat, TordeNo.g.partida.nCity);

			int nLevel = TordeNo.g.partida.nLevel;

            InGameIcon pj = getPlayerIcon();
			if (pj!=null)
			{
                GTools.drawPlayerCardInside((float)g.guiWidth / 4, 190, pj);
			}

            if (cp == null || cp.isLevelLocked(nLevel))
            {
                OptionButton.drawButton("play", "level locked", g.guiWidth / 2, 428, Color.White, 120);
            }
            else
            {
                #if __ANDROID__
                    OptionButton.drawButton("play", "start online game", g.guiWidth / 2, 428 - 32, Color.White, 185);
                    OptionButton.drawButton("play", Lang.getText("playMenuPlay"), g.guiWidth / 2, 428 + 32, Color.White, 150);
                #else
                    OptionButton.drawButton("play", Lang.getText("playMenuPlay"), g.guiWidth / 2, 428, Color.White, 150);
                #endif
            }
		}

		public override void Draw(TordeNoTime gt) 
		{
			MenuMain.drawBackground();

			g.infoScore.song.update(); // Start menu song (Sounds)

			MenuGenerator.RtDraw();
			renderOptions(gt);

		}

        public static void drawPlayerInfo(TordeNoTime gameTime, int xIni, int yIni, int width, int height, int nPlayers, int nPlayer, int nSyncState, string forcedTime, int playerTurn)
        {
            Vector2 offset = new Vector2(0, 0);

            if (width == 0)
            {
                width = 280;
                height = 140;
                offset = new Vector2(80, 190 - 70);
            }

			Color maskCol = new Color(0, 106, 127);
            Rectangle r = new Rectangle(xIni, yIni + height * nPlayer, width, height);
            g.spriteBatch.Draw(g.img.menuTexture, new Rectangle((int)(r.X + offset.X), (int)(r.Y + offset.Y), 160, 30), MenuGfx.titleSurvival, maskCol);
            g.spriteBatch.DrawString(g.smallFont.sprFont, g.currentMode, new Vector2((int)(r.X + offset.X + 85), (int)(r.Y + offset.Y + 8)), maskCol);

			String s = string.Format(Lang.getText("MenuPlayerInfoPlayer"), nPlayer + 1);

			if (nSyncState == (int)SyncState.TimeFixed)
			{
				s = string.Format(Lang.getText("MenuPlayerInfFinalScore"), nPlayer + 1);
			}

			g.smallFont.print(g.spriteBatch, r.X + offset.X, r.Y + offset.Y + 16, s);
            if (g.gamesServices.IsSignedIn())
            {
                PlayerData pd;
                g.inGameSharedData.playersInfo.TryGetValue(g.inGameSharedData.nArrayPlayersToConnecPlayer[nPlayer], out pd);

                if (pd != null)
                {
                    s = pd.userIdDisplayName;
                }
            }
            else
            {
                s = g.cfg.playerName;
            }
            g.smallFont.print(g.spriteBatch, (int)(r.X + offset.X + 8), (int)(r.Y + offset.Y + 48), s);

			switch (nSyncState)
			{
			case (int)SyncState.UserPending:
				s = "";
				break;

			case (int)SyncState.Failed:
				s = Lang.getText("MenuPlayerInfoError");
				break;

			case (int)SyncState.Synching:
				s = Lang.getText("MenuPlayerInfSyncing");
				break;

			case (int)SyncState.TimeUnknown:
				s = Lang.getText("MenuPlayerInfWaitStart");
				break;

			case (int)SyncState.TimeFixed:

				s = "";

				if (forcedTime != "")
				{
					s = string.Format(Lang.getText("MenuPlayerInfTime"), forcedTime);
				}

				break;

			default:
				s = "Unknown state";
				break;
			}

            if (s != "")
            {
                g.smallFont.print(g.spriteBatch, (int)(r.X + offset.X + 8), (int)(r.Y + offset.Y + 60), s);
            }
        }
	}
}
