using Microsoft.Xna.Framework;

namespace snippets_PCL
{
    //! One piece of debris flying off, as FlyingDebrisManager keeps them.
    internal struct FlyingDebris
    {
        /// <summary>
        /// A struct: changing a copy of a piece leaves the stored one unchanged.
        /// </summary>
        public bool used;
        public Vector2 position;
        public Vector2 speed;
        public float alpha;
        public int dropColor;
    }
}
