// Stand-in for Android's ContentResolver (only passed to Settings.Secure).
namespace Android.Content
{
	public class ContentResolver
	{
	}
}
