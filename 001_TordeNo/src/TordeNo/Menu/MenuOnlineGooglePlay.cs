/*
 * Entry menu for real-time online play. Initialize installs a GPSOnlineServer as g.online.server,
 * Update reacts to pressed button ids, and Draw lays out the buttons. The quick-game choice asks
 * that server for a game and pushes MenuOnlineRoom, which subscribes to the same server's events.
 */
using Android.Gms.Games.MultiPlayer.RealTime;
using Com.Google.Android.Gms.Games;
using Snippets;

namespace TordeNo.Menu
{
    class MenuOnlineGooglePlay: GenericMenu
    {
        public override void Initialize()
        {
            g.online.server = new GPSOnlineServer();
            OnlineAndroidHelper.init();
            g.drawDebugLog = true;
        }

        #region update
        public override void Update(TordeNoTime gameTime)
        {
            // Back is handled before the buttons are read. The "back" button below only sets the
            // flag, so the menu actually leaves on the next Update.
            if (g.backPressed)
            {
                g.backPressed = false;
                g.menuManager.back();
                Sound.playSfx(Sound.back);
            }

            string buttonPressed;
            if (MenuGenerator.RtUpdate(out buttonPressed))
            {
                switch (buttonPressed)
                {
                    case "quickGame":
                        // The room menu is pushed at once, without waiting for a room. It shows
                        // its room-creation state until the server raises RoomCreated.
                        g.online.server.startQuickGame(3, 7);
                        g.menuManager.addMenu(new MenuOnlineRoom());
                        Sound.playSfx(Sound.accept);
                        break;
                    case "invite":
                        g.online.server.invitePlayers(1, 3);
                        Sound.playSfx(Sound.accept);
                        break;
                    case "back":
                        g.backPressed = true;
                        break;
                }
            }
            base.Update(gameTime);
        }
        #endregion

        #region render
        void renderOptions(TordeNoTime gameTime)
        {
            int ySeparation = 70;
            int ySegundaFila = 190;

            MenuGfx.addBackButton("back", 10, 90);

            // Both buttons are centred at one quarter of the GUI width plus 20 px, on rows at y
            // 190 and y 260.
            int xCenter = g.guiWidth / 4 + 20;
            TordeNo.Gui.OptionButton.drawButton("quickGame", "Quick Game", xCenter, ySegundaFila);
            TordeNo.Gui.OptionButton.drawButton("invite", "invite", xCenter, ySegundaFila + ySeparation);
        }

        #endregion

        public override void Draw(TordeNoTime gt)
        {
            MenuMain.drawBackground();
            GTools.drawMenuBase("options", 0);
            MenuGenerator.RtDraw();

            renderOptions(gt);
        }
    }
}
