/*
 * Float rectangle stored as origin plus size, with derived edges and center used for atlas and
 * texture-coordinate math.
 */
using System.Diagnostics;
using Microsoft.Xna.Framework;

namespace TordeNo
{
    [DebuggerDisplay("x1={x1} x2={x2} y1={y1} y2={y2}")]
    public struct RectangleF
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public RectangleF(float _x, float _y, float _w, float _h)
        {
            x = _x; y = _y; width = _w; height = _h;
        }
        public Rectangle toRectangle()
        {
           // Each field is cast to int separately, truncating toward zero: x 2.9 becomes 2 and
           // width 3.9 becomes 3.
           return new Rectangle((int)x, (int)y, (int)width, (int)height);
        }
        public float x1 { get { return x; } }
        public float y1 { get { return y; } }
        public float x2 { get { return x + width; } }
        public float y2 { get { return y + height; } }
        public float centerX { get { return x + width / 2f; } }
        public float centerY { get { return y + height / 2f; } }
    }
}
