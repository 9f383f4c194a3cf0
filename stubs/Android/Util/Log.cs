// Stand-in for Android's Log (logcat): written to the debug output.
namespace Android.Util
{
	public static class Log
	{
		public static void Debug(string tag, string msg)
		{
			System.Diagnostics.Debug.WriteLine("D/" + tag + ": " + msg);
		}
	}
}
