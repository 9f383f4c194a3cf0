/*
 * Initialize stores, for each city, whether Level.mapShips reports maps for its level 0. Update
 * reads the id of the pressed button, takes the city number after the "city" prefix, and shows a
 * popup or opens the level menu. renderOptions draws the same ids each frame: grey when the city
 * is locked or has no maps, and with a star count otherwise. A "back" button only sets the back
 * flag, so the back handling at the top of Update runs on the next frame.
 */
using Snippets;
using Microsoft.Xna.Framework;
using TordeNo.Gui;

namespace TordeNo.Menu
{
	//! The city screen: a city opens MenuLevel once the previous city has 10 stars and its maps exist.
	class MenuCities : GenericMenu
	{
		const int StarsToUnlock = 10;
		/// <summary>
		/// Indexed by the number parsed from the button id; filled once in Initialize.
		/// </summary>
		bool[] hasLevels = new bool[GameProgress.Cities];

		public override void Initialize()
		{
			for (int nCity = 0; nCity < hasLevels.Length; nCity++)
				hasLevels[nCity] = Level.mapShips(nCity, 0);
		}

		/// <summary>
		/// Sums the stars of every level of the city at the current difficulty; a city with no
		/// progress record counts 0.
		/// </summary>
		static float getCityStars(int nCity)
		{
			CityProgress cp = g.progress.getCityProgress(g.partida.dificultat, nCity);
			float stars = 0;
			if (cp != null)
			{
				for (int i = 0; i < GameProgress.LevelsPerCity; i++)
					stars += cp.stars[i];
			}
			return stars;
		}

		static bool isCityLocked(int nCity)
		{
			if (nCity == 0 || g.unlockAll || g.cfg.allUnlockedPurchased)
				return false;
			// For example, city 2 stays locked while city 1 has 9 stars in total, and opens at 10.
			return getCityStars(nCity - 1) < StarsToUnlock;
		}

		public override void Update(TordeNoTime gameTime)
		{
			if (g.backPressed)
			{
				g.backPressed = false;
				g.menuManager.back();
				Sound.playSfx(Sound.back);
			}

			string retVal;
			if (MenuGenerator.RtUpdate(out retVal))
			{
				if (retVal.StartsWith("city"))
				{
					// "city3" gives Substring(4) = "3", so nCity is 3.
					int nCity = cpp.atoi(retVal.Substring(4));
					Sound.playSfx(Sound.accept);
					// Missing maps are checked before the lock, so a city without maps shows
					// LevelNotDoneYet even when it is also locked.
					if (!hasLevels[nCity])
					{
						g.menuManager.addMenu(new MenuPopups(MenuPopupType.LevelNotDoneYet));
					}
					else if (isCityLocked(nCity))
					{
						g.menuManager.addMenu(new MenuPopups(MenuPopupType.MoreStarsNeeded));
					}
					else
					{
						g.partida.nCity = nCity;
						g.menuManager.addMenu(new MenuLevel());
					}
				}
				else if (retVal == "back")
				{
					g.backPressed = true;
				}
			}

			base.Update(gameTime);
		}

		void renderOptions()
		{
			int dy = 70;
			int y = 215;

			MenuGfx.addBackButton("back");

			for (int nCity = 0; nCity < GameProgress.Cities; nCity++)
			{
				// Cities 0 to 2 go in the left column and the rest in the right.
				int x = nCity < 3 ? g.guiWidth / 4 + 20 : 3 * g.guiWidth / 4 - 20;
				// Row is nCity % 3, so city 4 sits at 215 + 70 = 285.
				int by = y + dy * (nCity % 3);
				string id = string.Format("city{0}", nCity);
				string name = string.Format("{0} {1}", g.t("City"), nCity + 1);

				if (isCityLocked(nCity) || !hasLevels[nCity])
				{
					GrayOptionButton.drawButton(id, name, x, by);
				}
				else
				{
					OptionButton.drawButton(id, name, x, by);
					g.menuFont.setDefaultColor(Color.Yellow);
					// The star total is truncated to an int and shown against 5 per level.
					g.menuFont.print(g.spriteBatch, x + 126, by + 13, string.Format("{0}/{1}", (int)getCityStars(nCity), GameProgress.LevelsPerCity * 5), PrintFlags.Middle);
				}
			}
			// Puts the color back so later text is not drawn yellow.
			g.menuFont.setDefaultColor(Color.White);
		}

		public override void Draw(TordeNoTime gt)
		{
			MenuMain.drawBackground();
			GTools.drawMenuBase("Select city");

			MenuGenerator.RtDraw();

			renderOptions();

			IngameMenu.drawBottomInfo(0);
		}
	}
}
