/*
 * Enumerates the three brick kinds: normal, strong and indestructible.
 */
namespace TordeNo
{
    public enum BrickType
    {
        BT_NORMAL,
        BT_STRONG,
        BT_INDESTRUCTIBLE
    }
}
