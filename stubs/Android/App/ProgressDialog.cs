// Stand-in for Android's ProgressDialog (the busy indicator): kept like any dialog.
using Android.Content;

namespace Android.App
{
	public class ProgressDialog : AlertDialog
	{
		public ProgressDialog(Context context) : base(context)
		{
		}
	}
}
