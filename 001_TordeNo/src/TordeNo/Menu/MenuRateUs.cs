/*
 * Rating prompt with Rate and No buttons, drawn under a RateUsWidget placed near the top. Rate
 * calls Tools.rateGame, closes the menu, tracks the answer and sets g.cfg.ratedUs. No or Back
 * track a refusal and close through the backPressed flag. The neverAgain flag is handled the same
 * way as Rate. Every update while the menu is standing sets timestampLastAskForRate to the current
 * time.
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
	class MenuRateUs : Snippets.GenericMenu3.GenericMenu
	{
		public override void Initialize()
		{
			WnbButtonWidget wnbWidget;
			float posButtonY = 400;
			float marginButton = 100;
			float elementDelay = 0.05f; //segons

			widgetList.Clear();
			int posX = 240;

			wnbWidget = new WnbButtonWidget("Rate", "yes", new Vector2(posX, posButtonY + marginButton * 0), elementDelay * 0);
			widgetList.Add(wnbWidget);
			wnbWidget = new WnbButtonWidget("No", "no", new Vector2(posX, posButtonY + marginButton * 1), elementDelay * 1);
			widgetList.Add(wnbWidget);

			// The widget list is drawn in order, so this widget is drawn after the two buttons.
			wnbWidget = new RateUsWidget(new Vector2(posX, 130),elementDelay);
			widgetList.Add(wnbWidget);
		}

		public override void Update(float deltaTime)
		{
			base.Update(deltaTime);
			if (status == GenericMenuStatus.Stand) updateControl();
		}

		void updateControl()
		{
			// This is rewritten on every Stand frame, so it ends up holding the last moment the
			// prompt was shown, not when it opened.
			g.timestampLastAskForRate = DateTime.Now;
			string retFlag;
			bool ret;
			ret = MenuGenerator.RtUpdate(out retFlag);
			if (ret)
			{
				switch(retFlag)
				{
				case"yes": 
					Sound.playSfx(Sound.accept);
					Tools.rateGame("");
					// Closes the menu directly rather than through backPressed, so the back sound
					// does not play.
					g.menuManager.back();
					TrackerManager.trackEvent("rate", "yes", "");
					g.cfg.ratedUs = true;
					break;
				case"no": 
				case "back":
					g.backPressed = true;
					TrackerManager.trackEvent("rate", "no", "");
					break;
				case "neverAgain":
					Sound.playSfx(Sound.accept);
					Tools.rateGame("");
					g.menuManager.back();
					TrackerManager.trackEvent("rate", "never", "");
					g.cfg.ratedUs = true;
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
