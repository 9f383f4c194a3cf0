/*
 * Results screen after a local wifi multiplayer match. Initialize writes one line per player to
 * the player log. Draw sorts the shared player list each frame by score or by kills, stores each
 * player's position and prints up to ten rows. A toggle button switches which ranking is shown.
 * Back closes the multiplayer session and replaces this menu with MenuWifi.
 */
using System;
using System.Linq;
using Android.Gms.Games.MultiPlayer.RealTime;
using Com.Google.Android.Gms.Games;
using Snippets;
using Microsoft.Xna.Framework;

namespace TordeNo.Menu
{
    class MenuWifiEndGame: GenericMenu
    {
        /// <summary>
        /// Starts false, so players are ranked by score first.
        /// </summary>
        bool showKills;

        public override void Initialize()
        {
            string logStr = "";
            // Each player adds a "name - score - kills" line ending in CRLF. The combined text is
            // logged under "wifi_result".
            for (int i = 0; i < g.multiplayer.playerList.Count; i++)
            {
                MPPlayer player = g.multiplayer.playerList[i];
                logStr +=  string.Format("{0} - {1} - {2}\r\n", player.name, player.score, player.nKills);
            }
            g.playerLog.addToLog("wifi_result", logStr);
        }

        public override void Update(TordeNoTime gameTime)
        {
            if (g.backPressed)
            {
                g.backPressed = false;
                Sound.playSfx(Sound.back);
                // The session is closed before the menu is switched.
                g.multiplayer.close();
                g.menuManager.replaceMenu(new MenuWifi());
            }

            string buttonPressed;
            if (MenuGenerator.RtUpdate(out buttonPressed))
            {
                switch (buttonPressed)
                {
                    case "toggleKills":
                        Sound.playSfx(Sound.accept);
                        showKills = !showKills;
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
            int ySeparation = 76;
            
            MenuGfx.addBackButton("back", 10, 90);
      
            // The caption names the view the button switches to: "kills" while scores are shown,
            // "Score" while kills are shown.
            string caption = "Score";
            if (!showKills)
                caption = "kills";
            // Centred at x 110 and y 256, with a width of 200.
            TordeNo.Gui.OptionButton.drawExpandedButton("toggleKills", caption, 110, 180+ySeparation, 200);
        }

        private void printCurrentRecords()
        {
            // The window starts 246 px from the left and ends 34 px before the right edge, since
            // 246 + guiWidth - 280 = guiWidth - 34. It is 338 px tall from y 105.
            Rectangle recWindow = new Rectangle(246, 105, TordeNo.g.guiWidth - 280, 338);
            RectangleDrawer.draw(TordeNo.g.guiSpriteBatch, recWindow, new Color(0, 0, 128,128), -1);
            int middleX = recWindow.X + recWindow.Width / 2;

            TordeNo.g.menuFont.print(TordeNo.g.guiSpriteBatch, middleX, 80, "LAST GAME RESULTS", PrintFlags.Centered);

            if (showKills)
            {
                // Comparing p2 to p1 sorts highest first. The sort runs in place on
                // g.multiplayer.playerList, so any other code reading that list sees the new
                // order. List.Sort is not stable, so tied players may swap places between frames.
                g.multiplayer.playerList.Sort((MPPlayer p1, MPPlayer p2) => { return p2.nKills.CompareTo(p1.nKills); });
            }
            else
            {
                g.multiplayer.playerList.Sort((MPPlayer p1, MPPlayer p2) => { return p2.score.CompareTo(p1.score); });
            }

            // positionInScores is 0-based, and printPlayer adds 1 when showing it.
            for (int i = 0; i < g.multiplayer.playerList.Count; i++)
            {
                g.multiplayer.playerList[i].positionInScores = i;
            }

            for (int i = 0; i < 10; i++)
            {
                // Rows are 32 px apart, 26 px tall and inset 20 px. The tenth row starts at y 405
                // and ends at 431, inside the window bottom at 443.
                int y = recWindow.Y + 12 + i * 32;
                Rectangle recLine = new Rectangle(recWindow.X + 20, y, recWindow.Width - 40, 26);
                // With fewer than ten players the loop stops at the last one.
                if (i >= g.multiplayer.playerList.Count)
                    break;
                printPlayer(TordeNo.g.multiplayer.playerList[i], recLine);
            }
        }

        private void printPlayer(MPPlayer pl, Rectangle rect)
        {
            if (pl == null)
                return;
            Color c1 = Color.Blue;
            // The local player's row is matched by g.cfg.onlineID and shown in green.
            if (pl.id == g.cfg.onlineID)
                c1 = Color.Green;

            RectangleDrawer.draw(TordeNo.g.guiSpriteBatch, rect, c1, -1);
            int x = rect.X + 4, y = rect.Y + 2;

            g.menuFont.print(g.guiSpriteBatch, x, y, string.Format("{0}.", pl.positionInScores +1) );
            
            g.menuFont.print(g.guiSpriteBatch, x + 40, y, string.Format("{0}", pl.name));

            string text;
            if (showKills)
                text = String.Format("{0} kills", pl.nKills);
            else
                text = String.Format("{0}", pl.score );
            // The value is right-aligned 4 px inside the row's right edge.
            g.menuFont.print(g.guiSpriteBatch, rect.X + rect.Width - 4, y
                , text, PrintFlags.RightAlign);
        }

        public override void Draw(TordeNoTime gt)
        {
            MenuMain.drawBackground(Color.Gray);
            MenuGenerator.RtDraw();

            renderOptions(gt);
            printCurrentRecords();
        }

        private void printFlagAndName()
        {
            int xForCenter = 110;
            Flag fl = Flags.getFlagInfo(g.cfg.selectedCountry);
            if (fl != null)
            {
                Rectangle drawRect = new Rectangle();
                drawRect.Width = fl.rect.Width;
                drawRect.Height = fl.rect.Height;
                drawRect.X = xForCenter - drawRect.Width / 2;
                drawRect.Y = g.guiHeight - drawRect.Height - 40;
                g.spriteBatch.Draw(Flags.flagTexture, drawRect, fl.rect, Color.White);
            }

            string playerName = g.cfg.playerName;
            g.menuFont.print(g.guiSpriteBatch, xForCenter, g.guiHeight - 30, playerName, PrintFlags.Centered);
        }

    }
}
