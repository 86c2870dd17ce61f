/*
 * Raises onSelect when the object becomes selected, and onUpdateSelect on each update while it
 * stays selected.
 */
using UnityEngine;
using UnityEngine.UI;
using LuaInterface;
using UnityEngine.EventSystems;

public class SelectTriggerListener : BaseTriggerListener, ISelectHandler, IUpdateSelectedHandler {

    public void OnSelect(BaseEventData eventData) {
        onTrigger(UIEventType.onSelect);
    }

    public void OnUpdateSelected(BaseEventData eventData) {
        onTrigger(UIEventType.onUpdateSelect);
    }
}
