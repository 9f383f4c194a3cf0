// Stand-in for Android's Intent: the activity to start (Component) and its extras.
using System;
using System.Collections.Generic;
using Android.OS;

namespace Android.Content
{
	public class Intent
	{
		public Type Component { get; private set; }
		public Bundle Extras { get; } = new Bundle();

		public Intent()
		{
		}

		public Intent(Context context, Type type)
		{
			Component = type;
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
	}
}
