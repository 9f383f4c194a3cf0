/*
 * Turns the XNA gamepad at a player index into a GenericGamePadState with face buttons named X, O,
 * Square and Triangle, and answers held, just-pressed and just-released queries. update must run
 * once per frame: it moves the current snapshot into lastPadState and reads a new one, and the
 * edge queries compare the two. In emulating mode, the Escape key also counts as Select. Any
 * button query that finds a key down sets inputHappened.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Snippets.GamePads
{
	/// <summary>
	/// Generic GamePad, which creates a generic analog pad from the XBox 360 GamePad, which is pretty similar (even with translation).
	/// </summary>
	public class GenericGamePad : IGamePad
	{
		private GenericGamePadState lastPadState;
		private GenericGamePadState currentPadState;

		private PadType padType;
		private int playerIndex;

		/// <summary>
		/// Set to true by any button query that finds a key down, including reads of the previous
		/// snapshot inside the edge checks.
		/// </summary>
		public bool inputHappened;

		public GenericGamePad(int _playerIndex)
		{
			playerIndex = _playerIndex;
			lastPadState = new GenericGamePadState();
			currentPadState = new GenericGamePadState();
		}

		private bool emulating;

		//! The pad that the platform emulates from its own keys: the phone's back key is the pad's Back (Select).
		public GenericGamePad(DesiredPad desiredPad) : this(0)
		{
			// Only DesiredPad.Emulating turns on the Escape mapping; this pad reads player index
			// 0.
			emulating = desiredPad == DesiredPad.Emulating;
		}

		public PadType getPadType()
		{
			// A disconnected pad stores and returns Unknown; once it is connected, a cached
			// non-default type is kept, or else GenericPad is stored.
			if (!currentPadState.isConnected)
			{
				padType = PadType.Unknown;
				return padType;
			}

			if (padType != default(PadType))
				return padType;

			padType = PadType.GenericPad;
			return padType;
		}

		public int getIndex()
		{
			return playerIndex;
		}

		public void update(float deltaTime)
		{
			lastPadState = currentPadState;
			currentPadState = readCurrentState(playerIndex);
		}

		private GenericGamePadState readCurrentState(int playerIndex)
		{
			GenericGamePadState state = new GenericGamePadState();
			GamePadState rawInput = GamePad.GetState((PlayerIndex)playerIndex);

			// Input translation
			state.isConnected = rawInput.IsConnected;

			state.DPad.Up = rawInput.DPad.Up == ButtonState.Pressed;
			state.DPad.Down = rawInput.DPad.Down == ButtonState.Pressed;
			state.DPad.Left = rawInput.DPad.Left == ButtonState.Pressed;
			state.DPad.Right = rawInput.DPad.Right == ButtonState.Pressed;

			// Face buttons are renamed by position: X becomes Square, A becomes X, B becomes O and
			// Y becomes Triangle.
			state.Buttons.Square = rawInput.Buttons.X == ButtonState.Pressed;
			state.Buttons.X = rawInput.Buttons.A == ButtonState.Pressed;
			state.Buttons.O = rawInput.Buttons.B == ButtonState.Pressed;
			state.Buttons.Triangle = rawInput.Buttons.Y == ButtonState.Pressed;
			state.Buttons.L1 = rawInput.Buttons.LeftShoulder == ButtonState.Pressed;
			// L2 and R2 read the same shoulder buttons as L1 and R1, so each pair reports the same
			// value.
			state.Buttons.L2 = rawInput.Buttons.LeftShoulder == ButtonState.Pressed;
			state.Buttons.R1 = rawInput.Buttons.RightShoulder == ButtonState.Pressed;
			state.Buttons.R2 = rawInput.Buttons.RightShoulder == ButtonState.Pressed;

			state.Buttons.Start = rawInput.Buttons.Start == ButtonState.Pressed;
			state.Buttons.Select = rawInput.Buttons.Back == ButtonState.Pressed;
			if (emulating && Keyboard.GetState().IsKeyDown(Keys.Escape))
				state.Buttons.Select = true;

			state.ThumbSticks.Left = rawInput.ThumbSticks.Left;
			state.ThumbSticks.Right = rawInput.ThumbSticks.Right;

			return state;
		}

		public bool isConnected()
		{
			return currentPadState.isConnected;
		}

		public Vector2 getThumbsticks(PadThumbstick thumbstick)
		{
			switch (thumbstick)
			{
				case PadThumbstick.Left:
					return currentPadState.ThumbSticks.Left;

				case PadThumbstick.Right:
					return currentPadState.ThumbSticks.Right;

				default:
					return Vector2.Zero;
			}
		}

		private bool buttonDown(ref GenericGamePadState state, PadKey key)
		{
			var b = __buttonDown(ref state, key);
			if (b)
				inputHappened = true;

			return b;
		}

		private bool __buttonDown(ref GenericGamePadState state, PadKey key)
		{
			switch (key)
			{
				case PadKey.Up:
					return state.DPad.Up;

				case PadKey.Down:
					return state.DPad.Down;

				case PadKey.Left:
					return state.DPad.Left;

				case PadKey.Right:
					return state.DPad.Right;

				case PadKey.Square:
					return state.Buttons.Square;

				case PadKey.X:
					return state.Buttons.X;

				case PadKey.O:
					return state.Buttons.O;

				case PadKey.Triangle:
					return state.Buttons.Triangle;

				case PadKey.L1:
					return state.Buttons.L1;

				case PadKey.L2:
					return state.Buttons.L2;

				case PadKey.R1:
					return state.Buttons.R1;

				case PadKey.R2:
					return state.Buttons.R2;

				case PadKey.Start:
					return state.Buttons.Start;

				case PadKey.Select:
					return state.Buttons.Select;

				default:
					return false;
			}
		}

		public bool buttonDown(PadKey key)
		{
			return buttonDown(ref currentPadState, key);
		}

		public bool buttonJustPressed(PadKey key)
		{
			// True only on the first frame of a press; for example, the frames up, down, down give
			// true once.
			if (buttonDown(ref currentPadState, key) && !buttonDown(ref lastPadState, key))
				return true;

			return false;
		}

		public bool buttonJustReleased(PadKey key)
		{
			// True on the frame a key that was down in the previous snapshot is up in the current
			// one.
			if (!buttonDown(ref currentPadState, key) && buttonDown(ref lastPadState, key))
				return true;

			return false;
		}
	}
}
