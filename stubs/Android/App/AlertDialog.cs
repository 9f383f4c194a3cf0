// Stand-in for Android's AlertDialog and its Builder: keeps the title, message and buttons (text, click handler).
using System;
using Android.Content;

namespace Android.App
{
	public class AlertDialog : Dialog
	{
		public string Message { get; private set; }
		public (string text, EventHandler<DialogClickEventArgs> click) Positive, Negative, Neutral;

		public AlertDialog(Context context) : base(context)
		{
		}

		public void SetMessage(string message)
		{
			Message = message;
		}

		public class Builder
		{
			readonly AlertDialog dialog;

			public Builder(Context context)
			{
				dialog = new AlertDialog(context);
			}

			public Builder SetTitle(string title)
			{
				dialog.SetTitle(title);
				return this;
			}

			public Builder SetMessage(string message)
			{
				dialog.SetMessage(message);
				return this;
			}

			public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
			{
				dialog.Positive = (text, handler);
				return this;
			}

			public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
			{
				dialog.Negative = (text, handler);
				return this;
			}

			/// <summary>
			/// The listener is ignored here, so the neutral button keeps a null handler; Android
			/// calls the listener when that button is clicked.
			/// </summary>
			public Builder SetNeutralButton(string text, IDialogInterfaceOnClickListener listener)
			{
				dialog.Neutral = (text, null);
				return this;
			}

			public AlertDialog Create()
			{
				return dialog;
			}

			public AlertDialog Show()
			{
				dialog.Show();
				return dialog;
			}
		}
	}
}
