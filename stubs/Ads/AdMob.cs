// Stand-in for Google AdMob (Android.Gms.Ads, .Reward): no ad is ever filled, so no reward is ever granted.
using Android.Content;
using Android.Gms.Ads.Reward;

namespace Android.Gms.Ads
{
	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
		public static readonly AdSize FullBanner = new AdSize();
		public static readonly AdSize Leaderboard = new AdSize();
	}

	public class AdRequest
	{
		public const int ErrorCodeNoFill = 3;
		public const string DeviceIdEmulator = "emulator";

		public class Builder
		{
			public Builder AddTestDevice(string deviceId)
			{
				return this;
			}

			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public static class MobileAds
	{
		public static IRewardedVideoAd GetRewardedVideoAdInstance(Context context)
		{
			return new RewardedVideoAd();
		}
	}

	public abstract class AdListener : Java.Lang.Object
	{
		public virtual void OnAdLoaded() { }
		public virtual void OnAdFailedToLoad(int errorCode) { }
		public virtual void OnAdClosed() { }
	}

	//! A banner view: every load ends at once in the listener's no-fill callback.
	public class AdView : Android.Views.View
	{
		public AdSize AdSize { get; set; }
		public string AdUnitId { get; set; }
		public AdListener AdListener { get; set; }
		public AdView(Android.Content.Context context) { }
		public void LoadAd(AdRequest request) { AdListener?.OnAdFailedToLoad(AdRequest.ErrorCodeNoFill); }
		public void Pause() { }
		public void Resume() { }
	}

	//! An interstitial: never loaded, so never shown.
	public class InterstitialAd
	{
		public string AdUnitId { get; set; }
		public AdListener AdListener { get; set; }
		public bool IsLoaded { get { return false; } }
		public InterstitialAd(Android.Content.Context context) { }
		public void LoadAd(AdRequest request) { AdListener?.OnAdFailedToLoad(AdRequest.ErrorCodeNoFill); }
		public void Show() { }
	}
}

namespace Android.Gms.Ads.Reward
{
	public interface IRewardItem
	{
		string Type { get; }
		int Amount { get; }
	}

	public interface IRewardedVideoAdListener
	{
		void OnRewardedVideoAdFailedToLoad(int errorCode);
	}

	public interface IRewardedVideoAd
	{
		IRewardedVideoAdListener RewardedVideoAdListener { get; set; }
		bool IsLoaded { get; }
		void LoadAd(string adUnitId, AdRequest request);
		void Show();
		void Resume();
		void Pause();
		void Destroy();
	}

	//! Every load ends at once in the listener's no-fill callback; nothing is ever loaded or shown.
	class RewardedVideoAd : IRewardedVideoAd
	{
		public IRewardedVideoAdListener RewardedVideoAdListener { get; set; }
		public bool IsLoaded => false;

		public void LoadAd(string adUnitId, AdRequest request)
		{
			RewardedVideoAdListener?.OnRewardedVideoAdFailedToLoad(AdRequest.ErrorCodeNoFill);
		}

		public void Show()
		{
		}

		public void Resume()
		{
		}

		public void Pause()
		{
		}

		public void Destroy()
		{
		}
	}
}

namespace Com.Google.Android.Gms.Ads
{
	//! The game's files only import this namespace (Xamarin's Java-named copy of Android.Gms.Ads).
	static class ImportedOnly
	{
	}
}
