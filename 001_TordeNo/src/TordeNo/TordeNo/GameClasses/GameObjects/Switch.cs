/*
 * A switch object opens up to two target cells when it is activated. Each target starts a flood
 * fill over neighbouring cells. A door or fake wall whose wallAlpha is still 255 is dropped to
 * 254, and then its four neighbours are tried in turn, so doors and fake walls that touch open as
 * a group. The 255 check both marks a cell as already handled and ends the recursion.
 */
using Microsoft.Xna.Framework;

namespace TordeNo
{
    class SwitchObject : GameObject, IInteractiveObject
    {
        public Vector2 target;
        public Vector2 target2;

        public void setTarget(int nTarget, Vector2 target)
        {
            if (nTarget == 0)
                this.target = target;
            else
                target2 = target;
        }


        public void objectAction(Cell sender)
        {
            // The click is silent while g.partida.totalMilis is 0, and doors opened at that time
            // play no sound and show no message either.
            if (g.partida.totalMilis != 0)
                Sound.playSfx(Sound.switchOn);
            // A target left at Vector2.Zero counts as unset, so cell (0,0) cannot be a switch
            // target.
            if (target != Vector2.Zero) objectActionWithTarget(sender, target);
            if (target2 != Vector2.Zero) objectActionWithTarget(sender, target2);

        }

        void objectActionWithTarget(Cell sender, Vector2 target)
        {
            Cell relatedCell = g.level.getCellAt((int)target.X, (int)target.Y);

            if (relatedCell == null) return;
            // Only a switch sticker in the off state is flipped on; a sender that is null or
            // already on stays as it is.
            if (sender != null && sender.sticker == Sticker.Switch0Off)
                sender.sticker = Sticker.Switch0On;

            openDoorOrWallRecursively(relatedCell.x, relatedCell.y);
  
        }

        void openDoorOrWallRecursively(int x, int y)
        {
            Cell relatedCell = g.level.getCellAt(x, y);
            if (relatedCell == null)
                return;
            if (openDoorOrWall(relatedCell))
            {
                openDoorOrWallRecursively(x - 1, y);
                openDoorOrWallRecursively(x + 1, y);
                openDoorOrWallRecursively(x, y - 1);
                openDoorOrWallRecursively(x, y + 1);
            }
        }

        bool openDoorOrWall(Cell cell)
        {
            if (cell.relatedObject is DoorObject && cell.wallAlpha == 255)
            {
                
                cell.wallAlpha--;
                if (g.partida.totalMilis > 0)
               
                {
                    Sound.playSfx(Sound.openDoor1, new Vector2(cell.x, cell.y));
                    GameConsole.addMessage("actSwitch", false);
                }
                return true;
            }
            if (cell.relatedObject is FakeWall && cell.wallAlpha == 255)
            {
                cell.wallAlpha--;
                // An opened fake wall takes its floor and ceiling indices from the cells around
                // it.
                GTools.getNearbyFloorAndCeil(cell, out cell.floorIndex, out cell.ceilIndex);
                return true;
            }
            return false;
        }
    }
}
