/*
 * Armor pickup that adds armorPlus to the picker's armor, capped at armorMax, and refuses pickup
 * at the cap; with the defaults, 40 armor becomes 100 rather than 140.
 */
using System.Xml.Serialization;
using Snippets;

namespace TordeNo
{
    class ArmorPlusObject : GameObject, IPickable
    {
        public int armorPlus = 100;
        public int armorMax = 100;
        
        public bool pick(IngameLiveThing picker)
        {
            if (picker.armor >= armorMax)
                return false;

            picker.armor += armorPlus;
            if (picker.armor > armorMax)
                picker.armor = armorMax;

            g.partida.onlineScore++;
            Sound.playSfx(Sound.pickItem);
            g.pickScreenTint = 0.2f;
            return true;
        }
    }
}
