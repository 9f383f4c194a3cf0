namespace Snippets
{
	//! Asked by the platform whether the game handled the back button itself.
	public interface IPlatformBackButton
	{
		/// <summary>
		/// Returns true when the game took the back press itself; false means the button quits.
		/// </summary>
		bool Handled();
	}
}
