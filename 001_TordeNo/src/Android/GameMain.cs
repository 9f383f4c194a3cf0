/*
 * Supplies game identity data, routes in-app purchase logging according to config flags, and wraps
 * a bloom post-processor around each frame. InAppLogger either sends each message straight to the
 * server debug log, or it batches messages and sends them together once a configured count is
 * reached. BloomManager keeps its state in static fields. initialize creates the processor, then
 * beginRender and endRender bracket each frame's drawing, and bloomUnderOperation stops endRender
 * from drawing without a matching beginRender.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Com.Google.Android.Gms.Ads;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Snippets;
using Xamarin.InAppBilling;
using System.Linq;
using Android.Content;
using Xamarin;

namespace TordeNo
{
	/// <summary>
	/// Fixed identity values, paired with platform, OS and session data that are read at call time.
	/// </summary>
	internal class _TordeNoData : ITordeNo
	{
		public int gameId
		{
			get	{ return 14;		}
		}

		public int gameVersion
		{
			get	{ return 12; }
		}

		public string gameExtendedVersion
		{
			get	{ return Snippets.Tools.getGameExtendedVersion(); }
		}

		public string platformName
		{
			get	{ return PlatformInfo.getPlatform().ToString(); }
		}

		public string osVersion
		{
			get	{ return PlatformInfo.getOSVersion(); }
		}

        public int sessions
        {
            get { return g.cfg.sessions; }
        }
    }

    class InAppLogger : Snippets.InAppLoggerBase
    {
        /// <summary>
        /// Number of messages held in accumulatedString since the last send; it is reset to zero on
        /// each send.
        /// </summary>
        int accumulatedCount = 0;
        string accumulatedString = "";

        public override void logError(string msg)
        {
            if (g.cfg.iapLogAll || g.cfg.iapLogErrors)
                doLog(msg);
        }

        public override void logInfo(string msg)
        {
            if (g.cfg.iapLogAll)
                doLog(msg);
        }

        void doLog(string msg)
        {
            // With iapAcumulateErrors set to 3, the first two messages are only appended with a
            // server timestamp, and the third sends all three lines in one call. A value of 0 or 1
            // sends every message at once.
            if (g.cfg.iapAcumulateErrors > 1)
            {

                accumulatedString += ServerTime.getServerTimeAsSQLString() + "  ->  " + msg + "\r\n";
                ++accumulatedCount;

                if (accumulatedCount >= g.cfg.iapAcumulateErrors)
                {
                    TordeNo.Networking.NetSend.debugLog(-1, accumulatedString, "DEBUG_LOG");
                    accumulatedCount = 0;
                    accumulatedString = "";
                }

            }
            else
                TordeNo.Networking.NetSend.debugLog(-1, ServerTime.getServerTimeAsSQLString() + "  ->  " + msg, "DEBUG_LOG");
        }


        public override void addToBdLog(string a, string b = null, string c = null)
        {
            g.playerLog.addToLog(a, b, c);
        }

        public override void logLocal(string msg)
        {
            Log.log(msg);
        }
    }

    static class BloomManager
    {
        /// <summary>
        /// Created only in initialize, so setupBloom and changeSettings depend on initialize having
        /// run first.
        /// </summary>
        static Snippets.PostProcessors.BloomPostProcessor bloom;

        private static bool bloomEnabled;

        private static bool bloomUnderOperation;

        static int presetSetting;

        public static void initialize(GraphicsDevice gd)
        {
            bloom = new Snippets.PostProcessors.BloomPostProcessor();
            bloom.Settings = Snippets.PostProcessors.BloomSettings.getSettingByName("subtle");

            setupBloom(gd);
        }

        public static void setupBloom(GraphicsDevice gd)
        {
            // Mode 0 disables bloom. Modes 1 and 2 both enable it and differ only in the last
            // argument passed to Initialize. Any other value leaves bloomEnabled as it was.
            switch (g.cfg.bloomMode)
            {
                case 0:
                    bloomEnabled = false;
                    break;

                case 1: bloomEnabled = true;
                    bloom.Initialize(gd, TordeNo.g.Content, false);
                    break;

                case 2:
                    bloomEnabled = true;
                    bloom.Initialize(gd, TordeNo.g.Content, true);
                    break;
            }
        }

        public static void beginRender(GraphicsDevice gd)
        {
            if (!bloomEnabled)
                return;

            bloomUnderOperation = true;
            Vector2 sz = bloom.getMainRenderTargetSize();

            // Re-initializing when the render target no longer matches the viewport keeps bloom
            // sized to the screen after a size change.
            if (sz.X != gd.Viewport.Width || sz.Y != gd.Viewport.Height)
            {
                // Resize required!
                setupBloom(gd);
            }

            bloom.BeginDraw(gd);
        }



        public static void endRender(GraphicsDevice gd)
        {
            if (!bloomEnabled)
                return;

            if (!bloomUnderOperation)   // To prevent draw without having been initialized.
                return;

            bloom.Draw(gd);
            bloomUnderOperation = false;
        }

        static void changeSettings(GraphicsDevice gd, int defaultSettingValue)
        {
            // The index wraps around the preset count, so with 4 presets a value of 5 selects
            // preset 1.
            defaultSettingValue %= Snippets.PostProcessors.BloomSettings.PresetSettings.Count();
            bloom.Settings = Snippets.PostProcessors.BloomSettings.PresetSettings[defaultSettingValue];
            setupBloom(gd);
        }

        public static void toggleSettings(GraphicsDevice gd)
        {
            // presetSetting is incremented before use, so the first toggle moves to preset 1, not
            // preset 0.
            changeSettings(gd, ++presetSetting);
        }

        public static void toggleEnable(GraphicsDevice gd)
        {
            // Ignored between beginRender and endRender, so the enabled state cannot flip halfway
            // through a frame.
            if (bloomUnderOperation)
                return;

            bloomEnabled = !bloomEnabled;
        }
    }

}
