using Microsoft.Xna.Framework;

namespace Snippets
{
    //! Map positions (X, Y) and world positions (X, height, Z): the map's Y is the world's Z.
    public static class VectorExtensions
    {
        public static Vector3 asVector3(this Vector2 v)
        {
            return new Vector3(v.X, 0, v.Y);
        }

        public static Vector2 asVector2(this Vector3 v)
        {
            return new Vector2(v.X, v.Z);
        }
    }
}
