/*
 * Stores one map grid square: coordinates, floor, ceiling and wall indexes, sticker, wall alpha,
 * last render tick, flags and a linked interactive object; wallIndex -1 means no wall.
 */
namespace TordeNo
{
    [System.Diagnostics.DebuggerDisplayAttribute("x={x},y={y}")]
    public class Cell
    {
        public int x;
        public int y;

        public int floorIndex;
        public int ceilIndex;
        public bool isWall { get { return wallIndex != -1; } }
        public int wallIndex = -1;
        public Sticker sticker = Sticker.None;
        public int wallAlpha = 255;
        public int lastTickRendered = 0;

        public bool transparentCell = false;
        public bool secretCell;

        public IInteractiveObject relatedObject = null;

        /// <summary>
        /// Same test as isWall, but a null cell returns false instead of throwing.
        /// </summary>
        public static bool IsWall(Cell cell)
        {
            if (cell == null)
                return false;
            if (cell.wallIndex == -1)
                return false;
            return true;
        }
    }
}
