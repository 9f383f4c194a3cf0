/*
 * Two-valued left or right direction, internal to the menu namespace.
 */
namespace TordeNo.Menu
{
    internal enum ButtonDirection
    {
        Left,
        Right
    }
}
