/*
 * Stand-in for UnityEngine.EventSystems: pointer event data, the handler interfaces, ExecuteEvents
 * (how the host side delivers pointer and drag events) and an EventSystem whose RaycastAll finds
 * the UI graphics under a screen point, topmost first.
 */
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void Start() { }
    }

    public class BaseEventData
    {
        /// <summary>
        /// The event system argument is ignored, so the data keeps no link to it, unlike Unity's
        /// BaseEventData, which stores it.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
    }

    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        public static readonly EventFunction<IPointerClickHandler> pointerClickHandler = (h, d) => h.OnPointerClick((PointerEventData)d);
        public static readonly EventFunction<IPointerDownHandler> pointerDownHandler = (h, d) => h.OnPointerDown((PointerEventData)d);
        public static readonly EventFunction<IPointerUpHandler> pointerUpHandler = (h, d) => h.OnPointerUp((PointerEventData)d);
        public static readonly EventFunction<IPointerEnterHandler> pointerEnterHandler = (h, d) => h.OnPointerEnter((PointerEventData)d);
        public static readonly EventFunction<IPointerExitHandler> pointerExitHandler = (h, d) => h.OnPointerExit((PointerEventData)d);
        public static readonly EventFunction<IBeginDragHandler> beginDragHandler = (h, d) => h.OnBeginDrag((PointerEventData)d);
        public static readonly EventFunction<IDragHandler> dragHandler = (h, d) => h.OnDrag((PointerEventData)d);
        public static readonly EventFunction<IEndDragHandler> endDragHandler = (h, d) => h.OnEndDrag((PointerEventData)d);

        /// <summary>Calls functor on every active and enabled handler of type T on target.</summary>
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            bool handled = false;
            foreach (var c in target.components.ToArray())
                if (c is T handler && c is Behaviour b && b.isActiveAndEnabled) { functor(handler, eventData); handled = true; }
            return handled;
        }
    }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; private set; }

        /// <summary>
        /// current is set in Awake and stays set after this object is disabled or destroyed, unlike
        /// Unity, which registers the event system on enable and drops a disabled one from current.
        /// </summary>
        protected override void Awake() { current = this; }

        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            // Results are appended to raycastResults without clearing it first, unlike Unity,
            // which clears the list before filling it.
            var hits = new List<RaycastResult>();
            foreach (var go in Engine.objects.ToArray())
                if (go.transform.parent == null) Collect(go, eventData.position, hits);
            hits.Reverse();
            raycastResults.AddRange(hits);
        }

        static void Collect(GameObject go, Vector2 screenPoint, List<RaycastResult> hits)
        {
            if (!go.activeInHierarchy) return;
            var group = go.GetComponent<CanvasGroup>();
            if (group != null && !group.blocksRaycasts) return;
            var graphic = go.GetComponent<Graphic>();
            if (graphic != null && graphic.enabled && graphic.raycastTarget)
            {
                Camera cam = Camera.main;
                var rt = (RectTransform)go.transform;
                Vector2 local = rt.InverseTransformPoint(cam.ScreenToWorldPoint(screenPoint));
                if (rt.rect.Contains(local) && graphic.IsRaycastLocationValid(screenPoint, cam))
                    hits.Add(new RaycastResult { gameObject = go });
            }
            foreach (Transform child in go.transform) Collect(child.gameObject, screenPoint, hits);
        }
    }
}
