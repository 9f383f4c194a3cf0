/*
 * Four directions; by default Up is 0, Down 1, Left 2, Right 3.
 */
namespace TordeNo
{
    public enum Direction4Ways
    {
        Up,
        Down,
        Left,
        Right
    }
}
