/*
 * Menu for the platform games service: sign in or out, show achievements or leaderboards, and
 * repair achievements. Button ids come back from MenuGenerator.RtUpdate and are dispatched in
 * Update. Which buttons renderOptions draws depends on IsSignedIn, so "fixAch" and "signOut" exist
 * only when the player is signed in, and "signIn" only when they are not.
 */
using Snippets;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TordeNo.Gui;

namespace TordeNo.Menu
{
	class MenuGamesServices : GenericMenu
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
                    case "signIn":
                        Sound.playSfx(Sound.accept);
                        g.gamesServices.SignInClicked();
                        break;

                    case "signOut":
                        Sound.playSfx(Sound.accept);
                        g.gamesServices.SignOut();
                        break;

                    case "ach":
                        Sound.playSfx(Sound.accept);
                        // SignInClicked is called before the achievements and leaderboard screens
                        // are shown, so a player who is not signed in is asked to sign in first.
                        g.gamesServices.SignInClicked();
                        PlatformTrophies.showAchievements();
                        break;

                    case "lea":
                        Sound.playSfx(Sound.accept);
                        g.gamesServices.SignInClicked();
                        LeaderboardManager.showLeaderboard(0);
                        break;

                    case "fixAch":
                        Sound.playSfx(Sound.accept);
                        // TrophyManager.fixTrophies runs first, then a message box confirms it to
                        // the player.
                        TrophyManager.fixTrophies();
                        Tools.asyncMessageBox("Achievements", "Achievements fixed");                        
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

            // Rows are 70 pixels apart from y = 190, with i advanced after each row, so
            // achievements sit at 190 and leaderboards at 260.
            OptionButton.drawExpandedButton("ach", "Achievements", g.guiWidth / 2, y + dy * i++, 320);
            OptionButton.drawExpandedButton("lea", "Leaderboards", g.guiWidth / 2, y + dy * i++, 320);

            if (!g.gamesServices.IsSignedIn())
            {
                OptionButton.drawButton("signIn", "      Sign in", 132, 410);
            }
            else
            {
                OptionButton.drawButton("signOut", "      Sign out", 132, 410);
                OptionButton.drawButton("fixAch", "Fix achievements", 662, 410);
            }

            // The icon is scaled to 75% of its 62 by 44 size, giving 46 by 33 pixels after the int
            // cast, and drawn near the left end of the sign-in row.
            float factor = 0.75f;
            g.spriteBatch.Draw(g.img.menuTexture,
                new Rectangle(42, 415, (int)(62 * factor), (int)(44 * factor)),
                MenuGfx.googlePlay, 
                Color.White);
		}


		public override void Draw(TordeNoTime gt) 
        {
			MenuMain.drawBackground();
			GTools.drawMenuBase("Games");

			MenuGenerator.RtDraw();
			renderOptions(gt);
		}
	}
}
