/*
 * Waiting screen for an online room, driven by a small status machine. Status moves from
 * CreatingRoom to WaitingForPlayers when the server raises RoomCreated, and PlayerListChanged
 * keeps the participant count up to date. Once the count passes one, the Draw pass switches to
 * GameCountdown and starts the level, so play begins from rendering rather than from Update.
 * Listeners are added in Initialize and removed when the game starts or when the back button is
 * pressed.
 */
using Android.Gms.Games.MultiPlayer.RealTime;
using Com.Google.Android.Gms.Games;
using Snippets;
using Microsoft.Xna.Framework.Graphics;

namespace TordeNo.Menu
{
    class MenuOnlineRoom: GenericMenu
    {
        enum Status
        {
            CreatingRoom,
            WaitingForPlayers,
            HandshakeDecideLevel,
            GameCountdown
        }
        Status status;
        int numConnectedPlayers = 0;

        public override void Initialize()
        {
            g.partida.onlineGame = true;
            status = Status.CreatingRoom;
            // These values are set before any level loads. MenuOnlineRoomEnd later reads
            // totalGameTime to judge how recent each player's data is.
            g.online.totalGameTime = 120;
            g.online.ingameUpdatePeriod = 1;
            addListeners();
        }

        void addListeners()
        {
            g.online.server.RoomCreated += OnRoomCreated;
            g.online.server.PlayerListChanged += OnPlayerListChanged;
        }

        void removeListeners()
        {
            g.online.server.RoomCreated -= OnRoomCreated;
            g.online.server.PlayerListChanged -= OnPlayerListChanged;
        }

        void OnRoomCreated(bool success)
        {
            // Only the first RoomCreated moves the state forward. The event is ignored in any
            // other status.
            if (status == Status.CreatingRoom)
                status = Status.WaitingForPlayers;
        }

        private void OnPlayerListChanged(IRoom room)
        {
            // Stores the participant count as the room reports it. renderOptions compares this
            // count on every frame.
            numConnectedPlayers = room.Participants.Count;
        }

        void startGame()
        {
            // Unsubscribing first keeps later server events from changing this menu's state once
            // play has begun.
            removeListeners();
            g.online.gameID = 33;
            g.game.loadLevel();
            g.mainFSM.initPlay();
        }

        #region update

        public override void Update(TordeNoTime gameTime)
        {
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
                    case "back":
                        g.backPressed = true;
                        // The handlers are dropped here, and the actual back step happens on the
                        // next Update through the flag.
                        removeListeners();
                        break;
                }
            }
            base.Update(gameTime);
        }

        #endregion

        #region render
        void renderOptions(TordeNoTime gameTime)
        {
            switch (status)
            {
                case Status.CreatingRoom:
                    GTools.drawMenuBase("Creating room. Please wait.", 0);
                    break;
                case Status.WaitingForPlayers:
                    GTools.drawMenuBase("Waiting for players. Please wait.", 0);
                    // At least two participants are needed. Because the status changes before
                    // startGame runs, this branch runs only once.
                    if (numConnectedPlayers > 1)
                    {
                        string st = string.Format("You and {0} other players are ready.", numConnectedPlayers);
                        g.defaultFont.print(g.spriteBatch, 200, 200, st);
                        status = Status.GameCountdown;
                        startGame();
                    }
                    break;
                case Status.HandshakeDecideLevel:
                    break;

            }
        }

        #endregion

        public override void Draw(TordeNoTime gt)
        {
            MenuMain.drawBackground();
            
            MenuGenerator.RtDraw();

            renderOptions(gt);
        }

        
    }
}
