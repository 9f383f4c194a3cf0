// Stand-in for Xamarin's IJavaObject (an object that lives on the Java side).
namespace Android.Runtime
{
	public interface IJavaObject
	{
	}
}
