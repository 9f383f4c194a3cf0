// Stand-in for the Google Analytics tracker: keeps each event and screen it is sent (events, screens) and sends nothing.
using System;
using System.Collections.Generic;

namespace Snippets
{
	public class GoogleTracker
	{
		//! A keep-alive is due when this long (ms of the game's clock) has passed since the last screen sent.
		const int KeepAlivePeriod = 60000;

		readonly Func<int> currentMilis;
		int lastKeepAlive;

		public string userId;
		public bool started;
		public readonly List<string[]> events = new List<string[]>();
		public readonly List<string> screens = new List<string>();

		public GoogleTracker(string trackerId, string appName, string appVersion, Func<bool> isAppExiting, Func<int> currentMilis)
		{
			this.currentMilis = currentMilis;
		}

		public void setUserID(string id)
		{
			userId = id;
		}

		public void trackStart()
		{
			started = true;
		}

		public void trackEvent(string category, string action, string label)
		{
			lock(events)
				events.Add(new[] { category, action, label });
		}

		public void keepAlive(string screen)
		{
			lock(screens)
				screens.Add(screen);
			lastKeepAlive = currentMilis();
		}

		public bool requiresKeepAlive()
		{
			return currentMilis() - lastKeepAlive >= KeepAlivePeriod;
		}
	}
}
