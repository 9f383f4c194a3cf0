/*
 * Score Rush level picker. One page shows twenty level buttons in a 4 by 5 grid starting at
 * firstLevel, with page arrows and Back. Levels above maxLevelReached for the current difficulty
 * are locked, and the last level picked tilts. Paging replaces this menu with a new page, wrapping
 * within 0 to 199. It first redirects the outgoing buttons so they slide out opposite to where the
 * new page enters. A horizontal flick acts like an arrow press. Picking an unlocked level stores
 * it and starts play.
 */
using System;
using System.Collections.Generic;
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
	class MenuSelectLevel : Snippets.GenericMenu3.GenericMenu
	{
		/// <summary>
		/// Holds only the twenty level buttons, so their exit direction can change without touching
		/// the arrows or Back.
		/// </summary>
		List<LevelButtonWidget> levelWidgetList = new List<LevelButtonWidget>();
		int firstLevel;
		ButtonDirection buttonDir;
		public MenuSelectLevel(int firstLevel, ButtonDirection dir)
		{
			this.firstLevel = firstLevel;
			this.buttonDir = dir;
		}

		public override void Initialize()
		{
			LevelButtonWidget pickerWidget;
			float secsPerCol = 0.03f;
			int marginX = 110;
			int marginY = 90;

			widgetList.Clear();

			for (int i = 0; i<20; i++)
			{
				int level=firstLevel+i;
				// i = 6 gives column 2 and row 1, so x = 70 + 220 = 290 and y = 110 + 90 = 200.
				int x = 70+(i%4)*marginX;
				int y = 110+(i/4)*marginY;
				// A level equal to maxLevelReached is still unlocked, since only higher levels are
				// locked.
				bool isLocked = level > TordeNo.g.maxLevelReached[TordeNo.g.partida.dificultat];

				// The label is 1-based, so level 0 shows "1". updateControl subtracts 1 again.
				string txt = String.Format("{0}", level + 1);
                    
				string val;
				// A locked button carries an empty return value instead of its number.
				if (isLocked) val="";
				else val = txt;

				Vector2 mPos =new Vector2(x, y);
				// i / 4 is the row index, so each row of four enters together, 0.03 s after the
				// row above.
				pickerWidget = new LevelButtonWidget(txt, val, mPos, secsPerCol*(i/4), buttonDir);
				if (isLocked) pickerWidget.locked = true;
				if (level == TordeNo.g.lastLevelSelectedSR[TordeNo.g.partida.dificultat]) 
					pickerWidget.tilting=true;
				
				widgetList.Add(pickerWidget);
				levelWidgetList.Add(pickerWidget);
			} 
			//West
			pickerWidget = new LevelButtonWidget("<<", "<<", new Vector2(120,560), 0, buttonDir).setNoMovement();
			widgetList.Add(pickerWidget);
			//East
			pickerWidget = new LevelButtonWidget(">>", ">>", new Vector2(360,560), 0, buttonDir).setNoMovement();
			widgetList.Add(pickerWidget);
			WnbButtonWidget backWidget = new WnbButtonWidget("Back", "back", new Vector2(240, 640), 0).setNoMovement();
			widgetList.Add(backWidget);
		}

		public override void Update(float deltaTime)
		{
			base.Update(deltaTime);
			if (status == GenericMenuStatus.Stand) updateControl();
		}

		void setOutgoingLevelsDirection(ButtonDirection dir)
		{
			foreach(LevelButtonWidget w in levelWidgetList)
			{
				WidgetMovementStraight mov = w.movementOut as WidgetMovementStraight;
				w.setMovementOutDirection(mov.getStartPos(), dir, mov.getStartTime());


			}
		}

		void updateControl()
		{

			string retFlag = null;
			// Inside this loop g names the gesture sample. A leftward flick (Delta.X < -10) means
			// the next page and a rightward one the previous. If several flicks arrive, the last
			// one wins.
			foreach(GestureSample g in GestureManager.gestureList)
			{
				if (g.GestureType == GestureType.Flick)
				{
					if (g.Delta.X < -10) retFlag = ">>";
					if (g.Delta.X > 10) retFlag = "<<";

				}
			}

			bool ret;
			// A flick replaces widget input for this frame, so RtUpdate is not called then.
			if (retFlag==null) ret = MenuGenerator.RtUpdate(out retFlag);
				else ret = true;

			if (ret)
			{
				if (retFlag == "back")
				{
					g.backPressed = true;
				}
				else if (retFlag == ">>")
				{
					Sound.playSfx(Sound.accept);
					setOutgoingLevelsDirection(ButtonDirection.Right);
					// (180 + 20) % 200 = 0, so the last page wraps to the first.
					g.menuManager.replaceMenu( new MenuSelectLevel((firstLevel+20)%200,ButtonDirection.Left));
				}
				else if (retFlag == "<<")
				{
					Sound.playSfx(Sound.accept);
					setOutgoingLevelsDirection(ButtonDirection.Left);
					// Adding 200 keeps the value non-negative: (0 + 200 - 20) % 200 = 180.
					g.menuManager.replaceMenu( new MenuSelectLevel((firstLevel+200-20)%200,ButtonDirection.Right));

				}
				else
				{
					int lev = cpp.atoi (retFlag, -1);
					if (lev != -1)
					{
						// The 1-based button value goes back to a 0-based level for both the saved
						// choice and nLevel.
						g.lastLevelSelectedSR [g.partida.dificultat] = lev - 1;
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
