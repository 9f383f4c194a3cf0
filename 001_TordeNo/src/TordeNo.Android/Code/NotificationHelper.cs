/// <summary>
/// Schedules and cancels Android alarms that broadcast to AlarmReceiver, using g.activity as the
/// context. sendFutureNotification puts the title, message and id into the intent and sets an RTC
/// wakeup alarm at the given UTC time, converted to milliseconds since the Unix epoch as (ticks −
/// epoch ticks) / 10,000; one second after the epoch gives 1000. The id is the PendingIntent
/// request code, so scheduling the same id again replaces the earlier alarm through UpdateCurrent,
/// and clearNotificationAlarm cancels it by that id.
/// </summary>
public static class NotificationHelper
{
    public static void clearNotificationAlarm(int id)
    {
        Android.Content.Context context  = TordeNo.g.activity;
        Android.Content.Intent broadcastIntent = new Android.Content.Intent(context, typeof(TordeNo.AlarmReceiver));
        Android.App.PendingIntent operation = Android.App.PendingIntent.GetBroadcast(context, id, broadcastIntent, Android.App.PendingIntentFlags.CancelCurrent);
        Android.App.AlarmManager manager = (Android.App.AlarmManager)context.GetSystemService(Android.Content.Context.AlarmService);
        manager.Cancel(operation);
    }

    public static void sendFutureNotification(System.DateTime time_IN_UTC, int id, string message, string title)
    {
		Android.Content.Context context  = TordeNo.g.activity;
        Android.Content.Intent broadcastIntent = new Android.Content.Intent(context, typeof(TordeNo.AlarmReceiver));
        broadcastIntent.PutExtra("title", title);
        broadcastIntent.PutExtra("message", message);
        broadcastIntent.PutExtra("id", id);
        Android.App.PendingIntent pendingIntent = Android.App.PendingIntent.GetBroadcast(context, id, broadcastIntent, Android.App.PendingIntentFlags.UpdateCurrent);
        Android.App.AlarmManager alarmManager = (Android.App.AlarmManager)context.GetSystemService(Android.Content.Context.AlarmService);
        long epoch1 = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc).Ticks;
        long myTime = (time_IN_UTC.Ticks - epoch1) / 10000;
        alarmManager.Set(Android.App.AlarmType.RtcWakeup, myTime, pendingIntent);
    }
}
