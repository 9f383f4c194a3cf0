/*
 * The contract that each gamepad implementation exposes: a per-frame update, button queries by
 * PadKey, thumbstick reads, and type and connection info.
 */
using Microsoft.Xna.Framework;

namespace Snippets.Gamepads
{
    /// <summary>
    /// Values are explicit and run without gaps from 0 to 13, so a key can index a 14-entry array.
    /// </summary>
    public enum PadKey
    {
        Up = 0,
        Down = 1,
        Left = 2,
        Right = 3,
        Square = 4,
        X = 5,
        O = 6,
        Triangle = 7,
        L1 = 8,
        L2 = 9,
        R1 = 10,
        R2 = 11,
        Start = 12,
        Select = 13
    }

    public enum PadThumbstick
    {
        Left = 0,
        Right = 1
    }

    public enum PadState
    {
        CurrentPadState,
        PreviousPadState
    }

    public enum PadType
    {
        Unknown,
        GenericPad,
        AppleRemote,
        MultipleController
    }

    public interface IGamepad
    {
        void update(float deltaTime);
        bool buttonDown(PadKey key);
        bool buttonJustPressed(PadKey key);
        bool buttonJustReleased(PadKey key);

        bool IsConnected { get; }
        bool HasBeenUsed { get; }
        PadType getPadType();
        /// <summary>
        /// padState defaults to CurrentPadState, so leaving it out reads the latest state.
        /// </summary>
        Vector2 getThumbstick(PadThumbstick thumbstick, PadState padState = PadState.CurrentPadState);
    }
}
