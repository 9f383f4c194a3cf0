// Stand-in for Android's Settings.Secure: ANDROID_ID is a fixed id made from this machine and the
// user's home folder (the phone's storage), so each HOME is a device of its own.
using System;
using System.Security.Cryptography;
using System.Text;
using Android.Content;

namespace Android.Provider
{
	public static class Settings
	{
		public static class Secure
		{
			public const string AndroidId = "android_id";

			public static string GetString(ContentResolver resolver, string name)
			{
				if(name != AndroidId)
					return null;
				byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.GetFolderPath(Environment.SpecialFolder.UserProfile)));
				return Convert.ToHexString(hash, 0, 8).ToLowerInvariant();
			}
		}
	}
}
