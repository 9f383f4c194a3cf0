/*
 * Static entry points that forward sleeping and thread dispatch to a platform subclass stored in
 * instance.
 */
using System;

namespace Snippets {
    public abstract class ThreadTools {
        /// <summary>
        /// A derived class must set this before any static call, otherwise those calls throw
        /// NullReferenceException.
        /// </summary>
        protected static ThreadTools instance;

        protected abstract void _sleep(int milis);
        protected abstract void _runInThreadPool(Action act);
        protected abstract void _runInUIThread(Action act);

        public static void runInThreadPool(Action act) {
            instance._runInThreadPool(act);
        }

        public static void runInUIThread(Action act) {
            instance._runInUIThread(act);
        }

        public static void sleep(int milis) {
            instance._sleep(milis);
        }

    }
}
