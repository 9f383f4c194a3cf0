/*
 * Holds one snapshot of a generic pad in nested structs: a connection flag, four D-pad directions,
 * ten face, shoulder and menu buttons, and the left and right thumbstick vectors.
 */
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;

namespace Snippets.GamePads
{
	struct GenericGamePadState
	{
		public struct _DPad
		{
			public bool Up;
			public bool Down;
			public bool Left;
			public bool Right;
		}
	
		public struct _ThumbSticks
		{
			public Vector2 Left;
			public Vector2 Right;
		}

		public struct _Buttons
		{
			public bool X;
			public bool O;
			public bool Square;
			public bool Triangle;
			public bool L1;
			public bool R1;
			public bool L2;
			public bool R2;
			public bool Start;
			public bool Select;
		}

		public bool isConnected;
		public _DPad DPad;
		public _Buttons Buttons;
		public _ThumbSticks ThumbSticks;
	}
}
