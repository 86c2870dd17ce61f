// Stand-in for the Unity engine's EventSystems: UIBehaviour, EventSystem, event data and handler interfaces
// (no engine runs here; nothing dispatches pointer events by itself).
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
    }

    // As the engine's: the current EventSystem is the first enabled one; setting it puts an enabled one
    // first, and any other value changes nothing.
    public class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> s_enabled = new List<EventSystem>();

        public static EventSystem current
        {
            get
            {
                s_enabled.RemoveAll(e => e == null);
                return s_enabled.Count > 0 ? s_enabled[0] : null;
            }
            set
            {
                if (s_enabled.Remove(value)) s_enabled.Insert(0, value);
            }
        }

        protected virtual void OnEnable()
        {
            s_enabled.Add(this);
        }

        protected virtual void OnDisable()
        {
            s_enabled.Remove(this);
        }
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        public Vector2 delta { get; set; }
    }

    public interface IEventSystemHandler
    {
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    public interface IDropHandler : IEventSystemHandler
    {
        void OnDrop(PointerEventData eventData);
    }

    public interface ISelectHandler : IEventSystemHandler
    {
        void OnSelect(BaseEventData eventData);
    }

    public interface IUpdateSelectedHandler : IEventSystemHandler
    {
        void OnUpdateSelected(BaseEventData eventData);
    }
}
