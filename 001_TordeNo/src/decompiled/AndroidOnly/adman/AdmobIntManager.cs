/*
 * Wraps one AdMob interstitial whose load state is kept in status. fetch creates the ad on its
 * first call and loads it. The listener moves status to Fetched, NoAd or Dismissed, and show
 * displays the ad only when it has loaded.
 */
using Android.Gms.Ads;

namespace Snippets
{
	//! AdMob interstitials ("g" in the interstitial order).
	internal class AdmobIntManager : IntAdImplementation
	{
		private string adUnitID;

		private InterstitialAd interstitial;

		private FetchStatus status = FetchStatus.Initializing;

		public AdmobIntManager(string _adUnitID)
		{
			// The unit id is kept as B64.tryDec returns it.
			adUnitID = B64.tryDec(_adUnitID, false);
		}

		public override string getShortName()
		{
			return "g";
		}

		public override FetchStatus getFetchStatus()
		{
			return status;
		}

		public override void fetch()
		{
			// The ad object is created on the first fetch only; later fetches reload the same
			// object.
			if (interstitial == null)
			{
				interstitial = new InterstitialAd(TordeNo.g.activity);
				interstitial.AdUnitId = adUnitID;
				interstitial.AdListener = new Listener(this);
			}
			status = FetchStatus.Fetching;
			interstitial.LoadAd(new AdRequest.Builder().Build());
		}

		public override void show(bool isExitAd)
		{
			if (interstitial != null && interstitial.IsLoaded)
			{
				// Served is set before showing; OnAdClosed later moves it to Dismissed.
				status = FetchStatus.Served;
				interstitial.Show();
			}
		}

		private class Listener : AdListener
		{
			private AdmobIntManager owner;

			public Listener(AdmobIntManager _owner)
			{
				owner = _owner;
			}

			public override void OnAdLoaded()
			{
				owner.status = FetchStatus.Fetched;
			}

			public override void OnAdFailedToLoad(int errorCode)
			{
				owner.status = FetchStatus.NoAd;
			}

			public override void OnAdClosed()
			{
				owner.status = FetchStatus.Dismissed;
			}
		}
	}
}
