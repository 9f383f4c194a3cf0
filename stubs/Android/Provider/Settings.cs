// Stand-in for Android's Settings.Secure: ANDROID_ID is a fixed id made from this machine and user.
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
				byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
				return Convert.ToHexString(hash, 0, 8).ToLowerInvariant();
			}
		}
	}
}
