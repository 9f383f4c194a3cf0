// Stand-in for Android's AlarmManager: keeps the alarms set (AlarmManager.alarms); nothing fires by itself.
using System.Collections.Generic;

namespace Android.App
{
	public class AlarmManager
	{
		public static readonly List<Alarm> alarms = new List<Alarm>();

		//! An alarm for the same pending intent is replaced, as on Android.
		public void Set(AlarmType type, long triggerAtMillis, PendingIntent operation)
		{
			lock(alarms)
			{
				alarms.RemoveAll(a => a.Operation.sameAs(operation));
				alarms.Add(new Alarm { Type = type, TriggerAtMillis = triggerAtMillis, Operation = operation });
			}
		}

		public void Cancel(PendingIntent operation)
		{
			lock(alarms)
				alarms.RemoveAll(a => a.Operation.sameAs(operation));
		}

		public class Alarm
		{
			public AlarmType Type;
			public long TriggerAtMillis;
			public PendingIntent Operation;
		}
	}

	public enum AlarmType
	{
		RtcWakeup = 0
	}
}
