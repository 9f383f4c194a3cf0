/*
 * Wraps the Google Play Games client for an Android activity. BaseGameUtils turns a connection
 * failure or an activity result into a resolution flow or an alert dialog. GooglePlayHelper owns
 * the IGoogleApiClient, tracks sign-in state and forwards leaderboard, achievement and invitation
 * calls to the games API. OnCreate must run before any other GooglePlayHelper method because it
 * builds the client they all use. Sign-in moves through the client callbacks: a successful
 * connection, a failure with no resolution, or a cancelled resolution runs the actions queued by
 * AfterSignInProcess and then empties the queue, and a resolution that was started reports back
 * through OnActivityResult.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Gms.Common;
using Android.Gms.Common.Apis;
using Android.Gms.Games;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using TordeNo;
using Microsoft.Xna.Framework;
using Android.Gms.Games.Achievement;
using Android.Gms.Games.LeaderBoard;

namespace Snippets
{
	public static class BaseGameUtils
	{
		/// <summary>
		/// Returns true only when a resolution activity was actually started, since its outcome
		/// will come back to the activity tagged with requestCode. In every other case it returns
		/// false, after retrying the connection or showing a dialog.
		/// </summary>
		public static bool ResolveConnectionFailure(Activity activity, IGoogleApiClient client, ConnectionResult result, int requestCode, string fallbackErrorMessage)
		{
			if (result.HasResolution)
			{
				try
				{
					// The platform UI launched here reports to the activity's result handler, and
					// GooglePlayHelper.OnActivityResult matches it by comparing the code with
					// RC_SIGN_IN.
					result.StartResolutionForResult(activity, requestCode);
					return true;
				}
				catch (IntentSender.SendIntentException e)
				{
					// If the resolution intent cannot be sent, the connection is simply retried,
					// and false tells the caller that no resolution result is pending.
					client.Connect();
					return false;
				}
			}
			else
			{
				// not resolvable... so show an error message
				var dialog = GooglePlayServicesUtil.GetErrorDialog(result.ErrorCode, activity, requestCode);
				// GetErrorDialog can return null when the error code has no built-in dialog, so
				// the plain alert with the caller's text is the fallback.
				if (dialog != null)
					dialog.Show();
				else
				{
					// no built-in dialog: show the fallback error message
					ShowAlert(activity, fallbackErrorMessage);
				}
				// Returning false means nothing will report back later, so the caller has to clear
				// its own resolving state.
				return false;
			}
		}

		/// <summary>
		/// Does nothing when activity is null. Otherwise it always shows exactly one dialog chosen
		/// from the result code.
		/// </summary>
		public static void ShowActivityResultError(Activity activity, int requestCode,
			Result actResp)
		{
			if (activity == null)
				return;

			Dialog errorDialog = null;

			// The Result enum is cast to int so it can be compared with the raw response codes
			// listed in the cases.
			switch ((int)actResp) {
			case 10004: // app misconfigured
				errorDialog = MakeSimpleDialog(activity, "App misconfigured");
				break;
			case 10002: // sign in failed
				errorDialog = MakeSimpleDialog(activity, "Sign in failed");
				break;
			case 10003: // license failed
				errorDialog = MakeSimpleDialog(activity, "License failed");
				break;
			// For any other code, the dialog comes from the current availability status of Play
			// services rather than from actResp.
			default: // No meaningful Activity Response code, so generate default Google Play Services dialog
				int errorCode = GooglePlayServicesUtil.IsGooglePlayServicesAvailable(activity);
				errorDialog = GooglePlayServicesUtil.GetErrorDialog(errorCode, activity, requestCode);

				if (errorDialog == null) {
					// No default Google Play Services dialog, so show generic alert
					errorDialog = MakeSimpleDialog(activity, "Unknown error");
				}
				break;
			}

			// errorDialog is non-null here, because each case either builds a simple dialog or
			// falls back to one.
			errorDialog.Show();
		}

        /// <summary>
        /// Builds the dialog without showing it. The single OK button has no listener, so tapping
        /// it only dismisses the dialog.
        /// </summary>
        public static Dialog MakeSimpleDialog(Activity activity, string text)
        {
            return new AlertDialog.Builder(activity)
                .SetMessage(text)
                .SetNeutralButton("OK", (IDialogInterfaceOnClickListener)null)
                .Create();
        }

	    /// <summary>
	    /// Builds the same kind of one-button dialog and shows it at once.
	    /// </summary>
	    public static void ShowAlert(Activity activity, string message)
	    {
	        var sa = new AlertDialog.Builder(activity);
	        sa.SetMessage(message);
	        sa.SetNeutralButton("OK", (IDialogInterfaceOnClickListener)null);
	        sa.Create().Show();
	    }
	}

	public class ScoreReceivedInfo
	{
		public long score;
	}

    /// <summary>
    /// True and False are shared static instances, so a handler that changes enable would change it
    /// for every later event.
    /// </summary>
    public class AutomaticConnectionEventArgs : EventArgs
    {
        public bool enable;
        public static AutomaticConnectionEventArgs True = new AutomaticConnectionEventArgs{enable = true};
        public static AutomaticConnectionEventArgs False = new AutomaticConnectionEventArgs{enable = false};
    }

    /// <summary>
    /// Derives from Java.Lang.Object so the same instance can be passed to the Java client as its
    /// connection callbacks, its failure listener and its invitation listener.
    /// </summary>
    public class GooglePlayHelper : Java.Lang.Object,
        IGoogleApiClientConnectionCallbacks, IGoogleApiClientOnConnectionFailedListener ,
            IGamesServices, Android.Gms.Games.MultiPlayer.IOnInvitationReceivedListener
    {
        /// <summary>
        /// Raised with True when a user-requested sign-in starts, and with False when the sign-in
        /// resolution is cancelled. Each raise first checks that a handler is attached.
        /// </summary>
        public delegate void AutomaticConnectionEventHandler(object sender, AutomaticConnectionEventArgs args);
        public event AutomaticConnectionEventHandler AutomaticConnectionStatusChanged;

        // Client used to sign in with Google APIs
        public IGoogleApiClient mGoogleApiClient;

        // Debug
        private static string TAG = "MainActivity";

        // Request codes for the UIs that we show with startActivityForResult:
        private const int RC_SIGN_IN = 9001;
        /// <summary>
        /// These codes are passed to StartActivityForResult. OnActivityResult acts only on
        /// RC_SIGN_IN, so results for the other codes are ignored.
        /// </summary>
        private const int REQUEST_LEADERBOARD = 9002;
        private const int REQUEST_ALL_LEADERBOARDS = 9003;
        private const int REQUEST_ACHIEVEMENTS = 9004;

        // Whether there is a Google Sign In.
        private bool mResolvingConnectionFailure;

        // Whether the user has requested to sign in.
        private bool mSignInClicked;

        // Set to true to automatically start the sign in flow when the Activity starts.
        // Set to false to require the user to click the button in order to sign in.
        // Automatically Sign in upon connecting
        private bool mAutoStartSignInFlow = true;

        // Invitation info
        private Android.Gms.Games.MultiPlayer.IInvitation currentInvitation;

        // Our activity
        private Android.App.Activity mainActivity;

        // Are we actually connected?
        private bool isConnected;

        // Actions to be executed after sign in
        private List<Action> listOfActionsAfterSignIn = new List<Action>();

        // Bundle received when connecting
        public Bundle onConnectedBundle;

        ///////////////////
        public void OnCreate(View _view, bool automaticStartSignIn)
        {
            // The flag is stored before the view check, so a null view throws only after
            // mAutoStartSignInFlow has already been changed.
            mAutoStartSignInFlow = automaticStartSignIn;
            View view = _view;
            if (view == null)
            {
                throw new Exception("View is required");
            }

            // The activity used for dialogs and StartActivityForResult comes from g.activity, not
            // from the view that was passed in.
            mainActivity = g.activity;
            var gamesOptions = GamesClass.GamesOptions.InvokeBuilder().SetShowConnectingPopup(true, (int)Android.Views.GravityFlags.Top).Build();
            var api = GamesClass.API;
            // this is registered both as connection callback and as failure listener, so
            // OnConnected, OnConnectionSuspended and OnConnectionFailed below receive the client's
            // events, and the given view hosts the games popups.
            this.mGoogleApiClient = (IGoogleApiClient)(new GoogleApiClientBuilder(Android.App.Application.Context, (IGoogleApiClientConnectionCallbacks)this, (IGoogleApiClientOnConnectionFailedListener)this)).AddConnectionCallbacks((IGoogleApiClientConnectionCallbacks)this).AddOnConnectionFailedListener((IGoogleApiClientOnConnectionFailedListener)this).AddApi(api, (Api.IApiOptionsHasOptions)gamesOptions).AddScope(GamesClass.ScopeGames).SetViewForPopups(view).Build();
        }

        /// <summary>
        /// Connect is asynchronous, and its outcome arrives later through OnConnected or
        /// OnConnectionFailed.
        /// </summary>
        public void OnStart()
        {
            mGoogleApiClient.Connect();
        }

        public void OnStop()
        {
            mGoogleApiClient.Disconnect();
        }

        /// <summary>
        /// Ignored while connected. Setting mSignInClicked makes OnConnectionFailed try a
        /// resolution even after the automatic attempt has been used up.
        /// </summary>
        public void SignInClicked()
        {
            if (!isConnected)
            {
                mSignInClicked = true;
                this.mGoogleApiClient.Connect();
                if (this.AutomaticConnectionStatusChanged != null)
                    this.AutomaticConnectionStatusChanged(this, AutomaticConnectionEventArgs.True);
            }
        }

        /// <summary>
        /// isConnected is cleared here directly. Only OnConnected sets it back to true.
        /// </summary>
        public void SignOut()
        {
            if (isConnected)
            {
                this.mGoogleApiClient.Disconnect();
                isConnected = false;
            }
        }

        public bool IsSignedIn()
        {
            return isConnected;
        }

        /// <summary>
        /// True while a user-requested connection is pending or a failure resolution is in
        /// progress.
        /// </summary>
        public bool IsSigningIn()
        {
            if (mSignInClicked || this.mResolvingConnectionFailure)
                return true;
            return false;
        }

        /// <summary>
        /// Actions are only queued, never run immediately, even if the client is already connected.
        /// They run at the next OnConnected, at a failure with no resolution, or at a cancelled
        /// sign-in.
        /// </summary>
        public void AfterSignInProcess(Action act)
        {
            listOfActionsAfterSignIn.Add(act);
        }

        /// <summary>
        /// Count is re-read on every pass, so an action added by a running action also runs before
        /// the list is cleared. The Clear means each queued action runs at most once.
        /// </summary>
        private void runActionsAfterSignIn()
        {
            for (int i = 0; i < listOfActionsAfterSignIn.Count; i ++)
            {
                listOfActionsAfterSignIn[i]();
            }
            listOfActionsAfterSignIn.Clear();
        }

        /// <summary>
        /// The button calls Connect without setting mSignInClicked, so a failure after this click
        /// is resolved only while the automatic sign-in flow is still enabled.
        /// </summary>
        public void addButtons(Android.Widget.FrameLayout layout)
        {
            var btn = new SignInButton(mainActivity);
            btn.LayoutParameters = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            layout.AddView(btn);
            btn.Click += delegate(object s, EventArgs e)
            {
                mGoogleApiClient.Connect();
            };
        }

        /// <summary>
        /// The hint bundle is stored and the queued actions run before the invitation listener is
        /// registered, so those actions see isConnected already true.
        /// </summary>
        public void OnConnected(Bundle connectionHint)
        {
            isConnected = true;
            mSignInClicked = false;
            onConnectedBundle = connectionHint;
            runActionsAfterSignIn();

            Android.Gms.Games.GamesClass.Invitations.RegisterInvitationListener(this.mGoogleApiClient, this);
        }

        /// <summary>
        /// Only the most recent invitation is kept, and a new one replaces the previous one.
        /// </summary>
        public void OnInvitationReceived(Android.Gms.Games.MultiPlayer.IInvitation invitation)
        {
            this.currentInvitation = invitation;
        }

        /// <summary>
        /// Clears the stored invitation whatever the given id is, even if the removed one was not
        /// the one stored.
        /// </summary>
        public void OnInvitationRemoved(string invitationId)
        {
            this.currentInvitation = null;
        }

        public Android.Gms.Games.MultiPlayer.IInvitation getInvitation()
        {
            return this.currentInvitation;
        }

        public void discardInvitation()
        {
            this.currentInvitation = null;
        }

        /// <summary>
        /// Marks the client as disconnected and asks it to reconnect straight away.
        /// </summary>
        public void OnConnectionSuspended(int cause)
        {
            isConnected = false;
            mGoogleApiClient.Connect();
        }

        /// <summary>
        /// Failures that arrive while a resolution is in progress are ignored. Otherwise a
        /// resolution is tried only for a user click or for the first automatic attempt, because
        /// mAutoStartSignInFlow is turned off here, so later automatic failures stay silent until
        /// the user clicks.
        /// </summary>
        public void OnConnectionFailed(ConnectionResult connectionResult)
        {
            isConnected = false;
            Android.Util.Log.Debug(TAG, "onConnectionFailed:" + connectionResult);
            if (mResolvingConnectionFailure)
            {
                return;
            }
            if (mSignInClicked || mAutoStartSignInFlow)
            {
                mAutoStartSignInFlow = false;
                mSignInClicked = false;
                mResolvingConnectionFailure = true;
                 // When no resolution activity was started, nothing will reach OnActivityResult.
                 // So the flag is cleared and queued actions run now, letting waiting callers go
                 // on without a signed-in client.
                 if (!BaseGameUtils.ResolveConnectionFailure(mainActivity, mGoogleApiClient,
                        connectionResult, RC_SIGN_IN, "other_error"))
                {
                    mResolvingConnectionFailure = false;
                    runActionsAfterSignIn();
                }
            }
        }

        /// <summary>
        /// Has to be forwarded from the activity's own result handler. Ok reconnects, and Canceled
        /// raises False and flushes the queued actions. Any other result only clears the two
        /// sign-in flags, leaving the queued actions waiting.
        /// </summary>
        public void OnActivityResult(int requestCode, Result resultCode,
            Intent data)
        {
            if (requestCode == RC_SIGN_IN)
            {
                mSignInClicked = false;
                mResolvingConnectionFailure = false;
                if (resultCode == Result.Ok)
                {
                    mGoogleApiClient.Connect();
                }
				else if (resultCode == Result.Canceled)
                {
                    if (this.AutomaticConnectionStatusChanged != null)
                        this.AutomaticConnectionStatusChanged(this, AutomaticConnectionEventArgs.False);
                    runActionsAfterSignIn();
                }
            }
        }

        /// <summary>
        /// The returned intent opens the leaderboard screen, and any exception is caught and
        /// ignored.
        /// </summary>
        public void ShowLeaderboards()
        {
            try
            {
                var intent = GamesClass.Leaderboards.GetAllLeaderboardsIntent(mGoogleApiClient);
                if (intent != null)
                {
                    mainActivity.StartActivityForResult(intent, REQUEST_ALL_LEADERBOARDS);
                }
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Unlike SubmitScore, the id is cast directly and outside the try block, so a non-string
        /// argument throws to the caller.
        /// </summary>
        public void ShowLeaderboard(object _leaderboardId)
        {
            string leaderboardId = (string)_leaderboardId;

            try
            {
                var intent = GamesClass.Leaderboards.GetLeaderboardIntent(mGoogleApiClient, leaderboardId);
                if (intent != null)
                {
                    mainActivity.StartActivityForResult(intent, REQUEST_LEADERBOARD);
                }
            }
            catch (Exception e)
            {
            }

        }

		/// <summary>
		/// The method is async void, so it returns to the caller at the first await. resultReceiver
		/// gets true only for StatusOk, and it is never called for a non-string id or when an
		/// exception is thrown.
		/// </summary>
		public async void SubmitScore(object _leaderboardId, long score, Action<bool> resultReceiver = null)
        {
            string leaderboardId = _leaderboardId as string;
            if (leaderboardId == null)
                return;

			try
			{
				var resultAsync = GamesClass.Leaderboards.SubmitScoreImmediate(mGoogleApiClient, leaderboardId, score);
				var result = await resultAsync.AsAsync<ILeaderboardsSubmitScoreResult>();
				if (resultReceiver != null)
					resultReceiver.Invoke(result.Status.StatusCode == GamesStatusCodes.StatusOk);
			}
			catch (System.Exception e)
        	{
			}
        }

        /// <summary>
        /// Queries the player's score twice with the same time-span argument, once for the public
        /// collection and once for the social collection. act gets null if either status is not OK,
        /// and it is not called at all when an exception is thrown.
        /// </summary>
        public async void GetRankForCurrentPlayer(object _leaderboardId, Action<LeaderboardRank> act)
        {
            string leaderboardId = _leaderboardId as string;
            if (leaderboardId == null)
                return;

            try
            {
                var resAsync = GamesClass.Leaderboards.LoadCurrentPlayerLeaderboardScore(mGoogleApiClient, leaderboardId,
                                        2, LeaderboardVariant.CollectionPublic);
                var res = await resAsync.AsAsync<ILeaderboardsLoadPlayerScoreResult>();

                var resAsync2 = GamesClass.Leaderboards.LoadCurrentPlayerLeaderboardScore(mGoogleApiClient, leaderboardId,
                                        2, (int)LeaderboardVariant.CollectionSocial);
                var res2 = await resAsync2.AsAsync<ILeaderboardsLoadPlayerScoreResult>();

                if (res.Status.StatusCode != GamesStatusCodes.StatusOk || res2.Status.StatusCode != GamesStatusCodes.StatusOk)
                {
                    act(null);
                    return;
                }

                // DisplayRank values are the display strings as the service returns them, and they
                // are stored unparsed.
                var lr = new LeaderboardRank();
                lr.globalRank = res.Score.DisplayRank;
                lr.socialRank = res2.Score.DisplayRank;

                act(lr);
                return;
            }
            catch (System.Exception e)
        	{
			}
        }

        /// <summary>
        /// The unlock result is awaited but never inspected, so success and failure look the same
        /// to the caller.
        /// </summary>
        public async void UnlockFullAchievement(string achievementID)
        {
			try
            {
                var resultAsync = GamesClass.Achievements.UnlockImmediate(mGoogleApiClient, achievementID);
                var result = await resultAsync.AsAsync<IAchievementsUpdateAchievementResult>();
            }
			catch (System.Exception e)
        	{
			}
        }

        /// <summary>
        /// SetSteps is not awaited, so only exceptions thrown synchronously by the call itself are
        /// caught here.
        /// </summary>
        public void SetAchievementProgress(string achievementID, int steps)
        {
            try
            {
                GamesClass.Achievements.SetSteps(mGoogleApiClient, achievementID, steps);
            }
            catch (Exception e)
            {
                
            }
        }

        /// <summary>
        /// Unlike the other screen openers, this one passes the exception message to g.log.
        /// </summary>
        public void ShowAchievements()
        {
            try
            {
                var intent = GamesClass.Achievements.GetAchievementsIntent(mGoogleApiClient);
                if (intent != null)
                {
                    mainActivity.StartActivityForResult(intent, REQUEST_ACHIEVEMENTS);
                }
            }
            catch (Exception e)
            {
                g.log(e.Message);
            }
        }

        public void getPlayerScoreInfo(string leaderboard, int player)
        {
        }
    }

    /// <summary>
    /// Adapts a C# delegate to the Java cancel-listener interface. OnCancelImpl must be set before
    /// the dialog is cancelled, because OnCancel invokes it without a null check.
    /// </summary>
    class DialogInterfaceOnCancelListener : Java.Lang.Object, IDialogInterfaceOnCancelListener
    {
        public Action<IDialogInterface> OnCancelImpl { get; set; }

        public void OnCancel(IDialogInterface dialog)
        {
            OnCancelImpl (dialog);
        }
    }

    /// <summary>
    /// Filled by GetRankForCurrentPlayer with the display ranks from the public and social
    /// collections.
    /// </summary>
    public class LeaderboardRank
    {
        public string socialRank;
        public string globalRank;
    }

}
