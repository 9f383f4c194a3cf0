// Stand-in for Android's Notification and its Builder: keeps what it was built with.
using System;
using Android.Content;

namespace Android.App
{
	public class Notification
	{
		public string ContentTitle { get; private set; }
		public string ContentText { get; private set; }
		public int SmallIcon { get; private set; }
		public bool AutoCancel { get; private set; }
		public NotificationDefaults Defaults { get; private set; }
		public PendingIntent ContentIntent { get; private set; }

		public class Builder
		{
			readonly Notification n = new Notification();

			public Builder(Context context)
			{
			}

			public Builder SetAutoCancel(bool autoCancel)
			{
				n.AutoCancel = autoCancel;
				return this;
			}

			public Builder SetContentTitle(string title)
			{
				n.ContentTitle = title;
				return this;
			}

			public Builder SetContentText(string text)
			{
				n.ContentText = text;
				return this;
			}

			public Builder SetSmallIcon(int icon)
			{
				n.SmallIcon = icon;
				return this;
			}

			public Builder SetDefaults(NotificationDefaults defaults)
			{
				n.Defaults = defaults;
				return this;
			}

			public Builder SetContentIntent(PendingIntent intent)
			{
				n.ContentIntent = intent;
				return this;
			}

			/// <summary>
			/// Unlike Android, this returns the builder's one Notification instead of a new one per
			/// call, so setters called after Build still change what was built.
			/// </summary>
			public Notification Build()
			{
				return n;
			}
		}
	}

	[Flags]
	public enum NotificationDefaults
	{
		All = -1
	}
}
