/*
 * Game settings screen with a single toggle for ammo and health warnings. Update flips that
 * setting and counts the toggles; Draw prints the anonymous user id once the count passes seven.
 */
using Snippets;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TordeNo.Gui;

namespace TordeNo.Menu
{
	class MenuGameConfig : GenericMenu
	{
        /// <summary>
        /// Counts presses of the warnings toggle during this menu's life, and is reset only when a
        /// new MenuGameConfig is created.
        /// </summary>
        int touchCount = 0;

		public override void Initialize() {
		}

		public override void Update(TordeNoTime gameTime)
		{
			if (g.backPressed)
			{
				Sound.playSfx(Sound.back);
				g.backPressed = false;
				g.menuManager.back();
			}

			string retVal;
			if (MenuGenerator.RtUpdate(out retVal))
			{
				switch (retVal)
				{
				case "warnings":
					g.cfg.showAmmoHealthWarnings = !g.cfg.showAmmoHealthWarnings;
					Sound.playSfx(Sound.accept);
                    touchCount++;
					break;

				case "back":

					g.backPressed = true;
					break;
				}
			}

			base.Update(gameTime);
		}

		string getDiffString(int val)
		{
			switch (val)
			{
			case 0:
				return "LOW";
			case 1:
				return "MID";
			case 2:
				return "HIGH";
			}

			return "";
		}

		void renderOptions(TordeNoTime gameTime)
		{
			int i = 0;
			int dy = 60;
			int y = 190;
			string s;

			MenuGfx.addBackButton("back");

			// The format puts the label first and the value second, e.g. the ammoWarnings text, a
			// colon, then the YES or NO text.
			s = string.Format("{1}: {0}", g.cfg.showAmmoHealthWarnings ? g.YES : g.NO, g.t("ammoWarnings"));
            OptionButton.drawExpandedButton("warnings", s, g.guiWidth / 2, y + dy * i++, 480);
		}

		public override void Draw(TordeNoTime gt) 
        {
			MenuMain.drawBackground();
			GTools.drawMenuBase("Game");

			MenuGenerator.RtDraw();
			renderOptions(gt);

            // On the eighth press, and every press after it, the anonymous user id is printed in
            // the bottom-left corner.
            if (touchCount > 7)
            {
                g.defaultFont.print(g.spriteBatch, 0, g.guiHeight - 24, g.anonymousUserId);
            }
		}
	}
}
