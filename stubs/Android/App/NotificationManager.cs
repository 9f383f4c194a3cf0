// Stand-in for Android's NotificationManager: keeps each notification by id (NotificationManager.notifications).
using System.Collections.Generic;

namespace Android.App
{
	public class NotificationManager
	{
		public static readonly Dictionary<int, Notification> notifications = new Dictionary<int, Notification>();

		public void Notify(int id, Notification notification)
		{
			lock(notifications)
				notifications[id] = notification;
		}
	}
}
