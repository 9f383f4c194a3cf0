using Snippets;
using TordeNo.Menu;

#if __ANDROID__
namespace TordeNo
{
    class OnlineManagerGooglePlay : OnlineManager
    {
        public override void initialize()
        {
        }

        public override void initGame()
        {            
            timeToMenu = 0;
            g.online.server.Deactivated += OnDeactivated;
            g.online.server.PlayerLeft += OnPlayerLeft;
        }

        public override void stopGame()
        {            
            g.online.server.Deactivated -= OnDeactivated;
            g.online.server.PlayerLeft -= OnPlayerLeft;
            g.online.server.leaveCurrentRoom();
        }

        private void OnDeactivated()
        {
            if (g.status == FSMStatus.FSM_PLAYING)
            {
                g.mainFSM.initMainMenu(true);
                stopGame();
            }
        }

        private void OnPlayerLeft(string id)
        {
            OnlinePlayer oPlayer = getPlayerById(id);
            if (oPlayer != null && oPlayer.timeLeft > 0)
                oPlayer.disconnected = true;
        }

        public override OnlineMessage getMessage()
        {
            return g.online.server.getQueuedMessage();
        }

        public override void sendReliableMessage(KMLWriter kml)
        {
            var ms = kml.getMemoryStream();
            g.online.server.sendReliableMessageToRoom(ms.ToArray());
        }

        public override void sendUnreliableMessage(KMLWriter kml)
        {
            var ms = kml.getMemoryStream();
            g.online.server.sendUnrealiableMessageToRoomToOthers(ms.ToArray());
        }

        public override int getNumConnectedPlayers()
        {
            int ans = 0;
            if (g.online.server.getRoom() == null)
                return 0;            
            foreach (var v in g.online.player)
                if (v.used && !v.disconnected)
                    ans += 1;
            return ans;
        }
    }
}
#endif
