using System;

namespace Snippets
{
	/*!
		\brief Class for keeping track of game time.

		Every update it gets new values for time from the game time class. If 
		the time since last update is too high (for example, while pausing), it sets 
		it to a maximum value. Also is able to perform some useful time calculations for
		animation.

		There's a version for the Update and the Draw method
	*/
	public class TordeNoTime
	{
		//! Elapsed seconds this update.
		public float secondsThisFrame;

		//! Miliseconds elapsed since started.
		/*! The miliseconds that have passed since the start, so when the app is paused, this counter doesn't increase. */
		public int totalMilis;

		//! Elapsed time this frame.
		public TimeSpan timeSpan;

		//! True if we're running the Update method now.
		private bool runningOnUpdate;

		//! Miliseconds elapsed at the last Update method.
		private int totalMilisLastUpdate;

		//! Miliseconds elapsed at the last Draw method
		private int totalMilisLastDraw;

		//! Miliseconds elapsed at the actual (if in Update), or the last, ((totalMilisLastDraw) if in Draw).
		private int totalMilisCurrentUpdate;

		//! Miliseconds elapsed at the actual (if in Draw), or the last, ((totalMilisLastUpdate) if in Update).
		private int totalMilisCurrentDraw;

		//! Max seconds that can elapse in a Update.
		private float maxSecondsUpdate;

		//! Max seconds that can elapse in a Draw.
		private float maxSecondsDraw;

		//! \brief Function taking TordeNoTime and returning void.
		public delegate void TordeNoTimeEvent(TordeNoTime kgt);

		//! Event to create an effect at the Update start.
		public event TordeNoTimeEvent OnUpdateStart;

		//! Event to create an effect at the Draw start.
		public event TordeNoTimeEvent OnDrawStart;

		//! Creates a time track instance, with optional values for setting maximum frame lengths.
		public TordeNoTime(int milisPerFrameLimitUpdate = 100000, int milisPerFrameLimitDraw = 100000)
		{
			secondsThisFrame = 0;
			// Empty handlers keep the events non-null when invoked below.
			OnUpdateStart += delegate(TordeNoTime kgt){};
			OnDrawStart += delegate(TordeNoTime kgt){};
			// The defaults cap a frame at 100 seconds.
			setFrameLimitsInMilis(milisPerFrameLimitUpdate, milisPerFrameLimitDraw);
		}

		//! Sets maximum frame limit times for the Update and the Draw. Superfluous frame will be lost.
		public void setFrameLimitsInMilis(int milisPerFrameLimitUpdate, int milisPerFrameLimitDraw)
		{
			// For example, 50 ms becomes 0.05 s.
			maxSecondsUpdate = (float)milisPerFrameLimitUpdate / 1000.0f;
			maxSecondsDraw = (float)milisPerFrameLimitDraw / 1000.0f;
		}

		//! Loads values from the gameTime instance into ours.
		public void getDataFromTimespans(TimeSpan elapsedTime, TimeSpan totalTime, bool runningOnUpdate = false)
		{
			// Only secondsThisFrame is clamped. totalMilis keeps the real total time that
			// everyNthMili and squareWaveUp use.
			secondsThisFrame = (float)elapsedTime.TotalSeconds;
			totalMilis = (int)totalTime.TotalMilliseconds;
			if(runningOnUpdate)
			{
				if(this.secondsThisFrame > maxSecondsUpdate)
				{
					this.secondsThisFrame = maxSecondsUpdate;
				}
			}
			else
			{
				if(this.secondsThisFrame > maxSecondsDraw)
				{
					this.secondsThisFrame = maxSecondsDraw;
				}
			}

			this.runningOnUpdate = runningOnUpdate;

			if(runningOnUpdate)
			{
				// Update and Draw keep separate previous and current values, so everyNthMili
				// compares within the same loop.
				totalMilisLastUpdate = totalMilisCurrentUpdate;
				totalMilisCurrentUpdate = totalMilis;
			}
			else
			{
				totalMilisLastDraw = totalMilisCurrentDraw;
				totalMilisCurrentDraw = totalMilis;
			}

			// Parts in 100 nanoseconds.
			timeSpan = new TimeSpan((long)(secondsThisFrame * 10000000f));

			// Handlers run after every field has been updated.
			if(runningOnUpdate)
				OnUpdateStart(this);
			else
				OnDrawStart(this);
		}

		//! True if the current counter (Update or Draw) has passed a "every 'milis' " barrier. Example, if milis is 1000, every second returns true (only if previous call was more than 1 second ago, and near 1 seconds ago).
		public bool everyNthMili(int milis)
		{
			if(milis <= 0)
				return false;

			// Check if each second
			if(totalMilis / milis != (runningOnUpdate ? totalMilisLastUpdate : totalMilisLastDraw) / milis)
				return true;
			else
				return false;
		}

		//! Returns true if we're at a given time (miliseconds) of the counter slot. For example, milisUp = 1000, milisDown = 500 returns true during one second and false during half a second after that, continuously.
		public bool squareWaveUp(int milisUp, int milisDown = -1)
		{
			// A negative milisDown gives a symmetric wave.
			if(milisDown < 0)
				milisDown = milisUp;

			// milisUp + milisDown must be positive, since the modulo below divides by it.
			int z = milisDown + milisUp;
			
			// For 1000 up and 500 down, the period is 1500: 1200 is true and 1400 is false.
			if(totalMilis % z < milisUp)
				return true;
			else
				return false;
		}
		//! True if this is the Update loop, false if we're in Draw.
		public bool isRunningOnUpdate()
		{
			return runningOnUpdate;
		}
	}
}
