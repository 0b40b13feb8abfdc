/*
 * A joystick whose kind is set on its prefab: it works as FixedJoystick, FloatingJoystick or
 * DynamicJoystick does.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class VariableJoystick : Joystick
{
    public JoystickType joystickType = JoystickType.Fixed;
    public float moveThreshold = 1;

    protected override void Start()
    {
        base.Start();
        // Only a fixed ring shows from the start; the others appear on touch.
        background.gameObject.SetActive(joystickType == JoystickType.Fixed);
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        if (joystickType != JoystickType.Fixed)
        {
            // The ring jumps to the finger before the base computes input, so a new touch starts
            // near zero.
            background.anchoredPosition = ScreenPointToAnchoredPosition(eventData.position);
            background.gameObject.SetActive(true);
        }
        base.OnPointerDown(eventData);
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        // Floating and dynamic rings hide again on release.
        if (joystickType != JoystickType.Fixed)
            background.gameObject.SetActive(false);
        base.OnPointerUp(eventData);
    }

    protected override void HandleInput(float magnitude, Vector2 normalised, Vector2 radius, Camera cam)
    {
        // A dynamic ring follows a finger past moveThreshold. Example: with threshold 1, magnitude
        // 1.5, direction (1, 0) and radius (100, 100), the ring moves 50 to the right.
        if (joystickType == JoystickType.Dynamic && magnitude > moveThreshold)
            background.anchoredPosition += normalised * (magnitude - moveThreshold) * radius;
        // The base then clamps input to length 1.
        base.HandleInput(magnitude, normalised, radius, cam);
    }
}
