namespace TordeNo
{
    //! The state of an online (Google Play) or wifi game: the room, its players and the game clock.
    class OnlineData
    {
        public const int MaxPlayers = 4;

        public GPSOnlineServer server;
        public OnlineManager onlineManager;
        public Android.Gms.Games.MultiPlayer.IInvitation pendingStartInvitation;

        public OnlinePlayer[] player = new OnlinePlayer[MaxPlayers];
        public OnlinePlayer me;
        public OnlineProgressData progressData = new OnlineProgressData();

        public bool onlineGame;
        public bool wifiGame;
        public bool gameEnding;
        public bool gameFinished;
        public int gameID;
        public int[] levelList;
        public int currentLevelIndex;

        //! Seconds that a game lasts, and between progress messages.
        public int totalGameTime = 120;
        public int ingameUpdatePeriod = 1;
        //! Seconds of each window in which players that join share one game number.
        public int gamePeriod = 150;
        public float androidOnlineGameTime;

        public OnlineData()
        {
            for(int i = 0; i < player.Length; i++)
                player[i] = new OnlinePlayer();
        }

        //! Seconds played in this game.
        public int getCurrentTime()
        {
            return (int)androidOnlineGameTime;
        }

        public int getSecondsLeft()
        {
            return totalGameTime - getCurrentTime();
        }
    }
}
