using System;
using System.Globalization;
using Microsoft.Xna.Framework.Graphics;

namespace Snippets
{
	//! What the game knows of the device it runs on. This is the Android build, billing through Google Play.
	public class PlatformInfo
	{
		public enum InAppProvider
		{
			GooglePlay,
			Amazon
		}

		public static GamePlatformEnum getPlatform()
		{
			return GamePlatformEnum.Android;
		}

		public static string getOSVersion()
		{
			return Environment.OSVersion.Version.ToString();
		}

		//! The user's language as two lower-case letters ("en" where the system names none).
		public static string getTwoLetterLanguage()
		{
			string lang = CultureInfo.CurrentCulture.TwoLetterISOLanguageName.ToLowerInvariant();
			return lang == "iv" ? "en" : lang;
		}

		public static string getGPU()
		{
			return GraphicsAdapter.DefaultAdapter.Description ?? "";
		}

		//! A short name of the store the game came from, sent to the other players of a wifi game.
		public static string getStoreSmallName()
		{
			return "GP";
		}

		public InAppProvider getInAppProvider()
		{
			return InAppProvider.GooglePlay;
		}

		//! Google Play is asked for every product of the game's own list (CurrencyManager), consumables too.
		public bool useManualInAppItems()
		{
			return true;
		}
	}
}
