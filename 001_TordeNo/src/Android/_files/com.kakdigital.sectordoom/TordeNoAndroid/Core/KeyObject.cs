/*
 * Key pickup that shows a message for key index 0, 1 or 2 and gives that key to the player. Any
 * other index is still given, but without a message. When the max level reached is updated, it
 * tracks that event and sends progress.
 */
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Snippets;

namespace TordeNo
{
    class KeyObject : GameObject, IPickable
    {
        int keyColor;
        public KeyObject(int keyColor) { this.keyColor = keyColor; }

        public bool pick(IngameLiveThing picker)
        {
            switch(keyColor)
            {
                case 0: GameConsole.addMessage("pickYellow"); break;
                case 1: GameConsole.addMessage("pickBlue"); break;
                case 2: GameConsole.addMessage("pickRed"); break;
            }
            g.player.getKey(keyColor);
            Sound.playSfx(Sound.pickItem2);
            g.pickScreenTint = 0.2f;

            if (GTools.updateMaxLevelReached())
            {
                TrackerManager.trackEvent("max_level_reached", g.cfg.maxLevelReached.ToString());
                TordeNo.Networking.NetSend.sendProgress();
            }
            return true;
        }
    }
}
