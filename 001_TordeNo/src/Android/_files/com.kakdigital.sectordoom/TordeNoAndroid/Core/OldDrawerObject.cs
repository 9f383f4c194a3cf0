/*
 * Furniture model set against a wall. decideDirection reads the position and the level's
 * neighboring cells, so it needs both in place, and stores which wall the drawer backs onto.
 * draw3DModel then shifts the model an eighth of a unit toward that wall, with a quarter turn for
 * left or right walls.
 */
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Snippets;

namespace TordeNo
{
    class OldDrawerObject : GameObject, IModel3DObject
    {
        public DorrarenModel model3D;
        /// <summary>
        /// Keeps its default value when decideDirection finds no neighboring wall.
        /// </summary>
        Direction4Ways rotationDirection;

        public bool draw3DModel()
        {
            if (model3D == null) return false;

            float rotationY;
            Vector3 offset;
            // Up and Down share rotation 0 and Left and Right share a quarter turn; only the
            // offset tells each pair apart.
            switch(rotationDirection)
            {
                case Direction4Ways.Up: rotationY = 0; offset = new Vector3(0, 0, -0.125f); break;
                case Direction4Ways.Down: rotationY = 0; offset = new Vector3(0, 0, 0.125f); break;
                case Direction4Ways.Left: rotationY = MathHelper.Pi * 0.5f; offset = new Vector3(-0.125f, 0, 0); break;
                case Direction4Ways.Right: rotationY = MathHelper.Pi * 0.5f; offset = new Vector3(0.125f, 0, 0); break;
                default: rotationY = 0; offset = Vector3.Zero; break;
            }

            Color c = GameClass.getEnvironmentColorAt(position.X, position.Y, false);
            GameClass.debugDrawModel(model3D, position.asVector3() + offset, Matrix.CreateRotationY(rotationY), c, null);
            return true;
        }

        bool checkWallAt(int x, int y)
        {
            Cell c = g.level.getCellAt(x, y);
            // Cells outside the level count as open space.
            if (c == null) return false;
            if (!c.isWall) return false;
            return true;
        }

        public void decideDirection()
        {
            int basex = (int)position.X;
            int basey = (int)position.Y;

            // Fractional position within the cell, where 0.5 is the center.
            float cx = position.X - basex;
            float cy = position.Y - basey;

            bool wallUp = checkWallAt(basex, basey - 1);
            bool wallDown = checkWallAt(basex, basey + 1);
            bool wallLeft = checkWallAt(basex - 1, basey);
            bool wallRight = checkWallAt(basex + 1, basey);

            // The first pass prefers a wall on the side the object is nearer to: at (3.2, 5.7)
            // with walls above and below, cy is 0.7, so Up is skipped and Down is chosen.
            if(wallUp && cy < 0.5f)
            {
                rotationDirection = Direction4Ways.Up;
                return;
            }
            if (wallDown && cy > 0.5f)
            {
                rotationDirection = Direction4Ways.Down;
                return;
            }
            if (wallLeft && cx < 0.5f)
            {
                rotationDirection = Direction4Ways.Left;
                return;
            }
            if (wallRight && cx > 0.5f)
            {
                rotationDirection = Direction4Ways.Right;
                return;
            }
            
            // The second pass takes the first wall found in the order Up, Down, Left, Right, as
            // when the object sits exactly at 0.5.
            if (wallUp)
            {
                rotationDirection = Direction4Ways.Up;
                return;
            }
            if (wallDown)
            {
                rotationDirection = Direction4Ways.Down;
                return;
            }
            if (wallLeft)
            {
                rotationDirection = Direction4Ways.Left;
                return;
            }
            if (wallRight)
            {
                rotationDirection = Direction4Ways.Right;
                return;
            }
        }
    }
}
