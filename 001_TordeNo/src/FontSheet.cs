/*
 * Plain data holder pairing a glyph rectangle with five integer offsets; the DebuggerDisplay
 * attribute shows only the rectangle when an instance is inspected.
 */
using System.Diagnostics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Snippets {
	[DebuggerDisplay("{rect}")]
	public class CharacterInfo {
		public Rectangle rect;
		public int deltaY;
		public int shadowX1;
		public int shadowX2;
		public int leftDelta;
		public int rightDelta;
	}
}
