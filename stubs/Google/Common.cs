// Stand-in for Google Play services' common part (Android.Gms.Common): services are present, so no error dialog.
using System;
using Android.App;
using Android.Content;

namespace Android.Gms.Common
{
	public class ConnectionResult
	{
		public int ErrorCode { get; }
		public bool HasResolution => false;

		public void StartResolutionForResult(Activity activity, int requestCode)
		{
			throw new IntentSender.SendIntentException();
		}
	}

	public static class GooglePlayServicesUtil
	{
		public static int IsGooglePlayServicesAvailable(Context context)
		{
			return 0;
		}

		//! No error has a Google dialog here: callers show their own message.
		public static Dialog GetErrorDialog(int errorCode, Activity activity, int requestCode)
		{
			return null;
		}
	}

	public class SignInButton : Android.Views.View
	{
		public SignInButton(Context context)
		{
		}
	}
}

namespace Android.Content
{
	public class IntentSender
	{
		public class SendIntentException : Exception
		{
		}
	}
}
