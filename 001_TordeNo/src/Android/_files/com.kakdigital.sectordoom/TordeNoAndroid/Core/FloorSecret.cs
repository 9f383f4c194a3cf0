/*
 * Floor pickup that announces a secret area, counts it, awards 25 score and always reports itself
 * as picked.
 */
using System.Xml.Serialization;

namespace TordeNo
{
    class FloorSecret : GameObject, IPickable
    {
        public bool pick(IngameLiveThing picker)
        {
            g.pickScreenTint = 0.2f;
            GameConsole.addMessage("secretArea");
            g.partida.nSecretsRevealed++;
            Sound.playSfx(Sound.pickItem2);
            g.partida.onlineScore += 25;
            return true;
        }
    }
}
