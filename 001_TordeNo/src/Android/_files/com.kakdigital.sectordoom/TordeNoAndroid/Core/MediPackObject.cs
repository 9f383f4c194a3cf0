/*
 * Health pickup that adds healthPlus to the picker's hit points up to healthMax and is refused at
 * full health; with the defaults, 90 hp becomes 100.
 */
using System.Xml.Serialization;
using Snippets;


namespace TordeNo
{
    class MediPackObject : GameObject, IPickable
    {
        public int healthPlus = 25;
        public int healthMax = 100;
        

        public bool pick(IngameLiveThing picker)
        {
            if (picker.hp >= healthMax)
                return false;
            
            picker.hp += healthPlus;
            if (picker.hp > healthMax)
                picker.hp = healthMax;

            Sound.playSfx(Sound.pickItem);
            g.pickScreenTint = 0.2f;

            g.partida.onlineScore++;

            return true;
        }
    }
}
