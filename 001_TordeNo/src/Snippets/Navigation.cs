/*
 * Builds a navigation graph for a grid level, runs visibility tests against it, and finds the
 * nearest node that can be seen from a position. createNavigationMap must run first: it fills the
 * shared static nodeList with floor cells that sit at an outside wall corner, then links every
 * pair of nodes that have no wall between them. optimizeNeighbourList then removes links that pass
 * through another neighbour's cell. Every later query reads nodeList and each node's neighbourNode
 * array. updateObstructedConnections raycasts every link again and flags the ones now blocked.
 */
using Microsoft.Xna.Framework;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Diagnostics;

namespace TordeNo
{
    /// <summary>
    /// One directed link from a node to a neighbour. It stores the straight-line distance between
    /// the two cell centres and flags set by updateObstructedConnections.
    /// </summary>
    [DebuggerDisplay("{getString}")]
    public class NeighbourNode
    {
        /// <summary>
        /// Can be null
        /// </summary>
        public NavigationNode node;
        public float distance;
        public bool obstructed;
        public bool obstructedByOpenable;
        public int obstructionRemovalLastCheck = -1;

        /// <summary>
        /// Text shown by DebuggerDisplay. A link whose node was nulled during pruning shows as
        /// discarded.
        /// </summary>
        public string getString
        {
            get
            {
                if (node == null)
                {
                    return "discarded neighbour";
                }

                // Distance is printed with two decimals, e.g. 2.2360 shows as 2.24.
                string s = string.Format("{0},{1}. Distance: {2:0.00}", node.x, node.y, distance);

                if (obstructed)
                {
                    s += " (obstructed) ";
                }

                return s;
            }
        }
    }

    /// <summary>
    /// A navigation point at integer cell coordinates (x, y). The cell spans x..x+1 and y..y+1, and
    /// its centre is at x+0.5, y+0.5.
    /// </summary>
    [DebuggerDisplay("{x} {y}")]
    public class NavigationNode
    {
        public int x;
        public int y;
        /// <summary>
        /// Set by createNodeConnections(node) once the visible links are pruned. It stays null
        /// until createNavigationMap has run.
        /// </summary>
        public NeighbourNode[] neighbourNode;
        public SearchInfoBF sInfo;

        public Vector2 getCenterPosition()
        {
            return new Vector2(x + 0.5f, y + 0.5f);
        }

        /// <summary>
        /// Returns the node's whole grid cell: the rectangle starts at (x, y) and has width and
        /// height 2 × 0.5 = 1. optimizeNeighbourList uses it as the area that blocks other links.
        /// </summary>
        public RectangleF getGamePosition()
        {
            float spacing = 0.5f;

            return new RectangleF { x = x, y = y, width = spacing * 2f, height = spacing * 2f };
        }

        /// <summary>
        /// Measures to the cell's corner (x, y), not its centre. Example: node (2,3) and pos
        /// (2.5,3.5) give 0.25 + 0.25 = 0.5.
        /// </summary>
        public float distanceSquareTo(Vector2 pos)
        {
            return (pos.X - x) * (pos.X - x) + (pos.Y - y) * (pos.Y - y);
        }
    }

    public static class Navigation
    {
        /// <summary>
        /// Shared by every method below and replaced by each call to createNavigationMap.
        /// </summary>
        public static List<NavigationNode> nodeList;

        /// <summary>
        /// Packs the 3×3 block starting at (x, y) into 9 bits, row by row: bit 0 is (x,y), bit 2 is
        /// (x+2,y), bit 8 is (x+2,y+2). A bit is set when that cell is a wall.
        /// </summary>
        static int getZoneMask3x3(Level level, int x, int y)
        {
            int i, j, index = 0, mask = 0;

            for (j = 0; j <= 2; j++)
            {
                for (i = 0; i <= 2; i++)
                {
                    if (Cell.IsWall(level.getCellAt(x + i, y + j)))
                    {
                        mask |= 1 << index;
                    }

                    index++;
                }
            }

            return mask;
        }

        /// <summary>
        /// Same packing for a 2×2 block: bit 0 (x,y), bit 1 (x+1,y), bit 2 (x,y+1), bit 3
        /// (x+1,y+1). Example: a wall only at (x+1,y+1) gives 8.
        /// </summary>
        static int getZoneMask2x2(Level level, int x, int y)
        {
            int i, j, index = 0, mask = 0;

            for (j = 0; j < 2; j++)
            {
                for (i = 0; i < 2; i++)
                {
                    if (Cell.IsWall(level.getCellAt(x + i, y + j)))
                    {
                        mask |= 1 << index;
                    }

                    index++;
                }
            }

            return mask;
        }

        /// <summary>
        /// Scans rows, then columns, and creates nodes only on floor cells. All links are then
        /// built in one pass over the finished list.
        /// </summary>
        public static void createNavigationMap(Level level)
        {
            nodeList = new List<NavigationNode>();

            for (int j = 0; j < level.getHeight(); j ++)
            for (int i = 0; i < level.getWidth(); i ++)
            {
                bool block = false;

                Cell c = level.getCellAt(i, j);
                // Missing cells and cells without a floor never become nodes.
                if (c == null || c.floorIndex == -1)
                {
                    continue;
                }

                // Each of the four tests looks at one 2×2 window that contains (i,j). It matches
                // when the only wall in that window is the cell diagonal to (i,j), so (i,j) is
                // just outside a convex wall corner. Example: cells (4,4),(5,4),(4,5),(5,5) with a
                // wall only at (4,4) give mask 1 at (4,4), so (5,5) becomes a node.
                if (getZoneMask2x2(level, i - 1, j - 1) == 1)
                {
                    block = true;
                }
                if (getZoneMask2x2(level, i, j - 1) == 2)
                {
                    block = true;
                }
                if (getZoneMask2x2(level, i - 1, j) == 4)
                {
                    block = true;
                }
                if (getZoneMask2x2(level, i, j) == 8)
                {
                    block = true;
                }

                if (block)
                {
                    NavigationNode nn = new NavigationNode
                    {
                        x = i,
                        y = j
                    };
                    nodeList.Add(nn);
                }
            }

            // Links are built only after every node exists, because each node tests against the
            // whole list.
            createNodeConnections();
        }

        private static void createNodeConnections()
        {
            foreach (var node in nodeList)
            {
                createNodeConnections(node);
            }
        }

        /// <summary>
        /// Casts a walls-only ray from pos towards the node centre. The node counts as visible only
        /// when the first wall hit lies strictly farther away than the centre. Squared lengths are
        /// compared, so no square root is needed.
        /// </summary>
        public static bool isNodeVisibleFrom(NavigationNode node, Vector2 pos)
        {
            Vector2 toNode = new Vector2(node.x + 0.5f, node.y + 0.5f) - pos;
            float lengthSqr = toNode.LengthSquared();

            object o;
            var hit = RayCast.throwRay(pos, toNode, out o, RayCastFlags.WallsOnly);
            float lenFlashGuy = (hit - pos).LengthSquared();

            // A hit at exactly the centre's distance counts as not visible.
            if (lenFlashGuy > lengthSqr)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Uses the same ray as isNodeVisibleFrom. It returns the object the ray reports when a
        /// wall is hit strictly before the node centre, and null otherwise.
        /// </summary>
        public static object getObstructingObjectCheckingNodeVisibleFrom(NavigationNode node, Vector2 pos)
        {
            Vector2 toNode = new Vector2(node.x + 0.5f, node.y + 0.5f) - pos;
            float lengthSqr = toNode.LengthSquared();

            object o;
            var hit = RayCast.throwRay(pos, toNode, out o, RayCastFlags.WallsOnly);
            float lenFlashGuy = (hit - pos).LengthSquared();

            if (lenFlashGuy < lengthSqr)
            {
                return o;
            }

            return null;
        }

        /// <summary>
        /// Tests this node against every other node in nodeList with a walls-only ray between cell
        /// centres. With n nodes, building the whole map costs n×(n−1) raycasts.
        /// </summary>
        private static void createNodeConnections(NavigationNode node)
        {
            Vector2 p0, delta;
            List<NeighbourNode> neighbourList = new List<NeighbourNode>();

            p0 = new Vector2(node.x + 0.5f, node.y + 0.5f);
            foreach (var oth in nodeList)
            {
                object _;

                if (node == oth)
                {
                    continue;
                }

                delta = new Vector2(oth.x + 0.5f, oth.y + 0.5f) - p0;
                float distSqr = delta.LengthSquared();
                var hit = RayCast.throwRay(p0, delta, out _, RayCastFlags.WallsOnly);

                float distFlashGuy = (hit - p0).LengthSquared();

                // The other node is linked only when the first wall lies beyond its centre. The
                // stored distance is the true Euclidean distance between centres.
                if (distFlashGuy > distSqr)
                {
                    neighbourList.Add(new NeighbourNode { distance = (float)Math.Sqrt(distSqr), node = oth });
                }
            }

            // Pruning runs before the array is stored, so neighbourNode holds only the surviving
            // links.
            optimizeNeighbourList(ref neighbourList, node);

            node.neighbourNode = neighbourList.ToArray();
        }

        /// <summary>
        /// Drops a neighbour when the segment between centres crosses the cell of another neighbour
        /// that is still kept. Links therefore only reach the nearest node in a line. Example:
        /// A(0,0), B(2,0), C(4,0): the segment A→C passes B's cell, so A keeps B and drops C.
        /// </summary>
        private static void optimizeNeighbourList(ref List<NeighbourNode> neiList, NavigationNode node)
        {
            int i, j;

            for (i = 0; i < neiList.Count(); i++)
            {
                Vector2 p0 = node.getCenterPosition();
                Vector2 p1 = neiList[i].node.getCenterPosition();

                for (j = 0; j < neiList.Count(); j++)
                {
                    if (i == j)
                        continue;

                    // A neighbour already dropped no longer blocks others, so the result depends
                    // on list order.
                    if (neiList[j].node == null)
                        continue;

                    var rect = neiList[j].node.getGamePosition();

                    // Dropped entries are only nulled here, so indices stay valid while the loop
                    // is still running.
                    if (RayCast.checkSegmentRectangleCollision(p0, p1, rect))
                    {
                        neiList[i].node = null;
                        break;
                    }
                }
            }

            // Removes the dropped entries back to front, so removing one doesn't shift the entries
            // not yet checked.
            for (i = neiList.Count() - 1; i >= 0; i--)
            {
                if (neiList[i].node == null)
                {
                    neiList.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Sorts nodes by squared distance from pos to each node's corner. The static pos must be
        /// set before Sort; sortListByDistance does this.
        /// </summary>
        class NavigationNodeComparer_SortByDistanceToPosition : IComparer<NavigationNode>
        {
            // not thread-safe
            public static Vector2 pos;

            public int Compare(NavigationNode a, NavigationNode b)
            {
                return a.distanceSquareTo(pos).CompareTo(b.distanceSquareTo(pos));
            }

            public static NavigationNodeComparer_SortByDistanceToPosition sortFunc = new NavigationNodeComparer_SortByDistanceToPosition();
        }

        /// <summary>
        /// Sorts the list in place. The ref is not needed for that.
        /// </summary>
        private static void sortListByDistance(ref List<NavigationNode> list, Vector2 pos)
        {
            NavigationNodeComparer_SortByDistanceToPosition.pos = pos;
            list.Sort(NavigationNodeComparer_SortByDistanceToPosition.sortFunc);
        }

        /// <summary>
        /// Sum of the absolute x and y differences. Example: pos (3.5,2) and node (1,5) give 2.5 +
        /// 3 = 5.5.
        /// </summary>
        public static float hammingDistance(Vector2 pos, NavigationNode node)
        {
            return Math.Abs(pos.X - node.x) + Math.Abs(pos.Y - node.y);
        }

        public static float hammingDistance(NavigationNode node1, NavigationNode node2)
        {
            return Math.Abs(node2.x - node1.x) + Math.Abs(node2.y - node1.y);
        }

        static List<NavigationNode> listToBeSorted = new List<NavigationNode>();
        /// <summary>
        /// Returns the closest node in sorted order that is visible from pos, or null if none
        /// within range is visible. The working list is a static field that is reused and cleared
        /// on each call.
        /// </summary>
        public static NavigationNode getNearestVisibleNode(Vector2 pos)
        {
            int i;

            listToBeSorted.Clear();

            foreach (var node in nodeList)
            {
                // Cheap first filter: only nodes with a summed coordinate difference under 20 go
                // on to sorting and raycasts.
                if (hammingDistance(pos, node) < 20)
                {
                    listToBeSorted.Add(node);
                }
            }

            // Sorting first lets the loop stop at the first visible node, which keeps the number
            // of raycasts low.
            sortListByDistance(ref listToBeSorted, pos);

            for (i = 0; i < listToBeSorted.Count(); i++)
            {
                if (isNodeVisibleFrom(listToBeSorted[i], pos))
                    return listToBeSorted[i];
            }

            return null;
        }

        /// <summary>
        /// Re-checks every stored link between centres with a walls-only ray. Flags are only ever
        /// set to true here and never cleared. It needs createNavigationMap to have run, so that
        /// every neighbourNode array exists.
        /// </summary>
        public static void updateObstructedConnections()
        {
            foreach (NavigationNode node in Navigation.nodeList)
            {
                foreach (NeighbourNode nn in node.neighbourNode)
                {
                    // The ray goes from the link owner's centre to the neighbour's centre, the
                    // same direction as when the link was built.
                    if (!isNodeVisibleFrom(nn.node, node.getCenterPosition()))
                    {
                        nn.obstructed = true;

                        object o = getObstructingObjectCheckingNodeVisibleFrom(nn.node, node.getCenterPosition());
                        if (o is Cell)
                        {
                            DoorObject d;

                            // The blocker is marked openable only when the hit cell's related
                            // object is a door of one of the four types listed below.
                            d = ((o as Cell).relatedObject as DoorObject);
                            if (d != null)
                            {
                                if ((d.doorType == DoorType.ToNextLevel) || (d.doorType == DoorType.LockedByYellowKey) || (d.doorType == DoorType.LockedByRedKey) || (d.doorType == DoorType.LockedByBlueKey))
                                {
                                    nn.obstructedByOpenable = true;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
