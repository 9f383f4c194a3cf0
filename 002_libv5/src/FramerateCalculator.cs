using System;

namespace Snippets
{
	/*!
		Keeps an average number of frames per second for a given amount of time. Useful to
		keep the real average number of FPS of a simulation, smoothing out peaks and drops.
		Collects about two seconds of frames to calculate the average, and then starts 
		collecting again.
	*/
	public class FramerateCalculator
	{
		//! Total number of frames accumulated since the last check
		int nFrame = 0;

		//! System ticks accumulated since the last check.
		private Int64 accumulatedTicks = 0;

		//! Last time point, to calculate the time passed between each frame.
		DateTime lastTime;

		//! Framerate for the last measuring period.
		private double frameRateLastFrames = -1;

		//! Number of time points stored.
		private int framerateCounts = 0;

		//! Sum of all framerates, to calculate the arithmetic average.
		private double framerateAccumulate = 0.0;

		//! Creates a new instance and resets it.
		public FramerateCalculator()
		{
			reset();
		}

		//! Resets the values.
		public void reset()
		{
			nFrame = 0;

			frameRateLastFrames = -1;
			framerateCounts = 0;
			framerateAccumulate = 0.0;
			accumulatedTicks = 0;
		}

		//! Registers a new frame and updates the framerate when enough time has passed.
		public void newFrame()
		{
			// At the start of each period the clock restarts, so the gap since the previous
			// period's last frame is not counted.
			if(nFrame == 0)
			{
				accumulatedTicks = 0;
				lastTime = DateTime.Now;
			}

			// Records number of frames for calculating the framerate later
			nFrame++;

			// Performs time measuring
			DateTime thisTimepoint = DateTime.Now;
			TimeSpan interval = thisTimepoint.Subtract(lastTime);

			lastTime = thisTimepoint;

			accumulatedTicks += interval.Ticks;

			// Calculates framerate for stats display
			if(accumulatedTicks > 2E7)
			{
				// For example, 120 frames over 2.05 s gives about 58.5 fps.
				double d = accumulatedTicks/1E7;
				// accumulatedTicks is reset on the next frame through the nFrame == 0 branch.
				frameRateLastFrames 	= nFrame/d;

				nFrame = 0;

				framerateCounts++;
				framerateAccumulate += frameRateLastFrames;

			}
		}

		public float getFramerate()
		{
			// Returns -1 until the first two-second period completes.
			return (float)frameRateLastFrames;
		}
	}
}
