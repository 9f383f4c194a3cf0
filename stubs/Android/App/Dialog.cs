// Stand-in for Android's Dialog: nothing is drawn; each dialog shown is kept in Dialog.shown for tests.
using System;
using System.Collections.Generic;
using Android.Content;

namespace Android.App
{
	public class Dialog : IDialogInterface
	{
		public static readonly List<Dialog> shown = new List<Dialog>();

		public string Title { get; private set; }
		public bool Cancelable { get; private set; } = true;
		public bool IsShowing { get; private set; }
		public event EventHandler CancelEvent;

		public Dialog(Context context)
		{
		}

		public void SetTitle(string title)
		{
			Title = title;
		}

		public void SetCancelable(bool flag)
		{
			Cancelable = flag;
		}

		public void Show()
		{
			IsShowing = true;
			lock(shown)
				shown.Add(this);
		}

		public void Dismiss()
		{
			IsShowing = false;
		}

		//! The user backs out of the dialog (a test's call).
		public void Cancel()
		{
			Dismiss();
			CancelEvent?.Invoke(this, EventArgs.Empty);
		}
	}
}
