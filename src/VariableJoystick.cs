/*
 * Extends the base joystick by moving its background. Fixed keeps it visible in place. Floating
 * and Dynamic hide it until pressed, place it under the pointer and hide it on release, and
 * Dynamic also drags it along. Each override adjusts the background before handing on to the base
 * class.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public enum AxisOptions { Both, Horizontal, Vertical }

public enum JoystickType { Fixed, Floating, Dynamic }

/// <summary>
/// A joystick whose type picks the fixed, floating or dynamic behaviour.
/// </summary>
public class VariableJoystick : Joystick
{
    [SerializeField] private float moveThreshold = 1;
    [SerializeField] private JoystickType joystickType = JoystickType.Fixed;

    protected override void Start()
    {
        base.Start();
        if (joystickType != JoystickType.Fixed)
        {
            background.gameObject.SetActive(false);
        }
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        // Floating and dynamic ones appear where touched.
        if (joystickType != JoystickType.Fixed)
        {
            background.anchoredPosition = ScreenPointToAnchoredPosition(eventData.position);
            background.gameObject.SetActive(true);
        }
        base.OnPointerDown(eventData);
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        if (joystickType != JoystickType.Fixed)
        {
            background.gameObject.SetActive(false);
        }
        base.OnPointerUp(eventData);
    }

    protected override void HandleInput(float magnitude, Vector2 normalised, Vector2 radius, Camera cam)
    {
        // The dynamic one follows a drag past its threshold.
        if (joystickType == JoystickType.Dynamic && magnitude > moveThreshold)
        {
            // Shifts by the excess past the threshold along the drag: threshold 1, magnitude 1.5,
            // direction (1,0) and radius (50,50) move it 25 units right.
            background.anchoredPosition += normalised * (magnitude - moveThreshold) * radius;
        }
        base.HandleInput(magnitude, normalised, radius, cam);
    }
}
