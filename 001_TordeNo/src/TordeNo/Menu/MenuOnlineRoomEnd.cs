/*
 * Post-game online screen. Each Update pulls server messages and checks whether every listed
 * player has reported data recently enough. Status moves from WaitingPeers to DisplayRecords once
 * no player falls inside the 15-unit window and the list is not empty. Draw lists each player's
 * name, score and last data time. Leaving through either back path also leaves the current room.
 */
using System;
using System.Collections.Generic;
using Android.Gms.Games.MultiPlayer.RealTime;
using Com.Google.Android.Gms.Games;
using Snippets;
using Microsoft.Xna.Framework.Graphics;

namespace TordeNo.Menu
{
    class MenuOnlineRoomEnd: GenericMenu
    {
        enum Status
        {
            WaitingPeers,
            DisplayRecords
        }
        Status status;

        public override void Initialize()
        {
            status = Status.WaitingPeers;
        }

        #region update

        public override void Update(TordeNoTime gameTime)
        {
            updateOnlineLogic();
            string buttonPressed;
            if (MenuGenerator.RtUpdate(out buttonPressed))
            {
                if (buttonPressed == "back")
                {
                    g.backPressed = true;
                }
            }
            // The back button only sets the flag, but this check runs later in the same Update, so
            // leaving the room and going back happen on that same frame.
            if (g.backPressed)
            {
                g.online.server.leaveCurrentRoom();
                g.backPressed = false;
                g.menuManager.back();
                Sound.playSfx(Sound.back);
            }
            base.Update(gameTime);
        }

        private void updateOnlineLogic()
        {
            OnlineHelper.updateServerMessages();
            bool allMyPeersHaveData = true;
            int i;
            List<OnlinePlayerData> playersToPrint = OnlineAndroidHelper.getPlayerListToPrint(TordeNo.g.online.totalGameTime);

            switch (status)
            {
                case Status.WaitingPeers:
                    for (i = 0; i < playersToPrint.Count; i++)
                    {
                        // For example, with totalGameTime 120, a player last seen at 110 gives an
                        // elapsed time of 10 and keeps the screen waiting. A player seen at 120
                        // (elapsed 0) or at 100 (elapsed 20) does not block it.
                        int elapsedTime = TordeNo.g.online.totalGameTime - playersToPrint[i].lastTimeWithData;

                        if (elapsedTime > 0 && elapsedTime <= 15)
                        {
                            allMyPeersHaveData = false;
                        }
                    }
                    // An empty player list never advances the status.
                    if (allMyPeersHaveData && playersToPrint.Count > 0)
                        status = Status.DisplayRecords;
                    break;
            }
        }
        #endregion

        #region render
        void renderOptions(TordeNoTime gameTime)
        {
            MenuGfx.addBackButton("back", 10, 90);
            string text;
            if(status == Status.DisplayRecords)
                TordeNo.g.defaultFont.print(TordeNo.g.spriteBatch, 200, 200, "I have the results");
            else
                TordeNo.g.defaultFont.print(TordeNo.g.spriteBatch, 200, 200, "Waiting for results");

            // The list is fetched again on every draw, so the rows always follow the latest data.
            List<OnlinePlayerData> playersToPrint = OnlineAndroidHelper.getPlayerListToPrint(TordeNo.g.online.totalGameTime);

            for (int i = 0; i < playersToPrint.Count; i++)
            {
                OnlinePlayerData dt = playersToPrint[i];
                // Rows start at y 240 and are spaced 30 px apart.
                int ypos = 240 + i * 30;
                text = String.Format("{0} - sc{1} - {2}s.", dt.name, dt.score, dt.lastTimeWithData);
                TordeNo.g.defaultFont.print(TordeNo.g.spriteBatch, 25, ypos, text);
            }
        }

        #endregion

        public override void Draw(TordeNoTime gt)
        {
            MenuMain.drawBackground();
            GTools.drawMenuBase("Online room end", 0);
            MenuGenerator.RtDraw();

            renderOptions(gt);
        }
    }
}
