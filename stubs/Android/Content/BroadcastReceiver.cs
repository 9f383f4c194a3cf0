// Stand-in for Android's BroadcastReceiver and its [BroadcastReceiver] attribute; PendingIntent.Send calls OnReceive.
using System;

namespace Android.Content
{
	public abstract class BroadcastReceiver
	{
		public abstract void OnReceive(Context context, Intent intent);
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class BroadcastReceiverAttribute : Attribute
	{
	}
}
