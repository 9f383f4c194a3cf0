/*
 * Wraps an AdMob rewarded video. The status cycles from Waiting to Fetching to Fetched to Playing
 * and back to Waiting. initialize must run first, and update must then be called every frame to
 * count down and trigger loads. Each reward is passed to the callback given to the constructor.
 */
using Android.Content;
using Android.Gms.Ads;
using Android.Gms.Ads.Reward;
using Android.Runtime;
using Android.Widget;
using Java.Lang;
using System;

namespace Snippets
{
	internal class AdmobRewards : Java.Lang.Object, IRewardedVideoAdListener, IJavaObject, IDisposable
	{
		public delegate void GetRewardFunc(string rewardType, int amount);

		private enum AdStatus
		{
			Waiting,
			Fetching,
			Fetched,
			Playing
		}

		private string adUnitID;

		private IRewardedVideoAd rewardAd;

		private float countToReloadAd;

		private AdStatus adStatus;

		/// <summary>
		/// After a close or a failed load, the wrapper waits this many seconds of update time
		/// before loading again.
		/// </summary>
		private const float ReloadTimeBetweenTries = 20f;

		private Context activity;

		private GetRewardFunc rewardFunc;

		/// <summary>
		/// True only after a load has finished and before the ad starts playing.
		/// </summary>
		public bool isReady => adStatus == AdStatus.Fetched;

		public AdmobRewards(Context _activity, string _adUnitID, GetRewardFunc _rewardFunc)
		{
			this.adUnitID = B64.tryDec(_adUnitID, false);
			this.rewardFunc = _rewardFunc;
			this.activity = _activity;
		}

		public void initialize(bool noAdsPurchased)
		{
			rewardAd = MobileAds.GetRewardedVideoAdInstance(activity);
			rewardAd.RewardedVideoAdListener = this;
			adStatus = AdStatus.Waiting;
			// countToReloadAd starts at 0, and 0 < 0 is false, so this call never loads. The first
			// load happens on the first update with a positive deltaTime.
			update(0f, noAdsPurchased);
		}

		private void loadRewardedVideoAd()
		{
			adStatus = AdStatus.Fetching;
			AdRequest request = new AdRequest.Builder().AddTestDevice("YOUR_TEST_DEVICE_ID").Build();
			rewardAd.LoadAd(adUnitID, request);
		}

		public void showReward()
		{
			// Does nothing if no ad is loaded.
			if (rewardAd.IsLoaded)
			{
				adStatus = AdStatus.Playing;
				rewardAd.Show();
			}
		}

		public void update(float deltaTime, bool noAdsPurchased)
		{
			// The countdown only runs while Waiting and while no-ads has not been purchased. With
			// 20 seconds left and 0.5-second steps, a load starts after 41 calls.
			if (!noAdsPurchased && adStatus == AdStatus.Waiting)
			{
				countToReloadAd -= deltaTime;
				if (countToReloadAd < 0f)
				{
					loadRewardedVideoAd();
				}
			}
		}

		public void OnResume()
		{
			rewardAd.Resume();
		}

		public void OnDestroy()
		{
			rewardAd.Destroy();
		}

		public void OnPause()
		{
			rewardAd.Pause();
		}

		private void toast(string text)
		{
			Toast.MakeText(activity, text, ToastLength.Short).Show();
		}

		public void OnRewarded(IRewardItem reward)
		{
			// Forwards the reward type and amount unchanged.
			rewardFunc(reward.Type, reward.Amount);
		}

		public void OnRewardedVideoAdClosed()
		{
			adStatus = AdStatus.Waiting;
			// A close or a failed load both return to Waiting with the full 20-second delay.
			countToReloadAd = 20f;
		}

		public void OnRewardedVideoAdFailedToLoad(int errorCode)
		{
			adStatus = AdStatus.Waiting;
			countToReloadAd = 20f;
		}

		public void OnRewardedVideoAdLeftApplication()
		{
		}

		public void OnRewardedVideoAdLoaded()
		{
			adStatus = AdStatus.Fetched;
		}

		public void OnRewardedVideoAdOpened()
		{
		}

		public void OnRewardedVideoStarted()
		{
			adStatus = AdStatus.Playing;
		}
	}
}
