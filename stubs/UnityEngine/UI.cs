// Stand-in for Unity's UI (UnityEngine.UI, Canvas, UnityEvent) and event system interfaces, plain: components that keep what the game shows.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform
        {
            get
            {
                transform.ToRect();
                return (RectTransform)transform;
            }
        }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;

        /// <summary>
        /// Empty here; in Unity it resizes the RectTransform to the sprite's native size.
        /// </summary>
        public void SetNativeSize() { }
    }

    public class Button : Behaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();

        // A click on the button, as the event system hands it on.
        public void OnPointerClick(PointerEventData eventData)
        {
            // Always fires; Unity's Button ignores non-left clicks and clicks while inactive or
            // not interactable.
            onClick.Invoke();
        }
    }

    public class GraphicRaycaster : Behaviour { }

    public class Toggle : Behaviour
    {
        public bool isOn;
    }

    public class LayoutElement : Behaviour
    {
        public float minWidth, minHeight, preferredWidth, preferredHeight;
    }
}

namespace UnityEngine
{
    public class Canvas : Behaviour { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction calls;

        public void AddListener(UnityAction call) { calls += call; }

        public void Invoke()
        {
            if (calls != null) calls();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour { }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}
