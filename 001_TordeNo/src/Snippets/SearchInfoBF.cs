namespace TordeNo
{
    //! What a breadth-first path search keeps on each navigation node.
    public struct SearchInfoBF
    {
        public float distanceFromStart;
        public int treeDepth;
        /// <summary>
        /// The node this one was reached from in the search.
        /// </summary>
        public NavigationNode parent;
        public bool isSearchable;
    }
}
