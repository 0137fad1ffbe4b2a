// Stand-in for the Unity engine's events and UI (UnityEngine.Events, .EventSystems, .UI): listeners, pointer events and an image.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            listeners.ToList().ForEach(call => call());
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    /// <summary>
    /// Each frame finds the RectTransform under the mouse, sends exit and enter when that changes, and
    /// click on a left press and release over the same one.
    /// </summary>
    public class EventSystem : MonoBehaviour
    {
        GameObject hovered;
        GameObject pressed;

        private void Update()
        {
            Vector2 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Takes the first RectTransform whose sizeDelta box, centred on its world position,
            // holds the mouse, ignoring pivot, anchors and draw order; Unity instead raycasts for
            // the topmost graphic.
            var over = FindObjectsOfType<RectTransform>().FirstOrDefault(r =>
            {
                Vector2 offset = r.position - (Vector3)point;
                return Math.Abs(offset.x) <= r.sizeDelta.x / 2 && Math.Abs(offset.y) <= r.sizeDelta.y / 2;
            })?.gameObject;
            var data = new PointerEventData();
            if (over != hovered)
            {
                Send<IPointerExitHandler>(hovered, h => h.OnPointerExit(data));
                hovered = over;
                Send<IPointerEnterHandler>(over, h => h.OnPointerEnter(data));
            }
            if (Input.GetMouseButtonDown(0))
            {
                pressed = over;
            }
            if (Input.GetMouseButtonUp(0) && over == pressed)
            {
                Send<IPointerClickHandler>(over, h => h.OnPointerClick(data));
            }
        }

        static void Send<T>(GameObject target, Action<T> call)
        {
            if (target != null)
            {
                // Only the target's own components receive the event, whereas Unity passes it up
                // to the nearest parent that handles it.
                target.components.OfType<T>().ToList().ForEach(call);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Color color = Color.white;
    }
}
