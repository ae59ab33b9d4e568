// Stand-in for InControl: the active input device, whose controls hold the values the host or a test sets.
using UnityEngine;

namespace InControl
{
    public class OneAxisInputControl
    {
        private bool _wasPressedLastFrame;

        /// <summary>The control's value: 0 at rest, up to 1 (or -1 on a stick) when pushed.</summary>
        public float Value { get; set; }
        /// <summary>
        /// Any nonzero value counts as pressed in this stub, whereas InControl reports a control as
        /// pressed only once its value passes the control's state threshold.
        /// </summary>
        public bool IsPressed => Value != 0f;
        public bool WasPressed => IsPressed && !_wasPressedLastFrame;

        internal void Latch() => _wasPressedLastFrame = IsPressed;

        public static implicit operator float(OneAxisInputControl instance) => instance.Value;
    }

    public class InputControl : OneAxisInputControl
    {
    }

    public class TwoAxisInputControl
    {
        public OneAxisInputControl Up { get; } = new OneAxisInputControl();
        public OneAxisInputControl Down { get; } = new OneAxisInputControl();
        public OneAxisInputControl Left { get; } = new OneAxisInputControl();
        public OneAxisInputControl Right { get; } = new OneAxisInputControl();

        internal void Latch()
        {
            Up.Latch();
            Down.Latch();
            Left.Latch();
            Right.Latch();
        }
    }

    public class InputDevice
    {
        public InputControl Action1 { get; } = new InputControl();
        public InputControl Action2 { get; } = new InputControl();
        public OneAxisInputControl LeftStickX { get; } = new OneAxisInputControl();
        public OneAxisInputControl LeftStickY { get; } = new OneAxisInputControl();
        public TwoAxisInputControl Direction { get; } = new TwoAxisInputControl();

        internal void Latch()
        {
            Action1.Latch();
            Action2.Latch();
            LeftStickX.Latch();
            LeftStickY.Latch();
            Direction.Latch();
        }
    }

    public static class InputManager
    {
        static InputManager()
        {
            EngineLoop.EndOfFrame += () => ActiveDevice.Latch();
            EngineLoop.Resetting += () => ActiveDevice = new InputDevice();
        }

        public static InputDevice ActiveDevice { get; set; } = new InputDevice();
    }
}
