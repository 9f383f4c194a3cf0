/*
 * Difficulty check shown during play. It asks whether the game is too easy or too hard and offers
 * "harder" only below 4 and "easier" only above 0, which keeps dificultat within 0 to 4. Every
 * choice tracks the answer with the resulting difficulty and then calls continueLevel.
 * continueLevel shows the current difficulty in a message box, grants one extra life, reloads the
 * level and sets the game status to playing.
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
	class MenuTooEasy : Snippets.GenericMenu3.GenericMenu
	{
		public override void Initialize()
		{
			WnbButtonWidget wnbWidget;
			float elementDelay = 0.05f; //segons
			float posButtonY = 300;
			float marginButton = 100;

			int numVisible = 0;

			widgetList.Clear();
			int posX = 240;

			// At difficulty 4 only "easier" and "It's OK" appear, and OK moves up to slot 1.
			if (TordeNo.g.partida.dificultat < 4) 
			{
				wnbWidget = new WnbButtonWidget("Too easy. Make it harder", "harder", new Vector2(posX, posButtonY + marginButton * numVisible),
				                                elementDelay * numVisible);
				wnbWidget.setSize(new Vector2(400,64));
				widgetList.Add(wnbWidget);
				numVisible++;
			}
			if (TordeNo.g.partida.dificultat > 0) 
			{
				wnbWidget = new WnbButtonWidget("Too hard. Make it easier", "easier", new Vector2(posX, posButtonY + marginButton * numVisible),
					elementDelay * numVisible);
				wnbWidget.setSize(new Vector2(400,64));
				widgetList.Add(wnbWidget);
				numVisible++;
			}

			// numVisible counts the buttons added, so OK always sits directly below the last one
			// shown.
			wnbWidget = new WnbButtonWidget("It's OK", "ok", new Vector2(posX, posButtonY + marginButton * numVisible), elementDelay * numVisible);
			widgetList.Add(wnbWidget);
			numVisible++;


		}

		public override void Update(float deltaTime)
		{
			base.Update(deltaTime);
			if (status == GenericMenuStatus.Stand) updateControl();
		}

		void continueLevel()
		{
			// Indexed by dificultat, which the button conditions keep within 0 to 4.
			String[] lev = { "Very easy", "Easy", "Normal", "Hard", "Very Hard" };
			Tools.asyncMessageBox("", String.Format("Now you're playing '{0} level'", lev[g.partida.dificultat]));
			// One extra life is granted on every answer, including "It's OK".
			g.partida.lives++;

			g.game.loadLevel();
			// Play resumes by setting g.status directly.
			g.status = FSMStatus.FSM_PLAYING;

		}

		void updateControl()
		{

			string retFlag;
			bool ret;
			ret = MenuGenerator.RtUpdate(out retFlag);
			if (ret)
			{
				switch(retFlag)
				{
				case"easier": 
					Sound.playSfx(Sound.accept);

					// The change happens before tracking, so the event reports the new difficulty.
					g.partida.dificultat--;
					TrackerManager.trackEvent("changeDif", "easier", "newdif "+g.partida.dificultat);
					continueLevel(); 
					break;
				case "harder":
					Sound.playSfx(Sound.accept);
					g.partida.dificultat++;
					TrackerManager.trackEvent("changeDif", "harder", "newdif "+g.partida.dificultat);
					continueLevel();
					break;
				case "ok":
					Sound.playSfx(Sound.accept);
					// Only "It's OK" clears firstGame.
					g.cfg.firstGame = false;
					TrackerManager.trackEvent("changeDif", "ok", "newdif "+g.partida.dificultat);
					continueLevel();
					break;
				}
			}

		}

		public override void Draw(TordeNoTime gameTime)
		{
			PrintFlags printFlags = PrintFlags.Centered | PrintFlags.VCentered;
			MenuGenerator.RtDraw();

			for (int i = 0; i < widgetList.Count; i++)
				widgetList[i].Draw(g.spriteBatch);

			int ypos = 100;
			Rectangle rect = new Rectangle(0, ypos, 480, 120);
			// A half-opaque grey banner 480 wide from y = 100 to 220, with the text centred at
			// (240, 150).
			RectangleDrawer.draw(g.spriteBatch, rect, new Color(192, 192, 192, 192), -1);
			g.defaultFont.withScale(0.8f).print(g.spriteBatch, 240, 150, "Checking difficulty...", printFlags);
		}
	}
}
