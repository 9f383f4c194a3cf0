/*
 * Finds a path between two navigation nodes and measures the walking distance between two entities
 * along that path. The search keeps every node it reaches in a fixed static buffer, always expands
 * the open node with the smallest distance so far, and stores each node's distance, depth and
 * parent in the node's own sInfo. The path is rebuilt from the end node's parent chain into a
 * second static buffer, which is what callers get back. Because both buffers and the per-node
 * fields are shared, a result must be read before the next search.
 */
using System.Linq;
using Microsoft.Xna.Framework;


namespace TordeNo
{
    /*
        En aquest fitxer implementem Breadth-first search: http://en.wikipedia.org/wiki/Breadth-first_search
        per buscar camí mínim del node inicial a final

    */
    public static class NavigationSearchBreadthFirst
    {
        /// <summary>
        /// Count of valid entries in searchableList; reset to 1 at the start of each search.
        /// </summary>
        private static int searchableLength;




        /// <summary>
        /// Output buffer indexed by tree depth; the same array is returned by every search, so each
        /// call overwrites the previous path.
        /// </summary>
        static NavigationNode[] navigationResult = new NavigationNode[1024];
        /// <summary>
        /// Every node reached in the current search, open or closed; entries are never removed,
        /// only flagged through sInfo.isSearchable.
        /// </summary>
        static NavigationNode[] searchableList = new NavigationNode[1024];

        /// <summary>
        /// Linear scan, so the cost grows with the number of nodes already reached.
        /// </summary>
        static bool isNodeOnSearchableList(NavigationNode node) 
        {
            for (int t = 0; t < searchableLength; t++) if (searchableList[t] == node) return true;

            return false; 
        }

        /// <summary>
        /// Snaps each entity to its nearest visible node and adds both straight legs to the path
        /// length, e.g. legs 1.5 and 2.0 with a 10.0 path give 13.5. A missing entity or node gives
        /// 999999, and no path gives the larger 9999999.
        /// </summary>
        public static float getDistanceBetweenEntities(IngameLiveThing t1, IngameLiveThing t2)
        {
            if (t1 == null || t2 == null) return 999999.0f;

            NavigationNode initialNode = Navigation.getNearestVisibleNode(t1.position);
            if (initialNode == null) return 999999.0f;

            float startDist = (t1.position - initialNode.getCenterPosition()).Length();

            NavigationNode endNode = Navigation.getNearestVisibleNode(t2.position);
            if (endNode == null) return 999999.0f; 

            float endDist = (t2.position - endNode.getCenterPosition()).Length();

            int result;
            NavigationNode[] searchResult = findPathBetweenNodesBF(initialNode, endNode, out result);
            // A failed search leaves result at 0, because nElements is set to 0 before any null
            // return.
            if (result <= 0) return 9999999.0f;

            // The last entry is the end node, whose distanceFromStart is the full path length, or
            // 0 when both entities share a node.
            return startDist + endDist + searchResult[result - 1].sInfo.distanceFromStart;
        }

        /// <summary>
        /// With checkWithoutDoors, a link blocked by an openable counts as passable whatever its
        /// obstructed flag says.
        /// </summary>
        static bool checkObstruction(NeighbourNode node, bool checkWithoutDoors)
        {
            if (checkWithoutDoors && node.obstructedByOpenable) return false;

            return node.obstructed; 
        }

        /// <summary>
        /// Returns the shared buffer with nElements nodes from start (index 0) to end, or null. A
        /// maxPathLength of zero or less means no limit.
        /// </summary>
        public static NavigationNode[] findPathBetweenNodesBF(NavigationNode start, NavigationNode end, out int nElements, float maxPathLength = -1.0f, bool checkWithoutDoors = false)
        {
          
            int i;
            int nodeIndex = -1;
            bool found = false;

            // Also taken when both are null, which gives one null entry and nElements 1.
            if (start == end) 
            {
                navigationResult[0] = start;
                if (start != null) start.sInfo.distanceFromStart = 0.0f;
                nElements = 1;
                return navigationResult;
            }

            // init
            nElements = 0;
            if (start == null) return null;

            // Only the start node is reset here. Other nodes keep stale sInfo from earlier
            // searches until they are first reached, which is why membership is checked against
            // the list instead of the flags.
            start.sInfo.distanceFromStart = 0.0f;
            start.sInfo.treeDepth = 0;
            start.sInfo.parent = null;
            start.sInfo.isSearchable = true;
            searchableList[0] = start;
            searchableLength = 1;

            while (!found) 
            {
                nodeIndex = -1;
                // find node with f(x)
                for (i = 0; i < searchableLength; i++) 
				{
					
					// Picks the open node with the smallest distance; on a tie the earliest index
					// wins.
					if(searchableList[i].sInfo.isSearchable) {
                        if (nodeIndex == -1 || searchableList[i].sInfo.distanceFromStart < searchableList[nodeIndex].sInfo.distanceFromStart) {
                        nodeIndex = i;
                          }
					}
                }

                if (nodeIndex == -1) return null; // out of range
                // The limit is tested on the node about to be expanded, so the last link may pass
                // it: with limit 10, expanding a node at 9 over a 3-long link to end returns a
                // 12-long path.
                if (maxPathLength>0 && (searchableList[nodeIndex].sInfo.distanceFromStart>maxPathLength)) return null; // the path has gone too long.

                searchableList[nodeIndex].sInfo.isSearchable = false;

                //for every neighbour
                NavigationNode currentNode = searchableList[nodeIndex];
                for (i = 0; i < currentNode.neighbourNode.Length; i++)
                {
                    bool isOnSearchableList;

                    NeighbourNode neighbourNode = currentNode.neighbourNode[i];
                    isOnSearchableList = false;
                    // A node already reached is only updated when the new route is strictly
                    // shorter. It is then reopened, even if it was closed.
                    if (isNodeOnSearchableList(neighbourNode.node))
                    {
                        
                        if ((searchableList[nodeIndex].sInfo.distanceFromStart + neighbourNode.distance) >= neighbourNode.node.sInfo.distanceFromStart)
                        {
                            // we can discard this node, and continue
                            continue;
                        }

                        isOnSearchableList = true;
                    }

                    // An obstructed link is retested with a wall-only raycast. A clear ray clears
                    // the link's flag for all later searches. A blocked ray records the active
                    // cell count, so the raycast is skipped until that count changes.
                    if (checkObstruction(neighbourNode, checkWithoutDoors))
                    {
                        if (neighbourNode.obstructionRemovalLastCheck == g.level.activeCellList.Count())
                        {
                            // avoid checking costly to check transparent obstruction again and again
                            continue; 
                        }
                        else if (RayCast.isTargetPositionVisible(
                                currentNode.getCenterPosition(),
                                neighbourNode.node.getCenterPosition(),
                                null, false, RayCastFlags.WallsOnly
                            ))
                        {
                            neighbourNode.obstructed = false;
                        }
                        else
                        {
                            neighbourNode.obstructionRemovalLastCheck = g.level.activeCellList.Count();
                            continue; 
                        }
                    }



                    neighbourNode.node.sInfo.distanceFromStart = searchableList[nodeIndex].sInfo.distanceFromStart + neighbourNode.distance;
                    neighbourNode.node.sInfo.treeDepth = searchableList[nodeIndex].sInfo.treeDepth + 1;
                    neighbourNode.node.sInfo.isSearchable = true;
                    neighbourNode.node.sInfo.parent = searchableList[nodeIndex]; // chain parent to child


                    // Appends only new nodes, so each node appears once in the list.
                    if(!isOnSearchableList) {
                    searchableList[searchableLength] = neighbourNode.node;
                    searchableLength++;
                    }

                    // End is accepted when first reached, not when expanded, so a later, shorter
                    // route to it is not searched for.
                    if (neighbourNode.node == end) // close enough
                    {
                        found = true;
                        break;
                    }


                }
            }

            // last node in found tree
            NavigationNode result;
            // Walks the parents from end, putting each node at its depth: for start→A→end the
            // depths are 0, 1 and 2, so nElements is 3.
            result = end;
            nElements = result.sInfo.treeDepth + 1;
            while(result!=null) 
			{
                navigationResult[result.sInfo.treeDepth] = result;
                result = result.sInfo.parent;
			}



            return navigationResult;
        }







    }
}
