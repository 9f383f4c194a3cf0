// Stand-in for the Xamarin.InAppBilling library's Resource ids, set by the app's Resource.UpdateIdValues.
namespace Xamarin.InAppBilling
{
	public partial class Resource
	{
		public partial class String
		{
			public static int library_name;
		}
	}
}
