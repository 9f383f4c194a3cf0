// Stand-in for Android's Application: the app's own context.
using Android.Content;

namespace Android.App
{
	public static class Application
	{
		public static Context Context { get; } = new Context();
	}
}
