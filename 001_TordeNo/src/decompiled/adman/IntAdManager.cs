using System.Collections.Generic;
using System.Text;

namespace Snippets
{
	//! An interstitial network that IntAdManager keeps fetching.
	internal abstract class IntAdImplementation
	{
		public int fetchStartMilis;

		public abstract string getShortName();

		public abstract FetchStatus getFetchStatus();

		public abstract void fetch();

		public abstract void show(bool isExitAd);
	}

	//! Interstitials: keeps the networks of the configured order ({intOrder}g,o) fetching and shows the first one ready.
	internal class IntAdManager
	{
		private const float RetrySeconds = 60f;

		private AdvertManagerConfiguration cfg;

		private List<IntAdImplementation> managerList = new List<IntAdImplementation>();

		private List<IntAdImplementation> order;

		private int timeBetweenAds;

		private bool adShown;

		private int lastAdMilis;

		public IntAdManager(ref AdvertManagerConfiguration _cfg)
		{
			cfg = _cfg;
		}

		public void registerAdvertType(IntAdImplementation adMan)
		{
			managerList.Add(adMan);
		}

		public void setTimeBetweenAds(int seconds)
		{
			timeBetweenAds = seconds;
		}

		public IntAdImplementation getManagerByShortName(string shortName)
		{
			return managerList.Find(m => m.getShortName() == shortName);
		}

		public void setAdvertConfiguration(string advertString)
		{
			KMLTree tree = KMLTree.createKMLTree(Encoding.UTF8.GetBytes(advertString ?? ""));
			List<IntAdImplementation> newOrder = new List<IntAdImplementation>();
			foreach (string name in (tree == null ? "" : tree.getString("intOrder", "")).Split(','))
			{
				IntAdImplementation adMan = getManagerByShortName(name.Trim());
				if (adMan != null && !newOrder.Contains(adMan))
				{
					newOrder.Add(adMan);
				}
			}
			order = newOrder;
		}

		//! Starts a fetch on the networks that have nothing yet; one without an ad is asked again after RetrySeconds.
		public void update(TordeNoTime kgt, bool noAdverts = false)
		{
			if (noAdverts)
			{
				return;
			}
			if (order == null)
			{
				setAdvertConfiguration(cfg.getAdvertString());
			}
			foreach (IntAdImplementation adMan in order)
			{
				FetchStatus status = adMan.getFetchStatus();
				if (status == FetchStatus.Initializing || status == FetchStatus.Dismissed
					|| (status == FetchStatus.NoAd && (kgt.totalMilis - adMan.fetchStartMilis) / 1000f > RetrySeconds))
				{
					adMan.fetchStartMilis = kgt.totalMilis;
					try
					{
						adMan.fetch();
					}
					catch
					{
					}
				}
			}
		}

		private IntAdImplementation getReadyManager()
		{
			return order == null ? null : order.Find(m => m.getFetchStatus() == FetchStatus.Fetched);
		}

		public bool isAdAvailable()
		{
			return getReadyManager() != null;
		}

		//! Shows an ad if one is ready and the time between ads has passed since the last one.
		public bool maybeDisplayAd()
		{
			if (adShown && (TordeNo.g.tordeNoTime.totalMilis - lastAdMilis) / 1000f < timeBetweenAds)
			{
				return false;
			}
			return displayAd(false);
		}

		public bool displayAd(bool isExitAd)
		{
			if (!doDisplayAd(isExitAd))
			{
				return false;
			}
			adShown = true;
			lastAdMilis = TordeNo.g.tordeNoTime.totalMilis;
			return true;
		}

		//! Shows the first ready ad, whatever the time since the last one.
		public bool doDisplayAd(bool isExitAd)
		{
			IntAdImplementation adMan = getReadyManager();
			if (adMan == null)
			{
				return false;
			}
			try
			{
				adMan.show(isExitAd);
			}
			catch
			{
				return false;
			}
			return true;
		}

		//! The next ad may be shown at once, and the networks without an ad are asked again.
		public void resetAdvertCounters()
		{
			adShown = false;
			foreach (IntAdImplementation adMan in managerList)
			{
				adMan.fetchStartMilis -= (int)(RetrySeconds * 1000);
			}
		}
	}
}
