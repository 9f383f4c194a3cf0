/*
 * Holds only a private static table of eight orientation names.
 */
using Microsoft.Xna.Framework;
using Snippets;

namespace TordeNo
{
    public static class SetupEnemies
    {
        static string[] orientationNames = new string[] { "front", "right", "back", "left","FR","BR","BL","FL" };
    }
}
