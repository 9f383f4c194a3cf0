/*
 * Runs the game inside an Android activity. OnCreate records the package version and name, sets
 * the status to initialize, clears services and sets up a UI-thread dispatcher. It then puts the
 * game's View in a FrameLayout and wires the Google Play helper and online server before starting
 * the game loop, which is the last step. After sign-in, OnGooglePlayServicesConnected picks up a
 * pending multiplayer invitation. The start, stop and activity-result callbacks are forwarded to
 * the helper, and activity results also go to the server.
 */
using System;

using Android.OS;
using Android.App;
using Android.Net;
using Android.Util;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Database;

using Microsoft.Xna.Framework;

namespace TordeNo {
	[Activity (Label = "Master Brick Breaker",
		MainLauncher = false,
	    Icon = "@drawable/ic_launcher",
		Theme = "@android:style/Theme.NoTitleBar",
		ScreenOrientation = ScreenOrientation.Portrait,
		ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden,
		LaunchMode = Android.Content.PM.LaunchMode.SingleTop,
		//Don't start the game over if the Market 'launches' us
		AlwaysRetainTaskState=true)]
	public class MainActivity : Microsoft.Xna.Framework.AndroidGameActivity {

		private FrameLayout layout;
		public FrameLayout getLayout() { return layout; }
		
		/// <summary>
		/// Builds wrap-content layout params with one vertical and one horizontal alignment rule
		/// added.
		/// </summary>
		private RelativeLayout.LayoutParams getLayoutParams(LayoutRules vertical, LayoutRules horizontal) 
		{
			
			var p = new RelativeLayout.LayoutParams(RelativeLayout.LayoutParams.WrapContent
				, RelativeLayout.LayoutParams.WrapContent);
			p.AddRule(vertical);
			p.AddRule(horizontal);
			
			return(p);
		}
		
		
		/// <summary>
		/// Adapter with the Action signature expected by PlatformThreadTools.setUIFunc, so code
		/// outside the activity can post work to the Android UI thread.
		/// </summary>
		private void myRunOnUIThread( System.Action act ) {
			RunOnUiThread( act );
		}
		
		
		protected override void OnCreate(Bundle bundle) {
			

			// Flag 0 asks for no extra package details; only the version name and package name are
			// used.
			var pinfo = ApplicationContext.PackageManager.GetPackageInfo(ApplicationContext.PackageName, 0);
			if (pinfo != null) {
				g.packageVersion = pinfo.VersionName;
				g.androidPackageName = pinfo.PackageName;
			}

			g.status = FSMStatus.FSM_INITIALIZE;
			Snippets.ServiceManager.ClearServices();
			base.OnCreate(bundle);
			g.AndroidAssets = Assets;
			g.activity = this;
			
			base.OnCreate (bundle);

			// Must run before the game is created so that anything the game does on startup can
			// already post to the UI thread.
			Snippets.PlatformThreadTools.setUIFunc( myRunOnUIThread );
			
			DisplayMetrics displaymetrics = new DisplayMetrics();
			WindowManager.DefaultDisplay.GetMetrics(displaymetrics);
			
			
			//ACTIVITY
			var game = new XNAMain();
			var paramXna = getLayoutParams(LayoutRules.AlignParentTop, LayoutRules.AlignParentLeft);
			
			
			layout = new FrameLayout(this);
			// The game exposes its rendering surface as a View through its service container; it
			// is pinned top-left in the layout.
			layout.AddView((View)game.Services.GetService(typeof(View)), paramXna);
			
			g.gamesServices = new Snippets.GooglePlayHelper();
			(g.gamesServices as Snippets.GooglePlayHelper).AfterSignInProcess(OnGooglePlayServicesConnected);
			g.online.server = new GPSOnlineServer();
            (g.gamesServices as Snippets.GooglePlayHelper).AutomaticConnectionStatusChanged += (object s, Snippets.AutomaticConnectionEventArgs e) => 
                {
                    g.cfg.playServicesAutomaticSignIn = e.enable;
                };
			(g.gamesServices as Snippets.GooglePlayHelper).OnCreate(layout, g.cfg.playServicesAutomaticSignIn);
			
			this.SetContentView(layout);
            
			// Tracked only when the notification ID is zero or more.
			if (SplashScreen.notificationID >= 0) {
				TrackerManager.trackEvent("notId", SplashScreen.notificationID.ToString(), "");
			}
			
			ReferrerCatcher.sendToServer();
			// Started last, after the layout, services and server exist, because the game reads
			// them from its first frame.
			game.Run();
		}
		
		/// <summary>
		/// Runs after sign-in. It returns quietly when there is no connection bundle or no
		/// "invitation" entry. Otherwise it stores the invitation as pending and tracks whether
		/// this is a first run.
		/// </summary>
		private void OnGooglePlayServicesConnected() {
			var bundle = (g.gamesServices as Snippets.GooglePlayHelper).onConnectedBundle;
			if (bundle == null)
				return;

			var invitation = bundle.GetParcelable("invitation");
			if (invitation == null)
				return;


			// The as-cast stores null if the parcelable is not an IInvitation.
			g.online.pendingStartInvitation = invitation as Android.Gms.Games.MultiPlayer.IInvitation;
			
			if (g.firstExecution) {
				TrackerManager.trackEvent("invited", "new_player", "");
			}
			else {
				TrackerManager.trackEvent("invited", "existing_player", "");
			}
		}
		
		protected override void OnStart() {
			base.OnStart();
			(g.gamesServices as Snippets.GooglePlayHelper)?.OnStart();
		}
		
		protected override void OnStop() {
			base.OnStop();
			(g.gamesServices as Snippets.GooglePlayHelper)?.OnStop();
		}

		protected override void OnActivityResult(int requestCode, Result resultCode, Intent data) {
			
			base.OnActivityResult(requestCode, resultCode, data);
			(g.gamesServices as Snippets.GooglePlayHelper)?.OnActivityResult(requestCode, resultCode, data);
			g.online.server?.OnActivityResult(requestCode, resultCode, data);
			
			// Results for this request code are logged under a "share" event, with the result code
			// name as the label.
			if (requestCode == 12379) {
				TrackerManager.trackEvent("share", resultCode.ToString(), "");
			}
		}
		
		protected override void OnResume() {
			base.OnResume();
		}
		
		protected override void OnSaveInstanceState(Bundle outState) {
			base.OnSaveInstanceState(outState);
		}
		
		protected override void OnPause() {
			base.OnPause();
		}
		
		protected override void OnDestroy() {
			base.OnDestroy();
		}
	}
	
}
