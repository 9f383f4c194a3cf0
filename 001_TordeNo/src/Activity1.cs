/*
 * Hosts the game as an Android activity. OnCreate fills global state in g, creates XNAMain, places
 * the game's View in a FrameLayout and starts the game loop. The same layout is handed to the
 * Google Play helper. The other lifecycle overrides pass events on to services stored in g, most
 * of them through null-conditional calls, so a service that has not been created yet is skipped.
 */
using System;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.App;
using Android.Content.PM;
using Android.Content;
using Android.Widget;
using Android.Views;
using Android.Graphics.Drawables;
using Android.Util;
using Microsoft.Xna.Framework;
using Snippets;

namespace TordeNo
{
	[Activity(

		Label = "Zombie Rail Shooter",
		MainLauncher = false,
        Icon = "@drawable/ic_launcher",
		Theme = "@android:style/Theme.NoTitleBar",
        ScreenOrientation = ScreenOrientation.Landscape,
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize,
        LaunchMode = Android.Content.PM.LaunchMode.SingleTop,
        AlwaysRetainTaskState = true)
    ]

    public class Activity1 : AndroidGameActivity
    {
		/// <summary>
		/// Created in OnCreate; null until then.
		/// </summary>
		FrameLayout layout;

		public FrameLayout getLayout()
		{
			return layout;
		}

		private RelativeLayout.LayoutParams getLayoutParams(LayoutRules vertical, LayoutRules horizontal)
		{
			// -2 is the Android wrap-content size for both width and height; the two rules passed
			// in are then added to these params.
			RelativeLayout.LayoutParams param = new RelativeLayout.LayoutParams(-2, -2);
			param.AddRule(vertical);
			param.AddRule(horizontal);

			return param;
		}

		//---------------------------

		void myRunOnUIThread( Action act)
		{
			// Handed to PlatformThreadTools in OnCreate so code outside the activity can post
			// actions to the Android UI thread.
			RunOnUiThread(act);
		}

        protected override void OnCreate(Bundle bundle)
        {
			// The version name reaches g.packageVersion only when package info is returned.
			PackageInfo info = PackageManager.GetPackageInfo(PackageName, 0);
			if (info != null)
			{
				g.packageVersion = info.VersionName;
			}

            // Set before the game exists, so the first MainFSM.Draw runs Initialization.initialize
            // and then moves to FSM_LOAD_P1.
            g.status = FSMStatus.FSM_INITIALIZE;

            // Runs before XNAMain is constructed, so the services its preConstructor registers go
            // into an empty registry even when the activity is created again.
            ServiceManager.ClearServices();

	        base.OnCreate(bundle);

	        g.AndroidAssets = Assets;
	        g.activity = this;
			PlatformThreadTools.setUIFunc(myRunOnUIThread);

			DisplayMetrics displayMetrics = new DisplayMetrics();
			WindowManager.DefaultDisplay.GetMetrics(displayMetrics);

            // Scales density to an 800-pixel-wide reference: density 2.0 at 1600 px wide gives
            // 1.0, and density 1.5 at 800 px gives 1.5.
            g.densityMultiplier = (displayMetrics.Density * 800) / displayMetrics.WidthPixels;

			XNAMain _game = new XNAMain();

			RelativeLayout.LayoutParams param = getLayoutParams(LayoutRules.AlignParentTop,LayoutRules.AlignParentLeft);

			layout = new FrameLayout(this);
			// The game's View is looked up in its service container by type and becomes the
			// layout's child.
			layout.AddView((View)_game.Services.GetService(typeof(View)), param);

            // Whenever the helper reports a change in automatic sign-in, the flag is stored in
            // config; the stored flag is then passed to the helper's OnCreate.
            g.gamesServices = new GooglePlayHelper();
		    (g.gamesServices as GooglePlayHelper).AutomaticConnectionStatusChanged +=
		        (s, e) => { g.cfg.playServicesAutomaticSignIn = e.enable; };

            (g.gamesServices as GooglePlayHelper).OnCreate(layout, g.cfg.playServicesAutomaticSignIn); //Provide your layout here to display the popup window

            SetContentView(layout);

            // SplashScreen leaves -1 when it was not opened from a notification, and -2 means it
            // never ran, so only a real notification id is tracked.
            if( SplashScreen.notificationID >= 0)
                TrackerManager.trackEvent("notId",SplashScreen.notificationID.ToString());

            ReferrerCatcher.sendToServer();

	        // Started last, after the content view is set.
	        _game.Run();
        }

		//-------------------------------

		protected override void OnStart()
		{
            base.OnStart();

            (g.gamesServices as GooglePlayHelper)?.OnStart();
		}

		//-------------------------------

		protected override void OnStop()
		{
            base.OnStop();
            g.online.server?.OnStop();

            (g.gamesServices as GooglePlayHelper)?.OnStop();
		}

		//---------------------------------

	    protected override void OnResume ()
	    {
	        base.OnResume ();
	        g.rewardsManager?.OnResume();
	    }

		//----------------------------------

		protected override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);
		}

		//---------------------------------

		protected override void OnActivityResult (int requestCode, Android.App.Result resultCode, Android.Content.Intent data)
		{
            
            // The in-app manager sees the result before the base call; the Play helper and online
            // server get it afterwards.
            if( g.inAppManager != null)
			    g.inAppManager.handleActivityResult(requestCode, resultCode, data);

			base.OnActivityResult (requestCode, resultCode, data);


            (g.gamesServices as GooglePlayHelper)?.OnActivityResult(requestCode, resultCode, data);
		    g.online.server?.OnActivityResult(requestCode, resultCode, data);

        }

		//-----------------------------------

		protected override void OnPause()
		{		
			base.OnPause();
	        g.rewardsManager?.OnPause();
		}

		//--------------------------------------------
		protected override void OnDestroy()
		{
			base.OnDestroy();

            g.rewardsManager?.OnDestroy();
		}
    }
}
