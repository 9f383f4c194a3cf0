using Android.Gms.Ads;
using Android.Widget;
using Microsoft.Xna.Framework;

namespace Snippets
{
	//! The AdMob banner ("g" in the advert configuration): an Android view over the game, at the top left.
	internal class AdMobManager : AdvertManagerImplementation3
	{
		private string adUnitID;

		private AdSize adSize;

		private bool testAds;

		private AdView adView;

		private FetchStatus status = FetchStatus.Initializing;

		public AdMobManager(string _adUnitID, AdSize _adSize, bool _testAds)
		{
			adUnitID = _adUnitID;
			adSize = _adSize;
			testAds = _testAds;
		}

		public override string getManagerID()
		{
			return "g";
		}

		//! {adg}: the ad unit, used when the banner is created.
		public override void setConfiguration(string key, string configuration)
		{
			if (!string.IsNullOrWhiteSpace(configuration))
			{
				adUnitID = configuration.Trim();
			}
		}

		public override void initializeAdvertSpace()
		{
			if (adView != null)
			{
				return;
			}
			adView = new AdView(TordeNo.g.activity);
			adView.AdSize = adSize;
			adView.AdUnitId = adUnitID;
			adView.AdListener = new Listener(this);
			RelativeLayout.LayoutParams param = new RelativeLayout.LayoutParams(-2, -2);
			param.AddRule(LayoutRules.AlignParentTop);
			param.AddRule(LayoutRules.AlignParentLeft);
			(TordeNo.g.activity as TordeNo.Activity1)?.getLayout()?.AddView(adView, param);
		}

		public override void startServingAds(Rectangle rect)
		{
			initializeAdvertSpace();
			status = FetchStatus.Fetching;
			AdRequest.Builder builder = new AdRequest.Builder();
			if (testAds)
			{
				builder.AddTestDevice(AdRequest.DeviceIdEmulator);
			}
			adView.Resume();
			adView.LoadAd(builder.Build());
		}

		public override void stopServingAds()
		{
			status = FetchStatus.Dismissed;
			adView?.Pause();
		}

		//! False once AdMob has no ad, so the next network is tried.
		public override bool update()
		{
			return status != FetchStatus.NoAd && status != FetchStatus.Dismissed;
		}

		//! The banner is an Android view: the game draws nothing of it.
		public override void draw()
		{
		}

		public override void pauseManager(bool pause)
		{
			if (pause)
			{
				adView?.Pause();
			}
			else
			{
				adView?.Resume();
			}
		}

		private class Listener : AdListener
		{
			private AdMobManager owner;

			public Listener(AdMobManager _owner)
			{
				owner = _owner;
			}

			public override void OnAdLoaded()
			{
				owner.status = FetchStatus.Served;
			}

			public override void OnAdFailedToLoad(int errorCode)
			{
				owner.status = FetchStatus.NoAd;
			}
		}
	}
}
