/*
 * Pickup that tops up ammunition for six weapon slots and can also grant a new weapon. pick
 * returns false, which leaves the item in place, only when nothing was added and infinite ammo has
 * not been purchased. On any other outcome it adds a score point, plays the pick sound and tints
 * the screen.
 */
using System.Xml.Serialization;
using Snippets;

namespace TordeNo
{
    class AmmoPlusObject : GameObject, IPickable
    {
        /// <summary>
        /// Ammo amount for each weapon slot, indexed by the WeaponType value cast to int; a zero
        /// entry gives no ammo of that type.
        /// </summary>
        public int[] ammoPlusWeapon = new int[6];
        public WeaponType addWeaponToInventory = WeaponType.None;
        
        public bool pick(IngameLiveThing picker)
        {
            bool pickedSomething = false;

            int ammoMultiplier = 1;
            // When the level flags for the current difficulty, city and level have the bit of
            // value 4 set, every amount is doubled, so a slot value of 10 adds 20.
            if ((g.progress.getLevelFlags(g.partida.dificultat, g.partida.nCity, g.partida.nLevel) & 4) != 0)
                ammoMultiplier = 2;
            
            for (int i = 0; i < 6; i++)
            {
                AmmoType at = WeaponManager.getAmmoType((WeaponType)i);
                if (ammoPlusWeapon[i] != 0)
                {
                    // Ammo is added only while the player is below the maximum for that ammo type,
                    // so a full type does not count as picked.
                    if(g.player.getRemainingBullets(at) < g.player.getMaxBullets(at))
                    {
                        g.player.addAmmo(at, ammoPlusWeapon[i] * ammoMultiplier);
                        pickedSomething = true;
                    }
                }
            }
            if(addWeaponToInventory != WeaponType.None && !g.player.hasWeapon[(int)addWeaponToInventory])
            {
                bool playSound = true;
                // The missile launcher is added to the inventory without calling startUsing.
                if (addWeaponToInventory == WeaponType.MissileLauncher)
                    playSound = false;

                if(playSound)
                    WeaponManager.startUsing(addWeaponToInventory);

                g.player.hasWeapon[(int)addWeaponToInventory] = true;
                pickedSomething = true;
            }
            if (!pickedSomething)
            {
                if (!g.cfg.infiniteAmmoPurchased)
                    return false;
            }
            
            g.partida.onlineScore++;
            Sound.playSfx(Sound.pickItem);
            g.pickScreenTint = 0.2f;
            return true;
        }
    }
}
