/*
 * Holds a default advert string and a current one. getAdvertString falls back to the default when
 * there is no current string. setAdvertString ignores blank strings and strings equal to the
 * current effective value, and returns whether it changed anything.
 */
namespace Snippets
{
	public class AdvertManagerConfiguration
	{
		public string defaultAdvertString;

		public string advertString;

		public void setDefaultAdvertString(string _defaultAdvertString)
		{
			defaultAdvertString = _defaultAdvertString;
		}

		public bool setAdvertString(string _adString)
		{
			if (string.IsNullOrWhiteSpace(_adString))
			{
				return false;
			}
			if (_adString == getAdvertString())
			{
				return false;
			}
			advertString = _adString;
			return true;
		}

		public string getAdvertString()
		{
			if (string.IsNullOrEmpty(advertString))
			{
				return defaultAdvertString;
			}
			return advertString;
		}
	}
}
