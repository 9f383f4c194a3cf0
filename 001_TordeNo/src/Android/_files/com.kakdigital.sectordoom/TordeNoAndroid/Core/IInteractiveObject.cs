/*
 * One action hook, called with a Cell as sender.
 */
namespace TordeNo
{
    public interface IInteractiveObject
    {
        void objectAction(Cell sender);
    }
}
