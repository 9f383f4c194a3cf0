/*
 * Stairs drawn as two copies of one model, one cell apart horizontally. For upstairs, the first
 * copy sits at the position and the second is half a unit higher. For downstairs, both copies
 * sink, to -0.5 and -1, and the angle is turned a further 180 degrees.
 */
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Snippets;

namespace TordeNo
{
    public class StairsObject : GameObject, IModel3DObject
    {
        public bool isUpstairs;
        public Direction4Ways direction;

        public DorrarenModel model3D;
        
        public bool draw3DModel()
        {
            if(!isUpstairs)
            {
                draw3DModelDownstairs();
                return true;
            }
            Vector3 upstairsOffset;
            float rotationY;
            Color c = GameClass.getEnvironmentColorAt(position.X, position.Y, false);

            // Angles are in degrees and converted to radians at draw time; Up and any unlisted
            // value take 180 degrees with offset (0, 0.5, 1).
            switch (direction)
            {
                case Direction4Ways.Left: rotationY = 270; upstairsOffset = new Vector3(1, 0.5f, 0); break;
                case Direction4Ways.Down: rotationY = 0; upstairsOffset = new Vector3(0, 0.5f, -1); break;
                case Direction4Ways.Right: rotationY = 90; upstairsOffset = new Vector3(-1, 0.5f, 0); break;
                default: rotationY = 180; upstairsOffset = new Vector3(0, 0.5f, 1); break;
            }
            
            // Both copies share one rotation; the second sits one cell away and 0.5 higher,
            // forming a two-step flight.
            GameClass.debugDrawModel(model3D, position.asVector3(), Matrix.CreateRotationY(MathHelper.ToRadians(rotationY)), c, null);
            GameClass.debugDrawModel(model3D, position.asVector3() + upstairsOffset, Matrix.CreateRotationY(MathHelper.ToRadians(rotationY)), c, null);
            return true;
            
        }

        private void draw3DModelDownstairs()
        {
            float angle;
            Vector3 offset;

            Color c = GameClass.getEnvironmentColorAt(position.X, position.Y, false);

            switch (direction)
            {
                case Direction4Ways.Left: angle = 90; offset = new Vector3(-1, 0.5f, 0); break;
                case Direction4Ways.Down: angle = 180; offset = new Vector3(0, 0.5f, 1); break;
                case Direction4Ways.Right: angle = 270; offset = new Vector3(1, 0.5f, 0); break;
                default: angle = 0; offset = new Vector3(0, 0.5f, -1); break;
            }
            // Adding 180 turns the downstairs model around, giving Left 270, Down 360, Right 450
            // and Up 180.
            angle += 180f;
 
            GameClass.debugDrawModel(model3D, position.asVector3() + new Vector3(0, -0.5f, 0), Matrix.CreateRotationY(MathHelper.ToRadians(angle)), c, null);
            // The second copy's height is 0.5 − 1.5 = -1, half a unit below the first copy at -0.5
            // and one cell over.
            GameClass.debugDrawModel(model3D, position.asVector3() + offset + new Vector3(0, -1.5f, 0), Matrix.CreateRotationY(MathHelper.ToRadians(angle)), c, null);
        }
    }
}
