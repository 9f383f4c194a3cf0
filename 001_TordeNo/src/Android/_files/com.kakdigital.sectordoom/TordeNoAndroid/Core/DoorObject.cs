/*
 * Door behavior for map cells. objectAction receives the cell being used and, depending on the
 * door type, opens it, shows a locked message with a refusal sound, or does nothing. Opening is
 * marked by lowering the cell's wall alpha from 255, which also keeps a door from opening twice.
 * Each open is forwarded to the multiplayer session when one exists.
 */
using System.Xml.Serialization;

namespace TordeNo
{
    /// <summary>
    /// In objectAction the key doors check player key indices 0 (yellow), 1 (blue) and 2 (red).
    /// </summary>
    public enum DoorType
    {
        Unlocked,
        LockedBySwitch,
        LockedByYellowKey,
        LockedByBlueKey,
        LockedByRedKey,
        ToNextLevel
    }
    public class DoorObject : GameObject, IInteractiveObject
    {
        public DoorType doorType;
        public DoorObject(DoorType dt)
        {
            doorType = dt;
        }

        private void openHelper(Cell sender)
        {
            if (sender == null) return;
            // Only a fully opaque wall starts opening; any lower alpha means opening has already
            // begun, so repeated actions are ignored.
            if (sender.wallAlpha != 255) return;

            sender.wallAlpha--;
            Sound.playSfx(Sound.openDoor1);

            switch(doorType)
            {
                case DoorType.LockedByYellowKey: GameConsole.addMessage("openYellow"); break;
                case DoorType.LockedByRedKey: GameConsole.addMessage("redDoor"); break;
                case DoorType.LockedByBlueKey: GameConsole.addMessage("blueDoor"); break;
                default: GameConsole.addMessage("openDoor"); break;
            }
            
            if (g.multiplayer != null)
                g.multiplayer.sendOpenDoor(this);
        }

        public void objectAction(Cell sender)
        {
            // ToNextLevel has no case here, so this method ignores it.
            switch (doorType)
            {
                case DoorType.Unlocked: openHelper(sender); break;
                case DoorType.LockedBySwitch: GameConsole.addMessage("openElsewhere"); Sound.playSfx(Sound.cantOpen); break;
                case DoorType.LockedByYellowKey:
                    // In rail mode, key doors open without the key.
                    if (g.player.hasKey(0) || pcfg.railModeVersion)
                        openHelper(sender);
                    else
                    {
                        GameConsole.addMessage("needYellow");
                        Sound.playSfx(Sound.cantOpen);
                    }
                    break;
                case DoorType.LockedByBlueKey:
                    if (g.player.hasKey(1) || pcfg.railModeVersion)
                        openHelper(sender);
                    else
                    {
                        GameConsole.addMessage("needBlue");
                        Sound.playSfx(Sound.cantOpen);
                    }
                    break;
                case DoorType.LockedByRedKey:
                    if (g.player.hasKey(2) || pcfg.railModeVersion)
                        openHelper(sender);
                    else
                    {
                        GameConsole.addMessage("needRed");
                        Sound.playSfx(Sound.cantOpen);
                    }
                    break;
            }
        }
    }
}
