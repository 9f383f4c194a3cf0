/*
 * Level selection grid for the current city and difficulty. renderOptions draws six level buttons
 * with star ratings, using the city's progress to lock them. Update turns a chosen "levelN" id
 * into g.partida.nLevel, then either opens the pre-start menu, shows the first-game story popup,
 * or loads and starts the level directly.
 */
using System;
using Snippets;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TordeNo.Gui;

namespace TordeNo.Menu
{
	class MenuLevel : GenericMenu
	{
		public override void Initialize() {
		}

		public override void Update(TordeNoTime gameTime)
		{
			if (g.backPressed)
			{
				g.backPressed = false;
				g.menuManager.back();
				Sound.playSfx(Sound.back);
			}
			
			String retVal;
			if (MenuGenerator.RtUpdate(out retVal))
			{
				if (retVal.StartsWith("level"))
				{
					Sound.playSfx(Sound.accept);
					// The id is "level" followed by the index, so "level3" gives Substring(5) =
					// "3" and nLevel = 3.
					int nLevel = cpp.atoi(retVal.Substring(5));
					if (!Level.mapShips(g.partida.nCity, nLevel))
					{
						g.menuManager.addMenu(new MenuPopups(MenuPopupType.LevelNotDoneYet));
						return;
					}
					g.partida.nLevel = nLevel;
					// When in-app purchases are available, MenuPreStart is pushed and starts the
					// level itself when the player picks play.
					if (g.inAppManager.isAvailable)
					{
						g.menuManager.addMenu(new MenuPreStart());
					}

                    // A first game (city 0, level 0, no offline games yet) shows the story popup
                    // on top of whatever was pushed and returns without loading.
                    if (g.partida.nCity == 0 && g.partida.nLevel == 0 && g.stats.offlineGamesPlayed == 0)
                    {
                       g.menuManager.addMenu(new MenuPopups(MenuPopupType.History0));
                       return;
                    }
					else if (!g.inAppManager.isAvailable)
					{
						g.game.loadLevel();
						g.mainFSM.initPlay();
					}

				}
				else if (retVal == "back")
				{
					g.backPressed = true;
				}
			}

			base.Update(gameTime);
		}

		void renderOptions(TordeNoTime gameTime)
		{
			int col,fila;
			int dy = 70;
			int y = 215;

			MenuGfx.addBackButton("back");

			CityProgress cp = TordeNo.g.progress.getCityProgress(TordeNo.g.partida.dificultat, TordeNo.g.partida.nCity);
			// With no stored progress, a fresh CityProgress is used for locking and stars.
			if(cp==null)
			{
				cp = new CityProgress();
			}

			for (fila = 0; fila < 3; fila++)
			{
				
				for (col = 0; col < 2; col++)
				{
					int x;
					int nLev;
					int i;

					if(col==0)
					{
						x = TordeNo.g.guiWidth / 4 + 20;
					}
					else
					{
						x = 3 * TordeNo.g.guiWidth / 4 - 20;
					}

					// Levels fill columns first: the left column shows 0, 1, 2 and the right 3, 4,
					// 5, labelled B1 to B6.
					nLev = fila + col * 3;


					string colMask = string.Format("B{0}", nLev + 1);
					string text = string.Format("level{0}", nLev);
					if (cp.isLevelLocked(nLev))
					{
						// Locked levels get a gray button with an empty id, so they can never
						// return a "level" id.
						GrayOptionButton.drawButton("", "", x, y + dy * fila, Color.White);
						text = "?";
					}
					else
					{
						OptionButton.drawButton(text, "", x, y + dy * fila, Color.White);
					}

	
					for(i=0;i<5;i++)
					{
						Rectangle rect = new Rectangle(x-70 + i*36, y+dy*fila+3, MenuGfx.star.Width, MenuGfx.star.Height);
						if (cp.isLevelLocked(nLev))
						{
							GTools.drawStar(rect, 1, new Color(0, 0, 0, 32));
						}
						else
						{
							GTools.drawStar(rect, 1, new Color(128, 0, 0));
							// The amount passed drops by one per star: with 3 stars earned, stars
							// 0 to 4 get 3, 2, 1, 0 and -1 over the red base.
							GTools.drawStar(rect, cp.stars[nLev] - i, Color.Yellow);
						}
					}

					TordeNo.g.menuFont.print(TordeNo.g.spriteBatch, x - 92, y + dy * fila + 13, colMask, PrintFlags.RightAlign | PrintFlags.Middle);
				}
			}
			TordeNo.g.menuFont.setDefaultColor(Color.White);

		}


		public override void Draw(TordeNoTime gt) 
		{
			MenuMain.drawBackground();
			GTools.drawMenuBase("selectBasement");

			MenuGenerator.RtDraw();

			renderOptions(gt);

			IngameMenu.drawBottomInfo(0);
		}

	}

}
