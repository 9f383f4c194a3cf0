// The start: the Android host stand-in starts the activity marked MainLauncher = true.
namespace TordeNo
{
	static class Program
	{
		static void Main()
		{
			Android.App.ActivityHost.start(typeof(Program).Assembly);
		}
	}
}
