// Stand-in for Android's LaunchMode (the [Activity] attribute's LaunchMode).
namespace Android.Content.PM
{
	public enum LaunchMode
	{
		SingleTop = 1
	}
}
