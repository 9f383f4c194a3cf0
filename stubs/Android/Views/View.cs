// Stand-in for Android's View: its layout parameters and Click (raised by PerformClick, a test's tap).
using System;
using Android.Content;

namespace Android.Views
{
	public class View
	{
		public ViewGroup.LayoutParams LayoutParameters { get; set; }
		public event EventHandler Click;

		public View()
		{
		}

		public View(Context context)
		{
		}

		public bool PerformClick()
		{
			Click?.Invoke(this, EventArgs.Empty);
			return Click != null;
		}
	}
}
