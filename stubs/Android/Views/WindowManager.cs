// Stand-in for Android's window manager: its default display.
namespace Android.Views
{
	public interface IWindowManager
	{
		Display DefaultDisplay { get; }
	}

	class WindowManagerImpl : IWindowManager
	{
		public Display DefaultDisplay { get; } = new Display();
	}
}
