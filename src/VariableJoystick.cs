using UnityEngine.EventSystems;

/// <summary>
/// Which joystick axes report input.
/// </summary>
public enum AxisOptions { Both, Horizontal, Vertical }

/// <summary>
/// How the joystick base is positioned.
/// </summary>
public enum JoystickType { Fixed, Floating, Dynamic }
