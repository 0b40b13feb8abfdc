/*
 * Base of the on-screen joysticks: the ring is the child "Background", the knob its child "Handle".
 * Horizontal and Vertical are the finger's offset from the ring's centre over its radius.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Joystick : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public AxisOptions axisOptions = AxisOptions.Both;

    protected RectTransform background;
    RectTransform handle;
    Vector2 input = Vector2.zero;

    public float Horizontal { get { return input.x; } }
    public float Vertical { get { return input.y; } }

    protected virtual void Start()
    {
        // Start must run before any pointer event, because OnDrag reads background and handle.
        background = transform.Find("Background") as RectTransform;
        handle = background.Find("Handle") as RectTransform;
    }

    public virtual void OnPointerDown(PointerEventData eventData)
    {
        OnDrag(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector2 radius = background.sizeDelta / 2;
        // Example: with the ring centre at (100, 100) and sizeDelta (200, 200), the radius is
        // (100, 100); a finger at (150, 100) gives (0.5, 0) and one at (300, 100) gives (2, 0).
        input = (eventData.position - (Vector2)background.position) / radius;
        if (axisOptions == AxisOptions.Horizontal)
            input.y = 0;
        else if (axisOptions == AxisOptions.Vertical)
            input.x = 0;
        // HandleInput may rewrite input, so the knob is placed afterwards: the (2, 0) case is
        // clamped to (1, 0) and the knob sits at (100, 0).
        HandleInput(input.magnitude, input.normalized, radius, null);
        handle.anchoredPosition = input * radius;
    }

    protected virtual void HandleInput(float magnitude, Vector2 normalised, Vector2 radius, Camera cam)
    {
        // This keeps input inside the unit circle; an offset already inside it stands as it is.
        if (magnitude > 1)
            input = normalised;
    }

    public virtual void OnPointerUp(PointerEventData eventData)
    {
        // Release zeroes both axes and recentres the knob.
        input = Vector2.zero;
        handle.anchoredPosition = Vector2.zero;
    }

    protected Vector2 ScreenPointToAnchoredPosition(Vector2 screenPosition)
    {
        // Gives the point as an offset from this object, the frame in which VariableJoystick
        // places the direct child Background.
        return screenPosition - (Vector2)transform.position;
    }
}
