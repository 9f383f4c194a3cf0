/*
 * Rotates through the registered advert providers in a configured order. A KML configuration
 * string is applied lazily: its adOrder section lists manager IDs separated by commas, and each
 * other "adX…" section goes to the manager whose ID is X. Each update runs the current manager,
 * and when that manager's update returns false, the base stops it, applies any pending
 * configuration and starts the next manager in order. When the order runs out, the base waits more
 * than 10 seconds and then starts again from the first entry. Pausing freezes both update and
 * draw.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Snippets
{
	internal abstract class AdvertManager3Base
	{
		private Microsoft.Xna.Framework.Rectangle advertRectangle;

		private string setupAdvertString;

		private AdvertManagerConfiguration cfg;

		private AdvertManagerImplementation3 currentAdvertManager;

		private string[] advertOrder;

		/// <summary>
		/// -1 means before the first entry of advertOrder.
		/// </summary>
		private int currentAdvertIndex;

		private bool pendingRequest;

		private int pendingStartTime;

		private List<AdvertManagerImplementation3> advertTypeList = new List<AdvertManagerImplementation3>();

		private bool pausedAds;

		public event EventHandler<AdvertProviderChangedEventArgs> OnAdvertProviderChanged;

		protected AdvertManager3Base(AdvertManagerConfiguration _cfg)
		{
			cfg = _cfg;
			advertOrder = null;
			currentAdvertManager = null;
			currentAdvertIndex = -1;
		}

		public float secondsElapsedSince(int startTimeMilis)
		{
			// If the current time is 65000 ms and the start was 5000 ms, the result is 60 seconds.
			// Implementations use it for their timeouts.
			return (float)(TordeNo.g.tordeNoTime.totalMilis - startTimeMilis) / 1000f;
		}

		public void setAdvertPosition(Microsoft.Xna.Framework.Rectangle rect)
		{
			advertRectangle = rect;
		}

		public bool isPaused()
		{
			return pausedAds;
		}

		public void pauseAndHideAdverts()
		{
			// The flag guard means repeated calls do not hide or pause the manager twice.
			if (!pausedAds)
			{
				try
				{
					pausedAds = true;
					showAdvertContainer(show: false);
					if (currentAdvertManager != null)
					{
						currentAdvertManager.pauseManager(pause: true);
					}
				}
				catch
				{
				}
			}
		}

		public void unpauseAndShowAdverts()
		{
			if (pausedAds)
			{
				try
				{
					pausedAds = false;
					showAdvertContainer(show: true);
					if (currentAdvertManager != null)
					{
						currentAdvertManager.pauseManager(pause: false);
					}
				}
				catch
				{
				}
			}
		}

		public void clearManagers()
		{
			stopCurrentManager();
			showAdvertContainer(show: false);
			// The rotation index is not reset here, so the next manager chosen follows the
			// previous position.
			currentAdvertManager = null;
		}

		public virtual void showAdvertContainer(bool show)
		{
		}

		public void registerAdvertType(AdvertManagerImplementation3 adMan)
		{
			advertTypeList.Add(adMan);
			// Sets the owner so the implementation can use secondsElapsedSince.
			adMan.setOwner(this);
		}

		public void setAdvertConfiguration(string advertString, SetAdConf action = SetAdConf.Delayed)
		{
			setupAdvertString = advertString;
			// With the default Delayed mode, the string is only applied when update finds no order
			// or when the current manager's update fails.
			if (action == SetAdConf.SetConfigurationImmediately)
			{
				processCurrentAdvertConfiguration();
				initializeAdvertSpaces();
			}
		}

		private void initializeAdvertSpaces()
		{
			foreach (AdvertManagerImplementation3 advertType in advertTypeList)
			{
				advertType.initializeAdvertSpace();
			}
		}

		private void passConfigurationToRegisteredAdvertManager(string managerID, string key, string config)
		{
			foreach (AdvertManagerImplementation3 advertType in advertTypeList)
			{
				// Only the first manager with a matching ID receives the section.
				if (advertType.getManagerID() == managerID)
				{
					advertType.setConfiguration(key, config);
					break;
				}
			}
		}

		protected void processCurrentAdvertConfiguration()
		{
			KMLReader kMLReader = new KMLReader();
			if (setupAdvertString == null)
			{
				return;
			}
			string key = setupAdvertString;
			cfg.setAdvertString(key);
			// The pending string is consumed, so each configuration is applied once.
			setupAdvertString = null;
			clearManagers();
			kMLReader.setInputStream(new MemoryStream(Encoding.UTF8.GetBytes(key)));
			string sectionName;
			while (kMLReader.readHeader(out sectionName) == KMLReaderStatus.Ok)
			{
				// adOrder is tested first because it also starts with "ad" and would otherwise go
				// to manager "O".
				if (sectionName == "adOrder")
				{
					string text = kMLReader.readString();
					advertOrder = text.Split(',');
				}
				else if (sectionName.StartsWith("ad") && sectionName.Length > 2)
				{
					// Only one character is taken as the ID, so "ad6Banner" goes to manager "6",
					// and "ad12" would go to "1".
					string managerID = sectionName.Substring(2, 1);
					passConfigurationToRegisteredAdvertManager(managerID, sectionName, kMLReader.readString());
				}
				else
				{
					kMLReader.skip();
				}
			}
			// The rotation starts again from the first entry of the new order.
			currentAdvertIndex = -1;
			currentAdvertManager = null;
		}

		protected int getManagerIndex(string managerID)
		{
			for (int i = 0; i < advertTypeList.Count(); i++)
			{
				if (advertTypeList[i].getManagerID() == managerID)
				{
					return i;
				}
			}
			return -1;
		}

		private string getCurrentAdvertManagerID()
		{
			if (currentAdvertManager == null)
			{
				return "";
			}
			return currentAdvertManager.getManagerID();
		}

		protected void startCurrentManager()
		{
			if (currentAdvertManager != null)
			{
				try
				{
					currentAdvertManager.startServingAds(advertRectangle);
					if (this.OnAdvertProviderChanged != null)
					{
						// The event fires after the manager has started and carries its ID.
						this.OnAdvertProviderChanged(this, new AdvertProviderChangedEventArgs(getCurrentAdvertManagerID()));
					}
				}
				catch
				{
				}
			}
		}

		protected void stopCurrentManager()
		{
			if (currentAdvertManager != null)
			{
				try
				{
					currentAdvertManager.stopServingAds();
				}
				catch
				{
				}
			}
		}

		protected bool updateCurrentManager()
		{
			if (currentAdvertManager != null)
			{
				try
				{
					return currentAdvertManager.update();
				}
				catch
				{
					return false;
				}
			}
			return false;
		}

		protected void drawCurrentManager()
		{
			if (currentAdvertManager != null)
			{
				try
				{
					currentAdvertManager.draw();
				}
				catch
				{
				}
			}
		}

		public void update(TordeNoTime kgt, bool noAdverts = false)
		{
			if (pausedAds)
			{
				return;
			}
			// Without an order, the base only tries to apply configuration and runs no manager.
			if (advertOrder == null || advertOrder.Count() <= 0)
			{
				processCurrentAdvertConfiguration();
				return;
			}
			if (noAdverts)
			{
				if (currentAdvertManager != null)
				{
					clearManagers();
				}
				return;
			}
			try
			{
				if (pendingRequest)
				{
					// After the order is exhausted, the base waits more than 10000 ms. Then
					// startCurrentManager does nothing, because the current manager is null, and
					// the block below picks the first entry.
					if (kgt.totalMilis - pendingStartTime <= 10000)
					{
						return;
					}
					pendingRequest = false;
					startCurrentManager();
				}
				if (currentAdvertManager == null && advertTypeList.Count > 0)
				{
					currentAdvertManager = getNextValidManager();
					startCurrentManager();
				}
				// A null manager also returns false here, which moves the rotation on.
				if (!updateCurrentManager())
				{
					stopCurrentManager();
					processCurrentAdvertConfiguration();
					currentAdvertManager = getNextValidManager();
					if (currentAdvertManager == null)
					{
						pendingRequest = true;
						pendingStartTime = kgt.totalMilis;
					}
					else
					{
						startCurrentManager();
					}
				}
			}
			catch
			{
			}
		}

		private AdvertManagerImplementation3 getNextValidManager()
		{
			for (int i = 0; i < advertOrder.Count(); i++)
			{
				// The index advances before each lookup, and IDs with no registered manager are
				// skipped. For the order ["6","9","3"] with 9 unregistered, the calls yield 6,
				// then 3, then null with the index reset to -1.
				currentAdvertIndex++;
				if (currentAdvertIndex >= advertOrder.Count())
				{
					currentAdvertIndex = -1;
					return null;
				}
				int managerIndex = getManagerIndex(advertOrder[currentAdvertIndex]);
				if (managerIndex != -1)
				{
					return advertTypeList[managerIndex];
				}
			}
			return null;
		}

		public void draw(TordeNoTime gt, bool noAdverts)
		{
			if (!noAdverts && !pausedAds && currentAdvertManager != null)
			{
				drawCurrentManager();
			}
		}
	}
}
