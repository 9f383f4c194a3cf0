/*
 * Declares one callback that is handed a URL string.
 */
namespace Snippets
{
    public interface ISafeHttpNotify
    {
        void safeHttpNotify(string url);
    }
}
