/*
 * Passes pointer click, down, enter, exit and up events from the Unity event system to the Lua
 * callbacks registered under the matching names. No pointer data is passed on.
 */
using UnityEngine;
using UnityEngine.UI;
using LuaInterface;
using UnityEngine.EventSystems;

public class ClickTriggerListener : BaseTriggerListener, IPointerDownHandler, IPointerClickHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler {

    public void OnPointerClick(PointerEventData eventData) {
        onTrigger(UIEventType.onClick);
    }

    public void OnPointerDown(PointerEventData eventData) {
        onTrigger(UIEventType.onDown);
    }

    public void OnPointerEnter(PointerEventData eventData) {
        onTrigger(UIEventType.onEnter);
    }

    public void OnPointerExit(PointerEventData eventData) {
        onTrigger(UIEventType.onExit);
    }

    public void OnPointerUp(PointerEventData eventData) {
        onTrigger(UIEventType.onUp);
    }
}
