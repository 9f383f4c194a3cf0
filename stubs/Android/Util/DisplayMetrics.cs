// Stand-in for Android's DisplayMetrics, filled by Display.GetMetrics.
namespace Android.Util
{
	public class DisplayMetrics
	{
		public float Density { get; set; }
		public int WidthPixels { get; set; }
		public int HeightPixels { get; set; }
	}
}
