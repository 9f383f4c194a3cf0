// Stand-in for Android's Window: keeps its flags (e.g. KeepScreenOn).
using System;

namespace Android.Views
{
	public class Window
	{
		public WindowManagerFlags Flags { get; private set; }

		public void AddFlags(WindowManagerFlags flags)
		{
			Flags |= flags;
		}

		public void ClearFlags(WindowManagerFlags flags)
		{
			Flags &= ~flags;
		}
	}

	[Flags]
	public enum WindowManagerFlags
	{
		KeepScreenOn = 0x80
	}
}
