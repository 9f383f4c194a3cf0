/*
 * Options hub that opens the control, sound, graphics, game and language submenus with addMenu.
 * Back closes it through the shared backPressed flag.
 */
using Snippets;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TordeNo.Gui;

namespace TordeNo.Menu
{
	class MenuOptions : GenericMenu
	{
		public override void Initialize() {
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
				switch (retVal)
				{
				case "control":
					g.menuManager.addMenu(new MenuControl());
					Sound.playSfx(Sound.accept);
					break;

				case "sound":
					g.menuManager.addMenu(new MenuSound());
					Sound.playSfx(Sound.accept);
					break;

				case "gfx":
					g.menuManager.addMenu(new MenuGraphics());
					Sound.playSfx(Sound.accept);
					break;

				case "gameConfig":
					g.menuManager.addMenu(new MenuGameConfig());
					Sound.playSfx(Sound.accept);
					break;

				case "lang":
					g.menuManager.addMenu(new MenuLang());
					Sound.playSfx(Sound.accept);
					break;

				case "back":

					// Setting the flag defers the close to the top of the next Update, where the
					// menu is popped and the back sound is played.
					g.backPressed = true;
					break;
				}
			}

			base.Update(gameTime);
		}

		void renderOptions(TordeNoTime gameTime)
		{
			int x;
			int dy = 70;
			int y = 190;


			MenuGfx.addBackButton("back");

			// The left column holds control, sound and graphics; the right column holds game and
			// language, with rows 70 pixels apart from y = 190.
			x = g.guiWidth / 4 + 20;
			OptionButton.drawButton("control", "Control", x, y);
			OptionButton.drawButton("sound", "Sound", x, y + dy);
			OptionButton.drawButton("gfx", "Graphics", x, y + dy * 2);

			x = 3 * g.guiWidth / 4 - 20;
			OptionButton.drawButton("gameConfig", "Game", x, y);
			OptionButton.drawButton("lang", "language", x, y + dy);
		}

		public override void Draw(TordeNoTime gt) 
		{

			MenuMain.drawBackground();
			GTools.drawMenuBase("options");

			MenuGenerator.RtDraw();
			renderOptions(gt);
		}
	}
}
