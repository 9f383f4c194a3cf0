/*
 * Holds the state of one moving sprite: start, current and target positions, elapsed and total
 * time, and the texture region and tint used to draw it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Snippets;

namespace TordeNo
{
    class FlyingObject
    {
        public Vector2 initialPos;
        public Vector2 pos;
        public Vector2 target;
        public float currentTime;
        public float timeToTarget;
        public Texture2D tex;
        /// <summary>
        /// Source region of tex; the manager draws at this size, not at width and height.
        /// </summary>
        public Rectangle rect;
        public float alpha;
        public Color color;
        public int width;
        public int height;

        /// <summary>
        /// The manager calls this once per frame before drawing. Any method with this signature can
        /// replace the default linear move, and returning false frees the object's slot.
        /// </summary>
        public delegate bool FlyingObjectUpdate(TordeNoTime gt, FlyingObject obj); // false when completed
        public FlyingObjectUpdate updateFunc;
    }
}
