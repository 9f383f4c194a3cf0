// Stand-in for Android's Uri: the parsed text.
namespace Android.Net
{
	public class Uri
	{
		readonly string text;

		Uri(string text)
		{
			this.text = text;
		}

		public static Uri Parse(string uriString)
		{
			return new Uri(uriString);
		}

		public override string ToString()
		{
			return text;
		}
	}
}
