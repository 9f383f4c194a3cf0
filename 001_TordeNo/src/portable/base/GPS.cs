/*
 * Reports no location: hasCorrectLocation is always false, both coordinates are 0, and initialize
 * ignores its argument.
 */
using Microsoft.Xna.Framework;

namespace Snippets
{
    class GPS
    {
        public static void initialize(bool _disableOnCorrectData)
        {
        }

        public static bool hasCorrectLocation()
        {
            return false;
        }

        public static double getLongitude()
        {
            return 0;
        }

        public static double getLatitude()
        {
            return 0;
        }
    }
}
