// Stand-in for Android's Configuration: the screen size class, by Android's rule, of the stand-in display.
using System;
using Android.Views;

namespace Android.Content.Res
{
	public class Configuration
	{
		public ScreenLayout ScreenLayout
		{
			get
			{
				int longDp = (int)(Math.Max(Display.Width, Display.Height) / Display.Density);
				int shortDp = (int)(Math.Min(Display.Width, Display.Height) / Display.Density);
				if(longDp >= 960 && shortDp >= 720)
					return ScreenLayout.SizeXlarge;
				if(longDp >= 640 && shortDp >= 480)
					return ScreenLayout.SizeLarge;
				return longDp >= 470 && shortDp >= 320 ? ScreenLayout.SizeNormal : ScreenLayout.SizeSmall;
			}
		}
	}

	[Flags]
	public enum ScreenLayout
	{
		SizeSmall = 1,
		SizeNormal = 2,
		SizeLarge = 3,
		SizeXlarge = 4,
		SizeMask = 0x0f
	}
}
