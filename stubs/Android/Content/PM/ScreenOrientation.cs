// Stand-in for Android's ScreenOrientation (the [Activity] attribute's ScreenOrientation).
namespace Android.Content.PM
{
	public enum ScreenOrientation
	{
		Landscape = 0,
		Portrait = 1
	}
}
