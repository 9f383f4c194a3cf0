namespace Snippets
{
	//! Whether the game handles the back button itself (the default) or the button quits the game.
	public class PlatformBackButtonHandler : IPlatformBackButton
	{
		/// <summary>
		/// Starts true, so the back button never quits until setHandledValue(false) is called.
		/// </summary>
		bool handled = true;

		public void setHandledValue(bool value)
		{
			handled = value;
		}

		public bool Handled()
		{
			return handled;
		}
	}
}
