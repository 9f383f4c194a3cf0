/*
 * Declares configuration queries for an Apple Remote pad: whether its pad or buttons are flipped,
 * and how directions are resolved.
 */
namespace Snippets.GamePads
{
	interface IAppleRemoteConfiguration
	{		
		bool FlippedPad();
		bool FlippedButtons();
		AppleRemoteDirectionConfiguration getDirectionConfiguration();

		AppleRemoteConfiguration getConfiguration();
	}

	enum AppleRemoteDirectionConfiguration
	{
		MultiDirection,

		XAxisPreference,
		YAxisPreference,

		XAxisOnly,
		YAxisOnly
	}
}
