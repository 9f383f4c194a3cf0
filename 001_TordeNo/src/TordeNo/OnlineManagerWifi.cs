/*
 * Carries online game traffic over g.multiplayer.room. The sender of each incoming message is read
 * from its own "id" property, and both send methods use the room's unreliable send. A player
 * counts as connected only if heard from within the last 3000 ms.
 */
using System.IO;
using Snippets;
using TordeNo.Menu;

namespace TordeNo
{
    class OnlineManagerWifi: OnlineManager
    {
        public override void initialize()
        {
        }

        public override void initGame()
        {
            timeToMenu = 0;
        }

        public override void stopGame()
        {
        }

        public override OnlineMessage getMessage()
        {           
            byte[] message = g.multiplayer.room.readMessageFromRoom();
            if (message == null)
                return null;
            KMLTree kt = KMLTree.createKMLTree(message);
            // The bytes are parsed here only to get the sender. The caller gets a fresh stream
            // over the same bytes. A message with no "id" has a null sender, so getPlayerById
            // finds no player for it.
            return new OnlineMessage() { message = new MemoryStream(message), sender = kt.getString("id", null) };
        }

        public override void sendReliableMessage(KMLWriter kml)
        {
            g.multiplayer.room.sendUnreliableMessage(kml);
        }

        public override void sendUnreliableMessage(KMLWriter kml)
        {
            g.multiplayer.room.sendUnreliableMessage(kml);
        }

        public override int getNumConnectedPlayers()
        {
            int ans = 0;
            foreach (var v in g.online.player)
            {
                // For example, with lastComms at 10000, the player is still counted at totalMilis
                // 13000 but not at 13001.
                if (v.used && !v.disconnected && v.lastComms + 3000 >= g.tordeNoTime.totalMilis)
                    ans += 1;
            }
            return ans;
        }
    }
}
