/*
 * Launcher activity, kept out of history, that records the "notId" extra in a static field and
 * starts Activity1.
 */
using Android.App;
using Android.OS;
using Android.Widget;          // Buttons are in here
using Android.Views;
using Android.Content.PM;

namespace TordeNo
{
	[Activity(Theme = "@style/Theme.Splash", MainLauncher = true, ScreenOrientation = ScreenOrientation.Landscape, NoHistory = true)]
	public class SplashScreen : Activity
	{
	    /// <summary>
	    /// Stays -2 until OnCreate runs; becomes -1 when the intent has no "notId".
	    /// </summary>
	    public static int notificationID = -2;

		protected override void OnCreate( Bundle bundle )
		{
            base.OnCreate(bundle);
            notificationID = Intent.GetIntExtra("notId", -1);
		    base.StartActivity(typeof (Activity1));
		}
	}
}
