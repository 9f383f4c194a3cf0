/*
 * Holds the position and size used for pad control in a generic menu.
 */
using Microsoft.Xna.Framework;

namespace Snippets
{
	public struct GenericMenuPadControlStatus
	{
		public Vector2 pos;
		public Vector2 size;
	}
}
