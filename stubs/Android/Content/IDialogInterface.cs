// Stand-in for Android's dialog interfaces and the button click arguments.
using System;

namespace Android.Content
{
	public interface IDialogInterface
	{
	}

	public interface IDialogInterfaceOnClickListener
	{
	}

	public interface IDialogInterfaceOnCancelListener
	{
		void OnCancel(IDialogInterface dialog);
	}

	public class DialogClickEventArgs : EventArgs
	{
		public int Which { get; }

		public DialogClickEventArgs(int which)
		{
			Which = which;
		}
	}
}
