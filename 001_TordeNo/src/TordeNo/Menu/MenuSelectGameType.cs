/*
 * Game-mode picker with Score Rush, Time Attack and Back. Each mode button returns its own label,
 * which the switch then matches. Score Rush opens the difficulty menu and sets the mode. Time
 * Attack fixes the difficulty at 2, sets the mode and opens the Time Attack level picker at level
 * 0.
 */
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
	class MenuSelectGameType : Snippets.GenericMenu3.GenericMenu
	{
		public override void Initialize()
		{
			WnbButtonWidget wnbWidget;
			float elementDelay = 0.05f; //segons
			float posButtonY = 230;
			float marginButton = 80;

			string[] mode = { "Score Rush", "Time Attack" };

			widgetList.Clear();

			int posX = 240;
			for (int i = 0; i < mode.Length; i++)
			{
				// The label doubles as the return flag, so renaming a mode also requires changing
				// its case in updateControl.
				wnbWidget = new WnbButtonWidget(mode[i], mode[i], new Vector2(posX, posButtonY + marginButton * i), elementDelay * i);
				widgetList.Add(wnbWidget);
			}

			// Back uses slot 4, which leaves slots 2 and 3 empty (y = 230 + 80 * 4 = 550).
			wnbWidget = new WnbButtonWidget("Back", "back", new Vector2(posX, posButtonY + marginButton*4), elementDelay * 4);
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
				switch (retFlag)
				{
				case "back":
					g.backPressed = true;
					break;
				case "Score Rush":
					Sound.playSfx(Sound.accept);
					g.menuManager.addMenu(new MenuDificultat());
					g.gameMode = GameMode.ScoreRush;
					break;
				case "Time Attack":
					Sound.playSfx(Sound.accept);
					// Time Attack always plays at difficulty index 2, the third entry of the
					// difficulty list.
					g.partida.dificultat= 2;
					g.gameMode = GameMode.TimeAttack;
					// The picker starts on its first page, levels 0 to 49.
					g.menuManager.addMenu(new MenuSelectLevelTimeAttack(0));
					break;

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
