/*
 * Defines the shared pad vocabulary: logical keys, thumbstick sides and pad kinds, plus the
 * IGamePad contract, where update takes the elapsed time and the other methods are queries about
 * buttons, thumbsticks, connection and pad kind.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Snippets.GamePads
{
	public enum PadKey
	{
		Up,
		Down,
		Left,
		Right,
		Square,
		X,
		O,
		Triangle,
		L1,
		L2,
		R1,
		R2,
		Start,
		Select
	}

	public enum PadThumbstick
	{
		Left,
		Right
	}

	public enum PadType
	{
		Unknown,
		GenericPad,
		AppleRemote,
		MultipleController
	}

	public interface IGamePad
	{
		void update(float deltaTime);		
		bool buttonDown(PadKey key);
		bool buttonJustPressed(PadKey key);
		bool buttonJustReleased(PadKey key);
        bool isConnected();
		PadType getPadType();

		Vector2 getThumbsticks(PadThumbstick thumbstick);
	}
}
