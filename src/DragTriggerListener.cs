/*
 * Passes begin-drag, drag, drop and end-drag events to the registered Lua callbacks. Each call
 * includes the pointer's frame delta as a Vector2.
 */
using UnityEngine;
using UnityEngine.UI;
using LuaInterface;
using UnityEngine.EventSystems;

public class DragTriggerListener : BaseTriggerListener, IDragHandler, IBeginDragHandler, IEndDragHandler, IDropHandler {

    public void OnBeginDrag(PointerEventData eventData) {
        onTrigger(UIEventType.onBeginDrag, eventData.delta);
    }

    public void OnDrag(PointerEventData eventData) {
        onTrigger(UIEventType.onDrag, eventData.delta);
    }

    public void OnDrop(PointerEventData eventData) {
        onTrigger(UIEventType.onDrop, eventData.delta);
    }

    public void OnEndDrag(PointerEventData eventData) {
        onTrigger(UIEventType.onEndDrag, eventData.delta);
    }
}
