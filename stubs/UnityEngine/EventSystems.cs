// Stand-in for the Unity engine, not the engine: the pointer events of the on-screen buttons.
using System;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }

    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; }
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public delegate void EventFunction<T>(T handler, BaseEventData eventData);

    public static class ExecuteEvents
    {
        public static EventFunction<IPointerDownHandler> pointerDownHandler => (h, d) => h.OnPointerDown((PointerEventData)d);
        public static EventFunction<IPointerUpHandler> pointerUpHandler => (h, d) => h.OnPointerUp((PointerEventData)d);

        /// <summary>Calls each handler of type T on the object.</summary>
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            var handlers = target.GetComponents<T>();
            foreach (T h in handlers) functor(h, eventData);
            return handlers.Length > 0;
        }
    }

    /// <summary>Stands in for the editor's event trigger: forwards pointer down and up to the calls it is given.</summary>
    public class EventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public Action onPointerDown, onPointerUp;
        public void OnPointerDown(PointerEventData eventData) => onPointerDown?.Invoke();
        public void OnPointerUp(PointerEventData eventData) => onPointerUp?.Invoke();
    }
}
