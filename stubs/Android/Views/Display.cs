// Stand-in for Android's Display: a landscape 800x480 screen at density 1.
using Android.Util;

namespace Android.Views
{
	public class Display
	{
		internal const int Width = 800, Height = 480;
		internal const float Density = 1f;

		public void GetMetrics(DisplayMetrics outMetrics)
		{
			outMetrics.WidthPixels = Width;
			outMetrics.HeightPixels = Height;
			outMetrics.Density = Density;
		}
	}
}
