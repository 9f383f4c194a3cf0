/*
 * Test menu that turns on the in-app purchase flags and offers a button to show an ad. It also
 * draws diagnostics: the log lines, the screen aspect ratio, the build version and the anonymous
 * user id.
 */
using TordeNo.Gui;
using Microsoft.Xna.Framework;
using Snippets;
using System.IO.IsolatedStorage;

namespace TordeNo.Menu
{
    class MenuTest : GenericMenu
    {
        public static bool allowCash5Purchase;

		public override void Initialize()
		{
            allowCash5Purchase = true;
            g.cfg.allowInApp = true;
            g.cfg.allowInApp_appLevel = true;
		}


		public override void Update(TordeNoTime gameTime)
		{
            // A pending back press is consumed first. The "back" menu result below only sets the
            // flag, so it is acted on during the next Update.
            if (g.backPressed)
            {
                g.backPressed = false;
                Sound.playSfx(Sound.back);
                g.menuManager.back();
            }

			string rv;

			if (MenuGenerator.RtUpdate(out rv))
			{
				switch (rv)
				{

                    case "back":
                        g.backPressed = true;
                        break;

                    case "ad":
                        Sound.playSfx(Sound.back);
						g.intAdManager.doDisplayAd(false);
						break;
                }
			}

            base.Update(gameTime);
        }

        private void renderLog()
        {
            int n = 0;
            g.defaultFont.setScale(0.66f);

            foreach (string s in Log.getLogList())
            {
                // Each log line is drawn 16 pixels below the previous one, starting at the top of
                // the screen.
                g.defaultFont.print(g.spriteBatch, 0, n * 16, s, PrintFlags.Scale);
                ++n;
            }
        }

        public override void Draw(TordeNoTime gt)
		{
            MenuGenerator.RtDraw();

            int x = 100;
            int y = 100;

            OptionButton.drawExpandedButton("ad", "AD", x, y, 50);

            renderLog();

            // Shows the width-to-height ratio, for example 1.777778 on a 1920 by 1080 screen.
            g.defaultFont.print(g.spriteBatch, g.guiWidth, 16, string.Format("{0}", ((float)g.screenWidth / (float)g.screenHeight)), PrintFlags.RightAlign);

            g.defaultFont.withScale(0.6f).print(g.spriteBatch, 0, g.guiHeight - 32, Tools.getGameExtendedVersion());
            g.defaultFont.withScale(0.6f).print(g.spriteBatch, 0, g.guiHeight - 16, g.cfg.anonymousUserId);
		}
	}
}
