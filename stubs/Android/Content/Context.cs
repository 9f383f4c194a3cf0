// Stand-in for Android's Context.
namespace Android.Content
{
	public class Context
	{
	}
}
