// Stand-in for Android's Bundle: named values.
using System.Collections.Generic;

namespace Android.OS
{
	public class Bundle
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public void PutInt(string key, int value)
		{
			values[key] = value;
		}

		public void PutString(string key, string value)
		{
			values[key] = value;
		}

		public int GetInt(string key, int defaultValue)
		{
			return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		}

		public string GetString(string key)
		{
			return values.TryGetValue(key, out object v) ? v as string : null;
		}

		public IList<string> GetStringArrayList(string key)
		{
			return values.TryGetValue(key, out object v) ? v as IList<string> : null;
		}

		public object GetParcelable(string key)
		{
			return values.TryGetValue(key, out object v) ? v : null;
		}
	}
}
