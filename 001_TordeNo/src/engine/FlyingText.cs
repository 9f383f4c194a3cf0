/*
 * Holds the state of one moving label: its text, start, current and target positions, timing,
 * scale and colour, and whether it fades as it travels.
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
    class FlyingText
    {
        public Vector2 pos;
        public Vector2 startPos;
        public Vector2 target;
        public string text;
        public float alpha;
        /// <summary>
        /// When true, the manager's draw recomputes alpha and the colour's alpha byte from progress
        /// each frame, overriding any value set here.
        /// </summary>
        public bool decreaseAlpha;
        public float scale;
        public Color color;
        public float timeToArrive;
        public float accumulatedTime;
    }
}
