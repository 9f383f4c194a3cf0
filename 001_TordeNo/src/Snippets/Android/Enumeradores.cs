/*
 * Lists the game platforms, from Windows Phone and Windows to iPhone, Android and tvOS.
 */
namespace Snippets
{
	public enum GamePlatformEnum
	{
		WindowsPhone,
		Windows,
		WindowsRT,
		IPhone,
		Android,
		PSM,
		WindowsPhone81,
		WindowsUWP,
		TVOS
	}
}
