/*
 * Light-fixture model drawn with a full (1,1,1) effect. When beyond fog, it is drawn only if the
 * player has a wall-free line of sight to its position or to a point half a unit either way on Y,
 * checked in that order.
 */
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Snippets;

namespace TordeNo
{
    class LightObject : GameObject, IModel3DObject
    {
        public DorrarenModel model3D;

        bool hasToBeDrawn()
        {
            if (!GameClass.isBeyondFog(this.position))
                return true;

            Vector2 target;
            
            target = this.position;
            if (RayCast.isTargetPositionVisible(g.player.position, target, g.player, false, RayCastFlags.WallsOnly))
                return true;

            target = this.position + new Vector2(0, 0.5f);
            if (RayCast.isTargetPositionVisible(g.player.position, target, g.player, false, RayCastFlags.WallsOnly))
                return true;

            target = this.position + new Vector2(0, -0.5f);
            if (RayCast.isTargetPositionVisible(g.player.position, target, g.player, false, RayCastFlags.WallsOnly))
                return true;

            return false;
        }

        public bool draw3DModel()
        {
            Vector3? effect = null;
            Vector3 heightOffset = Vector3.Zero;

            // Skipping the draw still returns true, the same as a completed draw.
            if (!hasToBeDrawn()) return true;
            
            Color c = GameClass.getEnvironmentColorAt(position.X, position.Y, false);
            effect = new Vector3(1f, 1f, 1f);

            GameClass.debugDrawModel(model3D, position.asVector3() + new Vector3(0, 0.9f, 0) + heightOffset, Matrix.CreateScale(1), c, effect);
            return true;
        }
    }
}
