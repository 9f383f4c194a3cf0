// Stand-in for Android's PackageInfo: the program's name and version.
namespace Android.Content.PM
{
	public class PackageInfo
	{
		public string PackageName { get; set; }
		public string VersionName { get; set; }
		public int VersionCode { get; set; }
	}
}
