/*
 * An enum whose only value, Emulating, is 0.
 */
namespace Snippets.GamePads
{
	public enum DesiredPad
	{
		Emulating
	}
}
