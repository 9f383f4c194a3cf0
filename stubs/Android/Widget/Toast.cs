// Stand-in for Android's Toast: nothing is drawn; each text shown is kept in Toast.shown for tests.
using System.Collections.Generic;
using Android.Content;

namespace Android.Widget
{
	public class Toast
	{
		public static readonly List<string> shown = new List<string>();

		public string Text { get; private set; }
		public ToastLength Duration { get; private set; }

		public static Toast MakeText(Context context, string text, ToastLength duration)
		{
			return new Toast { Text = text, Duration = duration };
		}

		public void Show()
		{
			lock(shown)
				shown.Add(Text);
		}
	}

	public enum ToastLength
	{
		Short = 0
	}
}
