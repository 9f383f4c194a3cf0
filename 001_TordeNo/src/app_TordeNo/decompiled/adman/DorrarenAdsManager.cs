/*
 * Fetches one banner advert from the game server, caches its image locally, draws it in a
 * rectangle and opens its link when that rectangle is tapped. startServingAds sends a request, and
 * the response callback takes the image bytes from the local cache or downloads them. Either way
 * the bytes are parked in rawDataToBeLoaded, and draw later turns them into a texture on the UI
 * thread. update returns false after an error, after stopServingAds, or more than 60 seconds after
 * the ad was served, and the owning manager then moves to its next provider.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using System;
using System.IO;
using System.Security.Cryptography;

namespace Snippets
{
	internal class DorrarenAdsManager : AdvertManagerImplementation3
	{
		private string appID;

		private string userHash;

		private string country;

		private Rectangle adRect;

		private bool noAdServed;

		private bool stoppedServingAds;

		private bool servingAd;

		/// <summary>
		/// Static, so the count is shared by every instance. It goes up by one per request and is
		/// sent as the cnt parameter.
		/// </summary>
		private static int advertRetrievedCount;

		private string cacheFileName;

		private Texture2D advertImage;

		/// <summary>
		/// Image bytes waiting to become a texture. It is set from network or cache callbacks and
		/// consumed by draw.
		/// </summary>
		private byte[] rawDataToBeLoaded;

		private string AdUrl;

		private int startServingTime;

		public DorrarenAdsManager(string _appID, string _country)
		{
			appID = "";
			userHash = "noHash";
			country = "";
			appID = _appID;
			country = _country;
			try
			{
				// If hashing throws, userHash keeps "noHash".
				byte[] hashBytes = new SHA1Managed().ComputeHash(cpp.stringToBytes(TordeNo.g.anonymousUserId));
				userHash = "";
				for (int i = 0; i < hashBytes.Length; i++)
				{
					// Each byte is appended as two uppercase hex digits, so 0x0A becomes "0A" and
					// a 20-byte SHA-1 gives 40 characters.
					userHash += $"{hashBytes[i].ToString("X2"),2:X}";
				}
			}
			catch (Exception)
			{
			}
		}

		public override void initializeAdvertSpace()
		{
		}

		public override string getManagerID()
		{
			return "6";
		}

		public override void setConfiguration(string key, string configuration)
		{
		}

		private void OnAdServed(object sender, EventArgs e)
		{
			// A response that arrives after stopServingAds does not restart the 60-second timer or
			// mark the ad as serving.
			if (!stoppedServingAds)
			{
				startServingTime = TordeNo.g.tordeNoTime.totalMilis;
				servingAd = true;
			}
		}

		private void OnAdClicked(object sender, EventArgs e)
		{
			if (!stoppedServingAds)
			{
				TordeNo.g.pauseMode = true;
			}
		}

		private void OnAdError(object sender, EventArgs e)
		{
			// noAdServed makes the next update return false, which ends this provider's turn.
			noAdServed = true;
			advertImage = null;
		}

		public override void startServingAds(Rectangle rect)
		{
			adRect = rect;
			// The flags are reset before the request so that an error or stop from an earlier
			// cycle does not end this one at once.
			noAdServed = false;
			stoppedServingAds = false;
			servingAd = false;
			retrieveDorrarenAdsResponse();
		}

		public override void stopServingAds()
		{
			stoppedServingAds = true;
			advertImage = null;
		}

		private void checkClick()
		{
			if (advertImage != null && !(AdUrl == ""))
			{
				var gestureList = GestureManager.gestureList;
				foreach (GestureSample gestureSample in gestureList)
				{
					if (gestureSample.GestureType == GestureType.Tap)
					{
						Vector2 position = gestureSample.Position;
						// The bounds are half-open. With X=0 and Width=320, a tap at 319.5 hits
						// and a tap at 320 misses. Every matching tap in the list opens the
						// browser.
						if (position.X >= (float)adRect.X && position.X < (float)(adRect.X + adRect.Width) && position.Y >= (float)adRect.Y && position.Y < (float)(adRect.Y + adRect.Height))
						{
							OnAdClicked(this, null);
							Tools.openBrowser(AdUrl);
						}
					}
				}
			}
		}

		public override bool update()
		{
			if (noAdServed)
			{
				return false;
			}
			if (stoppedServingAds)
			{
				return false;
			}
			// servingAd is only set once an image is available, so the 60-second limit is counted
			// from that point and not from the request.
			if (servingAd && owner.secondsElapsedSince(startServingTime) > 60f)
			{
				servingAd = false;
				return false;
			}
			checkClick();
			return true;
		}

		public override void draw()
		{
			if (advertImage == null)
			{
				if (rawDataToBeLoaded == null)
				{
					return;
				}
				// The field is cleared before the load is queued so that later frames do not queue
				// the same bytes again. The texture appears on a later frame.
				byte[] tmpToBeLoaded = rawDataToBeLoaded;
				rawDataToBeLoaded = null;
				ThreadTools.runInUIThread(delegate
				{
					advertImage = Tools.safeLoadFromStream(new MemoryStream(tmpToBeLoaded));
				});
			}
			else
			{
				if (stoppedServingAds)
				{
					return;
				}
				try
				{
					// Any drawing exception is swallowed so that an advert cannot break the frame.
					TordeNo.g.spriteBatch.Draw(advertImage, adRect, Color.White);
				}
				catch
				{
				}
			}
		}

		private void retrieveDorrarenAdsResponse()
		{
			Uri uri = new Uri($"{TordeNo.Networking.NetThread.serverAddress}ads/dorrarenAds/requestAdAndroid.php?aid={appID}&v=0&dsha={userHash}&cnt={advertRetrievedCount++}&co={country}&random={cpp.rand()}");
			new DorrarenTTPClient().GETAsync(uri.AbsoluteUri, receiveURLData);
		}

		private void receiveURLData(byte[] webData, Exception e)
		{
			try
			{
				// The wrapper logs any exception from parsing or caching instead of letting it
				// escape into the HTTP client's callback.
				receiveURLDataWithoutErrorHandling(webData, e);
			}
			catch (Exception e2)
			{
				TordeNo.Networking.NetSend.debugLog(-1, "receive URL data error: " + CrashReportHelper.getStackTrace(e2), "DEBUG_LOG");
			}
		}

		private void receiveURLDataWithoutErrorHandling(byte[] webData, Exception e)
		{
			// The exception argument is not inspected. A null payload alone counts as failure.
			if (webData == null)
			{
				OnAdError(this, new EventArgs());
				return;
			}
			KMLTree responseTree = KMLTree.createKMLTree(webData);
			if (responseTree == null)
			{
				OnAdError(this, new EventArgs());
				return;
			}
			int adId = responseTree.getInt("id", -1);
			string imageUrl = responseTree.getString("img", "");
			string linkUrl = responseTree.getString("link", "");
			// All three fields are required. A response that lacks any of them is treated like a
			// network error.
			if (adId == -1 || imageUrl == "" || linkUrl == "")
			{
				OnAdError(this, new EventArgs());
				return;
			}
			// The ID is zero-padded to at least four digits: 7 becomes "kakad_0007.bin" and 12345
			// becomes "kakad_12345.bin".
			cacheFileName = $"kakad_{adId:0000}.bin";
			MemoryStream memoryStream = FileIO.readLocalFile(cacheFileName);
			if (memoryStream != null)
			{
				rawDataToBeLoaded = memoryStream.ToArray();
				AdUrl = linkUrl;
				// A cache hit counts as served at once. On a miss, served is only signalled when
				// the download completes.
				OnAdServed(this, new EventArgs());
			}
			else
			{
				new DorrarenTTPClient().GETAsync(imageUrl, imageReceiveCallback2);
				AdUrl = linkUrl;
			}
		}

		private void imageReceiveCallback2(byte[] data, Exception e)
		{
			if (data == null || data.Length == 0)
			{
				OnAdError(e, new EventArgs());
				return;
			}
			try
			{
				// cacheFileName is the field set by the most recent response, and the downloaded
				// image is saved under that name.
				rawDataToBeLoaded = data;
				OnAdServed(null, new EventArgs());
				MemoryStream ms = new MemoryStream(data);
				FileIO.writeLocalFile(cacheFileName, ms);
			}
			catch (Exception ex)
			{
				// An exception while writing the cache file is reported as an ad error, which ends
				// this cycle on the next update.
				OnAdError(ex, new EventArgs());
			}
		}
	}
}
