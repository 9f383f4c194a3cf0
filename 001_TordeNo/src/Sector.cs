/*
 * Plain data for a rectangular region given by two corner points, with an index and an array of
 * other sectors.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TordeNo
{
    [System.Diagnostics.DebuggerDisplay("{x1},{y1} - {x2},{y2}")]
    public class Sector
    {
        public int index;
        public int x1, y1, x2, y2;
        public Sector[] visibleArray;
    }
}
