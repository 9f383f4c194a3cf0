// Stand-in for Android's PackageManager: only the program itself is installed.
using System;
using Android.App;

namespace Android.Content.PM
{
	public class PackageManager
	{
		public PackageInfo GetPackageInfo(string packageName, int flags)
		{
			var name = ActivityHost.program.GetName();
			if(packageName != name.Name)
				throw new NameNotFoundException(packageName);
			Version v = name.Version ?? new Version(1, 0);
			// Assembly version 1.2.3 gives VersionCode 10203; Android takes it from the manifest.
			return new PackageInfo { PackageName = name.Name, VersionName = v.ToString(), VersionCode = v.Major * 10000 + v.Minor * 100 + Math.Max(v.Build, 0) };
		}

		public class NameNotFoundException : Exception
		{
			public NameNotFoundException(string name) : base(name)
			{
			}
		}
	}
}
