/*
 * Raises the 3D event types from Unity's OnMouse callbacks, which need a collider on the object.
 */
using UnityEngine;
using LuaInterface;

public class SceneTriggerListener : BaseTriggerListener {

    //点击控件激活该方法
    void OnMouseDown() {
        onTrigger(UIEventType.on3DDown);
    }

    //鼠标进入控件激活该方法
    void OnMouseEnter() {
        onTrigger(UIEventType.on3DEnter);
    }

    //鼠标离开控件激活该方法
    void OnMouseExit() {
        onTrigger(UIEventType.on3DExit);
    }
}
