/*
 * Builds a difficulty picker of five level buttons plus Back and acts on the one chosen. Each
 * button returns "dif_" followed by its index. A choice stores that index as the game's difficulty
 * and logs it. It then either starts level 0 at once, when the difficulty has no progress yet, or
 * opens the level picker on the page of twenty holding the last level picked. Input is read only
 * while the menu status is Stand, and both Back and the shared backPressed flag close the menu.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;

using Snippets;
using Snippets.GenericMenu3;


namespace TordeNo.Menu
{
	class MenuDificultat : Snippets.GenericMenu3.GenericMenu
	{
		public override void Initialize()
		{
			WnbButtonWidget wnbWidget;
			float elementDelay = 0.05f; //segons
			float posButtonY = 170;
			float marginButton = 80;
			int posX = 240;

			string[] lev = { "Very easy", "Easy", "Normal", "Hard", "Very Hard" };

			widgetList.Clear();

			for (int i = 0; i < lev.Length; i++)
			{
				string levelName = String.Format("dif_{0}", i);
				wnbWidget = new WnbButtonWidget(lev[i], levelName, new Vector2(posX, posButtonY + marginButton * i), elementDelay * i);
				widgetList.Add(wnbWidget);
			}

			// Back uses slot 6 rather than 5, which leaves a gap below the five levels (y = 170 +
			// 80 * 6 = 650).
			wnbWidget = new WnbButtonWidget("Back", "back", new Vector2(posX, posButtonY + marginButton*6), elementDelay * 6);
			widgetList.Add(wnbWidget);
		}

		public override void Update(float deltaTime)
		{
			base.Update(deltaTime);
			if (status == GenericMenuStatus.Stand) updateControl();
		}

		void updateControl()
		{
			string retFlag;
			bool ret;
			ret = MenuGenerator.RtUpdate(out retFlag);
			if (ret)
			{
				if (retFlag == "back")
				{
					g.backPressed = true;
				}
				else if (retFlag.StartsWith("dif_"))
				{
					Sound.playSfx(Sound.accept);
					// Substring(4) strips the "dif_" prefix, so "dif_3" leaves "3" to parse as
					// difficulty 3.
					int dif = cpp.atoi(retFlag.Substring(4), 1);
					g.partida.dificultat = dif;
					g.playerLog.addToLog("dif", dif.ToString(), null);
					int levelMenu = g.lastLevelSelectedSR[g.partida.dificultat];
					// With no level reached at this difficulty, the level picker is skipped and
					// play starts directly at level 0.
					if (g.maxLevelReached[g.partida.dificultat] == 0)
					{
						Sound.playSfx(Sound.accept);
						g.partida.nLevel = 0;
						g.game.loadLevel();
						g.mainFSM.initPlay();
					}
					else
					{
						// levelMenu / 20 * 20 rounds down to a page start: 57 gives 40. A stored
						// 199 gives page 180, the last page, since MenuSelectLevel wraps pages at
						// 200.
						if (levelMenu == 200) levelMenu--;
						g.menuManager.addMenu(new MenuSelectLevel(levelMenu/20 * 20, ButtonDirection.Right));
					}
				}

			}

			// This is checked outside the selection block, so a backPressed flag set by other code
			// also closes the menu with the back sound.
			if (g.backPressed)
			{
				g.backPressed = false;
				Sound.playSfx(Sound.back);
				g.menuManager.back();
			}
		}

		public override void Draw(TordeNoTime gameTime)
		{
			MenuGenerator.RtDraw();

			for (int i = 0; i < widgetList.Count; i++)
				widgetList[i].Draw(g.spriteBatch);
		}
	}
}
