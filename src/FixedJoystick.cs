/// <summary>
/// Adds nothing to Joystick, so it has the base class's behaviour unchanged.
/// </summary>
public class FixedJoystick : Joystick { }
