/*
 * Holds public switches, named for game features to turn off, that other code can read and set;
 * the constructor takes an address string and a port.
 */
namespace TordeNo
{
    using System.Net.Sockets;
    using Snippets;

    public class RemoteConsole
    {
        public bool flag1;
        public bool disableEnemies;
        public bool disableWalls;
        public bool disableTerrain;
        public bool disableUpdate;
        public bool disableShadows;
        public bool disableObjects;
        public bool disableFrustumCheck;
        public bool disableFrustumCheckWCF;

        public RemoteConsole(string ip, int _port)
        {
            
        }
    }
}
