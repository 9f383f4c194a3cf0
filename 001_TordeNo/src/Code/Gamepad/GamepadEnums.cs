/*
 * Shared gamepad types: sign-in and vibration motor states, the direction modes for an Apple
 * remote, a plain snapshot of one generic pad's d-pad, buttons, thumbsticks and connection flag,
 * and an interface for reading a remote's configuration.
 */
using Microsoft.Xna.Framework;
using Snippets.GamePads;

namespace Snippets
{
    public enum SignInStatus
    {
        None,
        SigningIn,
        SignedIn,
        Failed
    }

    public enum VibrationMotor
    {
        GenericMotor,
        LeftMotor,
        RightMotor,
        LeftTrigger,
        RightTrigger,
        /// <summary>
        /// MaxMotors comes after the five real motors, so its value, 5, equals their count.
        /// </summary>
        MaxMotors
    }
}

namespace Snippets.Gamepads
{
    enum AppleRemoteDirectionConfiguration
    {
        MultiDirection,
        XAxisPreference,
        YAxisPreference,
        XAxisOnly,
        YAxisOnly
    }   

    /// <summary>
    /// Because this is a struct, assigning it copies every field, so a saved copy of one frame's
    /// state does not change when a later state is written.
    /// </summary>
    struct GenericGamepadState
    {
        public struct _DPad
        {
            public bool Up;
            public bool Down;
            public bool Left;
            public bool Right;
        };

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
        };

        public struct _ThumbSticks
        {
            public Vector2 Left;
            public Vector2 Right;
        };

        public GenericGamepadState._DPad DPad;
        public GenericGamepadState._Buttons Buttons;
        public GenericGamepadState._ThumbSticks ThumbSticks;
        public bool isConnected;
    }

    /// <summary>
    /// Each method takes no arguments, so a caller reads the whole remote setup through these four
    /// queries.
    /// </summary>
    interface IAppleRemoteConfiguration
    {
        bool FlippedPad();
        bool FlippedButtons();
        AppleRemoteDirectionConfiguration getDirectionConfiguration();
        AppleRemoteConfiguration getConfiguration();
    }
}
