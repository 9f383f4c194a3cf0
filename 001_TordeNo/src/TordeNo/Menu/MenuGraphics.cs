/*
 * Graphics settings screen. Update changes the blood mode, the extra-blood flag and the on-screen
 * control visibility stored in g.cfg, and renderOptions turns each stored value into a button
 * label.
 */
using Snippets;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TordeNo.Gui;

namespace TordeNo.Menu
{
	class MenuGraphics : GenericMenu
	{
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
				case "blood":
                    // Each press steps the blood mode through 0, 1 and 2 and wraps back to 0;
                    // renderOptions shows these as green, red and no blood.
                    g.cfg.bloodMode = (g.cfg.bloodMode + 1) % 3;
					Sound.playSfx(Sound.accept);
					break;

                case "extraBlood":
                    g.cfg.extraBlood = !g.cfg.extraBlood;
                    Sound.playSfx(Sound.accept);
                    break;

				case "showCtrl":
                    // Same three-step cycle: 0 shows YES, 1 shows "1/2", 2 shows NO.
                    g.cfg.showControls = (g.cfg.showControls + 1) % 3;
					Sound.playSfx(Sound.accept);
					break;

				case "back":

					g.backPressed = true;
					break;
				}
			}

			base.Update(gameTime);
		}

		void renderOptions(TordeNoTime gameTime)
		{
			int i = 0;
			int dy = 70;
			int y = 190;


			MenuGfx.addBackButton("back");

            // A blood mode outside 0 to 2 leaves the label empty.
            string blo = "";
            switch (g.cfg.bloodMode)
            {
                case 0:
                    blo = Lang.getText("greenBlood");
                    break;

                case 1:
                    blo = Lang.getText("redBlood");
                    break;

                case 2:
                    blo = Lang.getText("noBlood");
                    break;
            }

            OptionButton.drawExpandedButton("blood", blo, g.guiWidth / 2, y + dy * i++, 320);
            OptionButton.drawExpandedButton("extraBlood", Lang.getText("extraBlood") + ": " + (g.cfg.extraBlood ? g.YES : g.NO), g.guiWidth / 2, y + dy * i++, 320);

            string comm = Lang.getText("showControls") + " : ";
            switch (g.cfg.showControls)
            {
                case 0: comm += g.YES; break;
                case 1: comm += "1/2"; break;
                case 2: comm += g.NO; break;
            }
            // The controls row is not drawn in the rail-mode build; it is the last row, so hiding
            // it moves no other button.
            if (!pcfg.railModeVersion)
            {
                OptionButton.drawExpandedButton("showCtrl", comm, g.guiWidth / 2, y + dy * i++, 320);
            }

		}

		public override void Draw(TordeNoTime gt) {
			MenuMain.drawBackground();
			GTools.drawMenuBase("Graphics");

			MenuGenerator.RtDraw();
			renderOptions(gt);
		}
	}
}
