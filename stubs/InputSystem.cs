// Stand-in for Unity's Input System (UnityEngine.InputSystem): the gamepad that PlayerScript reads.
// The start sets the controls from its typed input.
namespace UnityEngine.InputSystem
{
    /// <summary>
    /// The controls are bare fields that hold whatever was last assigned, with no device behind
    /// them.
    /// </summary>
    public class InputDevice
    {
    }

    public class Gamepad : InputDevice
    {
        /// <summary>
        /// This is never null here, unlike the Input System, which gives null when no gamepad is
        /// connected.
        /// </summary>
        public static Gamepad current = new Gamepad();
        public StickControl leftStick = new StickControl();
        public StickControl rightStick = new StickControl();
        public ButtonControl buttonNorth = new ButtonControl();
        public ButtonControl buttonSouth = new ButtonControl();
        public ButtonControl buttonEast = new ButtonControl();
        public ButtonControl buttonWest = new ButtonControl();
        public ButtonControl leftShoulder = new ButtonControl();
        public ButtonControl rightShoulder = new ButtonControl();
        public ButtonControl leftStickButton = new ButtonControl();
        public ButtonControl rightStickButton = new ButtonControl();
        public ButtonControl selectButton = new ButtonControl();
        public ButtonControl startButton = new ButtonControl();
        public DpadControl dpad = new DpadControl();
    }

    public class ButtonControl
    {
        public bool isPressed;
    }

    public class AxisControl
    {
        public float value;
        public float ReadValue() => value;
    }

    public class StickControl
    {
        public AxisControl x = new AxisControl();
        public AxisControl y = new AxisControl();
    }

    public class DpadControl
    {
        public ButtonControl left = new ButtonControl();
        public ButtonControl right = new ButtonControl();
    }
}
