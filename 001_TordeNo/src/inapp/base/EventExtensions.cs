using System;

namespace Snippets
{
    static class EventExtensions
    {
        //! Calls the event's handlers, if it has any.
        public static void raise<T>(this EventHandler<T> handler, object sender, T args) where T : EventArgs
        {
            if (handler != null)
                handler(sender, args);
        }
    }
}
