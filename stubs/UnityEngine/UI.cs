// Stands in for the Unity engine's UI: events, the pointer handlers and the controls the panels use.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        UnityAction calls;
        public void AddListener(UnityAction call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }

    public class UnityEvent<T0>
    {
        UnityAction<T0> calls;
        public void AddListener(UnityAction<T0> call) => calls += call;
        public void Invoke(T0 arg0) => calls?.Invoke(arg0);
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }

    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;
    using UnityEngine.EventSystems;

    public class Text : UIBehaviour
    {
        public string text;
    }

    public class InputField : UIBehaviour
    {
        public string text;
    }

    public class Button : UIBehaviour
    {
        public UnityEvent onClick { get; } = new UnityEvent();
    }

    public class Slider : UIBehaviour
    {
        [SerializeField] float current;

        public UnityEvent<float> onValueChanged { get; } = new UnityEvent<float>();
        public float value
        {
            get => current;
            // Unlike Unity's Slider, the value is not clamped to its range, and the event fires
            // even when the value does not change.
            set
            {
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}
