/*
 * Provides the platform ThreadTools: UI work goes through the delegate from setUIFunc, background
 * work goes to the .NET thread pool, and exceptions from queued work are discarded.
 */
using System;
using Microsoft.Xna.Framework;

namespace Snippets {
	public class PlatformThreadTools : ThreadTools {
		public static void initialize() {
			instance = new PlatformThreadTools();
		}

		private static RunOnUIThreadFunc uiFunc;

		public delegate void RunOnUIThreadFunc(Action action);

		public static void setUIFunc(RunOnUIThreadFunc func) {
			uiFunc = func;
		}

		private static void runWithNoExceptions(Action act) {
			try {
				act();
			} catch {
				// Nothing to do
			}
		}

		/// <summary>
		/// setUIFunc must have been called first, since uiFunc is otherwise null.
		/// </summary>
		protected override void _runInUIThread(Action act) {
			uiFunc(new Action(() => {
				runWithNoExceptions(act);
			}));
		}

		protected override void _runInThreadPool(Action act) {
			System.Threading.ThreadPool.QueueUserWorkItem((object state) => {
				runWithNoExceptions(act);
			});
		}

		/// <summary>
		/// Blocks the calling thread for the given milliseconds.
		/// </summary>
		protected override void _sleep(int milis) {
			System.Threading.Tasks.Task.Delay(milis).Wait();
		}
	}
}
