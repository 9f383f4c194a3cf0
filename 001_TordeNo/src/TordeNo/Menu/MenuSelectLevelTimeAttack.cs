/*
 * Time Attack level picker. Each page has ten buttons in 2 columns by 5 rows, and each button
 * covers five levels starting at firstLevel + i * 5. A page therefore spans 50 levels, and four
 * pages cover 0 to 199. An unlocked button returns its first level, 1-based. Choosing it stores
 * lastLevelSelectedTA and starts play. The arrows replace the menu with the next or previous page,
 * wrapping around.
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
	class MenuSelectLevelTimeAttack : Snippets.GenericMenu3.GenericMenu
	{
		int firstLevel;
		public MenuSelectLevelTimeAttack(int firstLevel)
		{
			this.firstLevel = firstLevel;
		}
		
		public override void Initialize()
		{
			WnbButtonWidget pickerWidget;
			float secsPerCol = 0.03f;
			int marginX = 210;
			int marginY =  100;

			widgetList.Clear();

			for (int i = 0; i<10; i++)
			{
				// On the page starting at 50, i = 3 gives level 65, labelled "66-70", at x = 130 +
				// 210 = 340 and y = 140 + 100 = 240.
				int level=firstLevel+i*5;
				int x = 130+(i%2)*marginX;
				int y = 140+(i/2)*marginY;
				// Only the first level of the group is compared with maxLevelReachedTimeAttack, so
				// a group unlocks once that level is reached.
				bool isLocked = level > TordeNo.g.maxLevelReachedTimeAttack;
				string txt;
				string val;
				txt = String.Format("{0}-{1}", level + 1, level+5);
				// Only an unlocked group gets a value, so only it can start play.
				if (!isLocked) val =String.Format("{0}", level + 1);
				else val = "";

				Vector2 mPos =new Vector2(x, y);
				pickerWidget = new WnbButtonWidget(txt, val, mPos, secsPerCol*(i/4)).setSize(new Vector2(170,64));
				if (isLocked) pickerWidget.locked = true;
				
				widgetList.Add(pickerWidget);
			} 
			LevelButtonWidget arrowWidget;
			//West
			arrowWidget = new LevelButtonWidget("<<", "<<", new Vector2(120,640), 0, ButtonDirection.Left).setNoMovement();
			widgetList.Add(arrowWidget);
			//East
			arrowWidget = new LevelButtonWidget(">>", ">>", new Vector2(360,640), 0, ButtonDirection.Left).setNoMovement();
			widgetList.Add(arrowWidget);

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
				if (retFlag == ">>")
				{
					Sound.playSfx(Sound.accept);
					// (150 + 50) % 200 = 0, so the last page wraps to the first.
					g.menuManager.replaceMenu( new MenuSelectLevelTimeAttack((firstLevel+50)%200));

				}
				else if (retFlag == "<<")
				{
					Sound.playSfx(Sound.accept);
					// Adding 200 before subtracting 50 keeps the result non-negative: (0 + 150) %
					// 200 = 150.
					g.menuManager.replaceMenu( new MenuSelectLevelTimeAttack((firstLevel+200-50)%200));

				}
				else
				{
					int lev = cpp.atoi(retFlag, -1);
					if (lev != -1) 
					{
						g.lastLevelSelectedTA = lev - 1;
						Sound.playSfx (Sound.accept);
						g.partida.nLevel = lev - 1;
						g.game.loadLevel();
						g.mainFSM.initPlay();
					} 
					else 
					{
						Sound.playSfx (Sound.back);
					}
				}
			}

			// There is no Back button here, but a backPressed flag set elsewhere still closes the
			// menu.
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
