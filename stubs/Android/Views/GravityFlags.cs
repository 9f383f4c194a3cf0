// Stand-in for Android's GravityFlags.
using System;

namespace Android.Views
{
	[Flags]
	public enum GravityFlags
	{
		Top = 0x30
	}
}
