// Stand-in for Android's PendingIntent: keeps the intent and what it targets; Send() starts the
// activity or calls the BroadcastReceiver's OnReceive, as the system would when it fires.
using System;
using Android.Content;

namespace Android.App
{
	public class PendingIntent
	{
		public Context Context { get; private set; }
		public int RequestCode { get; private set; }
		public Intent Intent { get; private set; }
		public bool IsBroadcast { get; private set; }

		public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
		{
			return new PendingIntent { Context = context, RequestCode = requestCode, Intent = intent };
		}

		public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
		{
			return new PendingIntent { Context = context, RequestCode = requestCode, Intent = intent, IsBroadcast = true };
		}

		public void Send()
		{
			if(IsBroadcast)
				((BroadcastReceiver)Activator.CreateInstance(Intent.Component)).OnReceive(Context, Intent);
			else
				ActivityHost.startActivity(Intent);
		}

		//! Android's match: the same kind, request code and target.
		internal bool sameAs(PendingIntent other)
		{
			return other != null && IsBroadcast == other.IsBroadcast && RequestCode == other.RequestCode
				&& Intent.Component == other.Intent.Component && Intent.Action == other.Intent.Action;
		}
	}

	[Flags]
	public enum PendingIntentFlags
	{
		UpdateCurrent = 0x08000000,
		CancelCurrent = 0x10000000
	}
}
