using System.Diagnostics;

namespace Snippets
{
	//! Times parts of a frame: stopwatch n adds up the time between its start and stop calls.
	public static class Profiler
	{
		static readonly Stopwatch[] stopwatches = new Stopwatch[16];

		public static void startStopwatch(int n)
		{
			if (stopwatches[n] == null)
				stopwatches[n] = new Stopwatch();
			stopwatches[n].Start();
		}

		public static void stopStopwatch(int n)
		{
			if (stopwatches[n] != null)
				stopwatches[n].Stop();
		}
	}
}
