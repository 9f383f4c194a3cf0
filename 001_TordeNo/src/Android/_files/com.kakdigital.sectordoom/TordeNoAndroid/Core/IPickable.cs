/*
 * Lets an IngameLiveThing pick an object; the call returns a bool.
 */
namespace TordeNo
{
    public interface IPickable
    {
        bool pick(IngameLiveThing picker);
    }
}
