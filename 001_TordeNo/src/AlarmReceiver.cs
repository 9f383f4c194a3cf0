/*
 * Turns an alarm broadcast into a system notification. Its title, text and id come from the intent
 * extras, and tapping the notification opens SplashScreen with the same id as "notId".
 */
using Android.App;
using Android.Content;
using Android.OS;

namespace TordeNo
{
	[BroadcastReceiver]
	public class AlarmReceiver : BroadcastReceiver
	{
		public override void OnReceive(Context context, Intent intent)
		{
			string message = intent.GetStringExtra("message");
			string title = intent.GetStringExtra("title");
			// When no "id" extra is present this is 0; a later notification with the same id
			// replaces the earlier one in Notify.
			int id = intent.GetIntExtra("id", 0);

			Intent i = new Intent(context, typeof(SplashScreen));
			i.PutExtra("notId", id);
			// Request code 0 and CancelCurrent replace any earlier pending intent for
			// SplashScreen, so the tap carries this notification's id.
			PendingIntent pendingIntent = PendingIntent.GetActivity(context, 0, i, PendingIntentFlags.CancelCurrent);

			Notification notification = new Notification.Builder(context).SetAutoCancel(true)
					.SetContentTitle(title)
					.SetContentText(message)
					.SetSmallIcon(Resource.Drawable.ic_launcher)
					.SetDefaults(NotificationDefaults.All)
					.SetContentIntent(pendingIntent)
			.Build();

			var notificationManager = (NotificationManager)context.GetSystemService(Android.Content.Context.NotificationService);
			notificationManager.Notify(id, notification);
		}
	}
}
