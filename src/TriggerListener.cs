/*
 * These are entry points called from Lua to attach and detach callbacks. The event-type string
 * picks which listener component handles it; that component is fetched from the GameObject or
 * added to it, and the callback goes into the component's per-type dictionary. Removal destroys
 * the whole component, so it drops every type that shares that component, not just the named one.
 * The parameter variant also stores a table, which the parameterless onTrigger pushes before the
 * GameObject. UIEventType holds the names that both Lua and C# must use.
 */
using System;
using UnityEngine;
using LuaInterface;

public class TriggerListener {

    /// <summary>
    /// LUA代码，addTrigger(GameObject go, LuaTable lt, string type, LuaFunction func)
    /// </summary>
	public static bool onAddTrigger(GameObject _go, LuaTable _lt, string _type, LuaFunction _func) {
        // A null callback is rejected with an exception naming the object and the type, before any
        // component is added.
        if (null == _func) {
            throw new Exception(_go.name + " onAddTrigger " + _type + " LuaFunction is null!");
        }
        
        // Stays null for unknown types, so the method logs an error and returns false without
        // changing the GameObject.
        BaseTriggerListener listener = null;
        switch (_type) {
            case UIEventType.onPress: case UIEventType.onClick: case UIEventType.onDown: case UIEventType.onUp: case UIEventType.onEnter: case UIEventType.onExit:
                {
                    // Fetching before adding keeps at most one component of each kind, so several
                    // types on one object share one dictionary and one m_lt.
                    listener = _go.GetComponent<ClickTriggerListener>();
                    if (null == listener) {
                        listener = _go.AddComponent<ClickTriggerListener>();
                    }
                    break;
                }
            case UIEventType.onSelect: case UIEventType.onUpdateSelect:
                {
                    listener = _go.GetComponent<SelectTriggerListener>();
                    if (null == listener) {
                        listener = _go.AddComponent<SelectTriggerListener>();
                    }
                    break;
                }
            case UIEventType.onDrag: case UIEventType.onBeginDrag: case UIEventType.onEndDrag: case UIEventType.onDrop:
                {
                    listener = _go.GetComponent<DragTriggerListener>();
                    if (null == listener) {
                        listener = _go.AddComponent<DragTriggerListener>();
                    }
                    break;
                }
            // These types use a SceneTriggerListener, which reacts to OnMouse callbacks rather
            // than to the event system.
            case UIEventType.on3DDown: case UIEventType.on3DEnter: case UIEventType.on3DExit:
                {
                    listener = _go.GetComponent<SceneTriggerListener>();
                    if (null == listener) {
                        listener = _go.AddComponent<SceneTriggerListener>();
                    }
                    break;
                }
            default:
                {
                    Debug.LogError("Invalid trigger");
                    break;
                }
        }
        if (null == listener) {
            return false;
        }
        // m_lt belongs to the component, not to the type. For example, registering onClick with
        // table A and then onDown with table B makes onClick calls receive B too.
        listener.m_lt = _lt;
        listener.onAddTrigger(_type, _func);
        return true;
    }

    /// <summary>
    /// LUA代码，removeTrigger(GameObject go, string type)
    /// </summary>
    public static void onRemoveTrigger(GameObject _go, string _type) {
        // Only GetComponent is used here, so removing a type whose component was never added does
        // nothing beyond the switch.
        BaseTriggerListener listener = null;
        switch (_type) {
            case UIEventType.onPress: case UIEventType.onClick: case UIEventType.onDown: case UIEventType.onUp: case UIEventType.onEnter: case UIEventType.onExit:
                {
                    listener = _go.GetComponent<ClickTriggerListener>();
                    break;
                }
            case UIEventType.onSelect: case UIEventType.onUpdateSelect:
                {
                    listener = _go.GetComponent<SelectTriggerListener>();
                    break;
                }
            case UIEventType.onDrag: case UIEventType.onBeginDrag: case UIEventType.onEndDrag: case UIEventType.onDrop:
                {
                    listener = _go.GetComponent<DragTriggerListener>();
                    break;
                }
            case UIEventType.on3DDown: case UIEventType.on3DEnter: case UIEventType.on3DExit:
                {
                    listener = _go.GetComponent<SceneTriggerListener>();
                    break;
                }
            default:
                {
                    Debug.LogError("Invalid trigger");
                    break;
                }
        }

        if (null != listener) {
            // The component goes away at once, together with every callback in it. For example,
            // removing onClick also drops onDown and onEnter on that object. Because the removal
            // is immediate, a later add in the same frame gets a fresh component with an empty
            // dictionary.
            UnityEngine.Object.DestroyImmediate(listener);
        }
    }
}

/// <summary>
/// 包含参数的函数触发
/// </summary>
public class TriggerParamListener {

    /// <summary>
    /// LUA代码，addTrigger(GameObject go, LuaTable lt, string type, LuaFunction func)
    /// </summary>
    public static bool onAddTriggerParam(GameObject _go, LuaTable _lt, string _type, LuaFunction _func, LuaTable _luaT) {
        if (null == _func) {
            throw new Exception(_go.name + " onAddTrigger " + _type + " LuaFunction is null!");
        }

        BaseTriggerListener listener = null;
        switch (_type) {
            // Accepts fewer types than onAddTrigger: only onClick, onExit, onUpdateSelect, onDrop
            // and on3DExit. Any other name logs an error and returns false.
            case UIEventType.onClick: case UIEventType.onExit :
                {
                    listener = _go.GetComponent<ClickTriggerListener>();
                    if (null == listener) {
                        listener = _go.AddComponent<ClickTriggerListener>();
                    }
                    break;
                }
            case UIEventType.onUpdateSelect:
                {
                    listener = _go.GetComponent<SelectTriggerListener>();
                    if (null == listener) {
                        listener = _go.AddComponent<SelectTriggerListener>();
                    }
                    break;
                }
            // The drag component calls the Vector2 overload of onTrigger. That overload pushes the
            // owner table, the GameObject and the delta, but not m_paramT.
            case UIEventType.onDrop:
                {
                    listener = _go.GetComponent<DragTriggerListener>();
                    if (null == listener) {
                        listener = _go.AddComponent<DragTriggerListener>();
                    }
                    break;
                }
            case UIEventType.on3DExit:
                {
                    listener = _go.GetComponent<SceneTriggerListener>();
                    if (null == listener) {
                        listener = _go.AddComponent<SceneTriggerListener>();
                    }
                    break;
                }
            default:
                {
                    Debug.LogError("Invalid trigger");
                    break;
                }
        }
        if (null == listener) {
            return false;
        }
        listener.m_lt = _lt;
        // Like m_lt, m_paramT belongs to the component. Once set, every type on that component
        // gets the table as an extra argument in the parameterless onTrigger. This includes types
        // added later through onAddTrigger, which never resets it.
        listener.m_paramT = _luaT;
        listener.onAddTrigger(_type, _func);
        return true;
    }

    /// <summary>
    /// LUA代码，removeTriggerParam(GameObject go, string type)
    /// </summary>
    public static void onRemoveTrigger(GameObject _go, string _type) {
        // Uses the same full mapping as TriggerListener.onRemoveTrigger, not the smaller set that
        // onAddTriggerParam accepts.
        BaseTriggerListener listener = null;
        switch (_type) {
            case UIEventType.onPress:
            case UIEventType.onClick:
            case UIEventType.onDown:
            case UIEventType.onUp:
            case UIEventType.onEnter:
            case UIEventType.onExit: {
                    listener = _go.GetComponent<ClickTriggerListener>();
                    break;
                }
            case UIEventType.onSelect:
            case UIEventType.onUpdateSelect: {
                    listener = _go.GetComponent<SelectTriggerListener>();
                    break;
                }
            case UIEventType.onDrag:
            case UIEventType.onBeginDrag:
            case UIEventType.onEndDrag:
            case UIEventType.onDrop: {
                    listener = _go.GetComponent<DragTriggerListener>();
                    break;
                }
            case UIEventType.on3DDown:
            case UIEventType.on3DEnter:
            case UIEventType.on3DExit: {
                    listener = _go.GetComponent<SceneTriggerListener>();
                    break;
                }
            default: {
                    Debug.LogError("Invalid trigger");
                    break;
                }
        }

        if (null != listener) {
            UnityEngine.Object.DestroyImmediate(listener);
        }
    }
}

/// <summary>
/// UI事件类型
/// </summary>
public class UIEventType {
    /// <summary>
    /// These strings are both the type argument Lua passes and the dictionary keys inside each
    /// listener, so they must match exactly.
    /// </summary>
    public const string onPress = "onPress";
    public const string onClick = "onClick";
    public const string onDown = "onDown";
    public const string onEnter = "onEnter";
    public const string onExit = "onExit";
    public const string onUp = "onUp";
    public const string onSelect = "onSelect";
    public const string onUpdateSelect = "onUpdateSelect";
    public const string onBeginDrag = "onBeginDrag";
    public const string onDrag = "onDrag";
    public const string onEndDrag = "onEndDrag";
    public const string onDrop = "onDrop";
    public const string onMove = "onMove";
    /// <summary>
    /// The on3D types are the ones SceneTriggerListener handles.
    /// </summary>
    public const string on3DDown = "on3DDown";
    public const string on3DEnter = "on3DEnter";
    public const string on3DExit = "on3DExit";

    public static EventType MouseDown { get; internal set; }
}
