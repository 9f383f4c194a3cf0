/*
 * Wall cell that can hide a secret: acting on a RevealSecret wall starts opening it by lowering
 * the cell's alpha from 255, while Locked walls ignore actions here.
 */
using System.Xml.Serialization;

namespace TordeNo
{
    enum FakeWallType
    {
        RevealSecret,
        Locked
    }

    class FakeWall : GameObject, IInteractiveObject
    {
        FakeWallType wallType;

        public FakeWall(FakeWallType dt)
        {
            wallType = dt;
        }
        
        public bool isLockedType()
        {
            return wallType == FakeWallType.Locked;
        }

        public void objectAction(Cell sender)
        {
            if (wallType != FakeWallType.RevealSecret)
                return;

            if (sender == null) return;
            // Only a fully opaque wall reacts, so a secret is counted once.
            if (sender.wallAlpha != 255) return;

            // In online games the wall opens without a message, sound or secret count.
            if (!g.partida.onlineGame)
            {
                GameConsole.addMessage("secretArea");
                g.partida.nSecretsRevealed++;
                Sound.playSfx(Sound.pickItem2);
            }
            sender.wallAlpha--;
        }
    }
}
