// Stand-in for the Unity engine: the UI components (UnityEngine.UI), the event system (UnityEngine.EventSystems)
// and UnityEvent (UnityEngine.Events). They hold what the scripts set; nothing is drawn.

namespace UnityEngine
{
    public class Canvas : Behaviour { }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
        public bool blocksRaycasts = true;
    }

    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = (Vector2)rect.InverseTransformPoint(screenPoint);
            return true;
        }
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Selectable : MonoBehaviour { }

    public class Button : Selectable { }

    public class Slider : Selectable
    {
        public float value;
    }

    public class Toggle : Selectable
    {
        bool on;

        // What the scene wires to the toggle: a new value, set by a tap or a script, calls it.
        public Events.UnityEvent<bool> onValueChanged = new Events.UnityEvent<bool>();

        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }

    public class EventSystem : MonoBehaviour
    {
        public GameObject currentSelectedGameObject { get; private set; }

        public static EventSystem current { get { return FindObjectOfType<EventSystem>(); } }

        public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }

        public bool IsPointerOverGameObject() { return false; }
    }
}

namespace UnityEngine.Events
{
    // The listeners a scene wires in the editor are not here: invoking calls none.
    [System.Serializable]
    public class UnityEvent
    {
        public void Invoke() { }
    }

    public delegate void UnityAction<T0>(T0 arg0);

    // An event the scene builder wires in code, as the editor would.
    public class UnityEvent<T0>
    {
        UnityAction<T0> listeners;

        public void AddListener(UnityAction<T0> call) { listeners += call; }

        public void Invoke(T0 arg0) { if (listeners != null) listeners(arg0); }
    }
}
