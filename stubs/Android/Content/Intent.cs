// Stand-in for Android's Intent: the activity or receiver to run (Component), or an action and data, and its extras.
using System;
using System.Collections.Generic;
using Android.OS;

namespace Android.Content
{
	public class Intent
	{
		public const string ActionView = "android.intent.action.VIEW";

		public Type Component { get; private set; }
		public string Action { get; private set; }
		public Android.Net.Uri Data { get; private set; }
		public string Type { get; private set; }
		/// <summary>
		/// This is a Bundle even when no extra was put, unlike Android, where Extras is null until
		/// the first extra is added.
		/// </summary>
		public Bundle Extras { get; } = new Bundle();

		public Intent()
		{
		}

		public Intent(Context context, Type type)
		{
			Component = type;
		}

		public Intent(string action, Android.Net.Uri uri = null)
		{
			Action = action;
			Data = uri;
		}

		public Intent SetData(Android.Net.Uri uri)
		{
			Data = uri;
			return this;
		}

		public Intent SetType(string type)
		{
			Type = type;
			return this;
		}

		public Intent PutExtra(string name, int value)
		{
			Extras.PutInt(name, value);
			return this;
		}

		public Intent PutExtra(string name, string value)
		{
			Extras.PutString(name, value);
			return this;
		}

		public int GetIntExtra(string name, int defaultValue)
		{
			return Extras.GetInt(name, defaultValue);
		}

		public string GetStringExtra(string name)
		{
			return Extras.GetString(name);
		}

		public IList<string> GetStringArrayListExtra(string name)
		{
			return Extras.GetStringArrayList(name);
		}
	}
}
