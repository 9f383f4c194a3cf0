/*
 * Update changes the setting whose button was pressed, and renderOptions redraws every button each
 * frame from the current values, so a change shows on the next draw. The sensitivities are stored
 * from 0 and shown from 1. The vibration toggle is also passed on to VibrationManager at once.
 */
using Snippets;
using Microsoft.Xna.Framework;
using TordeNo.Gui;

namespace TordeNo.Menu
{
	//! The control settings that Control reads: turning sensitivity, up/down aiming, vibration (and walking sensitivity off the rails).
	class MenuControl : GenericMenu
	{
		const int SensitivityLevels = 5;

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
				case "moveSens":
					// Wraps around: 4 becomes (4 + 1) % 5 = 0, which is shown as 1/5.
					g.cfg.movementSensitivity = (g.cfg.movementSensitivity + 1) % SensitivityLevels;
					Sound.playSfx(Sound.accept);
					break;

				case "turnSens":
					g.cfg.turnAroundSensitivity = (g.cfg.turnAroundSensitivity + 1) % SensitivityLevels;
					Sound.playSfx(Sound.accept);
					break;

				case "upDown":
					g.cfg.allowUpDownTargetting = !g.cfg.allowUpDownTargetting;
					Sound.playSfx(Sound.accept);
					break;

				case "vibration":
					g.cfg.vibration = !g.cfg.vibration;
					// Flipping the setting alone does not switch vibration; the manager is told
					// here.
					VibrationManager.enableVibration(g.cfg.vibration);
					Sound.playSfx(Sound.accept);
					break;

				case "back":
					// Handled by the back check at the top of Update on the next frame.
					g.backPressed = true;
					break;
				}
			}

			base.Update(gameTime);
		}

		void renderOptions()
		{
			int i = 0;
			int dy = 70;
			int y = 190;

			MenuGfx.addBackButton("back");

			// In the rail mode version this button is skipped, and since i is not advanced the
			// remaining buttons move up one row.
			if (!pcfg.railModeVersion)
				OptionButton.drawExpandedButton("moveSens", string.Format("{0}: {1}/{2}", Lang.getText("movementSensitivity"), g.cfg.movementSensitivity + 1, SensitivityLevels), g.guiWidth / 2, y + dy * i++, 320);
			OptionButton.drawExpandedButton("turnSens", string.Format("{0}: {1}/{2}", Lang.getText("turnSensitivity"), g.cfg.turnAroundSensitivity + 1, SensitivityLevels), g.guiWidth / 2, y + dy * i++, 320);
			OptionButton.drawExpandedButton("upDown", Lang.getText("upDownTargetting") + ": " + (g.cfg.allowUpDownTargetting ? g.YES : g.NO), g.guiWidth / 2, y + dy * i++, 320);
			OptionButton.drawExpandedButton("vibration", Lang.getText("vibration") + ": " + (g.cfg.vibration ? g.YES : g.NO), g.guiWidth / 2, y + dy * i++, 320);
		}

		public override void Draw(TordeNoTime gt) {
			MenuMain.drawBackground();
			GTools.drawMenuBase("Control");

			MenuGenerator.RtDraw();
			renderOptions();
		}
	}
}
