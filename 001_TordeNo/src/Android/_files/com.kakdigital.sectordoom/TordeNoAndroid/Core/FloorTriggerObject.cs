/*
 * Floor trigger that opens up to two target cells when picked, then spreads to every adjoining
 * closed door or fake-wall cell. openDoorOrWallRecursively visits the four neighbors of each cell
 * it opens. Lowering a cell's alpha from 255 marks it as opened, which keeps the flood from
 * revisiting it.
 */
using System.Xml.Serialization;
using Microsoft.Xna.Framework;

namespace TordeNo
{
    class FloorTriggerObject : GameObject, IPickable
    {
        /// <summary>
        /// A zero vector means no target, so cell (0,0) can never be a target.
        /// </summary>
        public Vector2 target = Vector2.Zero, target2 = Vector2.Zero;

        public void setTarget(int nTarget, Vector2 target)
        {
            // Index 0 sets the first target; any other value sets the second.
            if (nTarget == 0) this.target = target;
            else target2 = target;
        }

        public bool pick(IngameLiveThing picker)
        {
            if(target != Vector2.Zero)
                objectActionWithTarget(target);
            
            if(target2 != Vector2.Zero)
                objectActionWithTarget(target2);

            return true;
        }

        void objectActionWithTarget(Vector2 target)
        {
            Cell c = g.level.getCellAt((int)target.X, (int)target.Y);
            if (c == null) return;

            openDoorOrWallRecursively(c.x, c.y);
        }

        void openDoorOrWallRecursively(int x, int y)
        {
            Cell c = g.level.getCellAt(x, y);
            if (c == null) return;

            bool opened = openDoorOrWall(c);
            // Spreading stops at cells that are not closed doors or fake walls, so three doors in
            // a row open as one group.
            if (!opened) return;

            openDoorOrWallRecursively(x - 1, y);
            openDoorOrWallRecursively(x + 1, y);
            openDoorOrWallRecursively(x, y - 1);
            openDoorOrWallRecursively(x, y + 1);
        }

        bool openDoorOrWall(Cell cell)
        {
            if (cell.relatedObject is DoorObject && cell.wallAlpha == 255)
            {
                cell.wallAlpha--;
                // Sounds and the message are played only once game time is above zero.
                if (g.partida.totalMilis > 0)
                {
                    Sound.playSfx(Sound.switchOn);
                    Sound.playSfx(Sound.openDoor1, new Vector2(cell.x, cell.y));
                    GameConsole.addMessage("actSwitch");
                }
                return true;
            }
            else
            if (cell.relatedObject is FakeWall && cell.wallAlpha == 255)
            {
                cell.wallAlpha--;
                // An opened fake wall takes its floor and ceiling indices from nearby cells.
                GTools.getNearbyFloorAndCeil(cell, out cell.floorIndex, out cell.ceilIndex);
                return true;
            }

            return false;
        }
    }
}
