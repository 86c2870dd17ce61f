/*
 * Stores one Lua callback per event-type string on a GameObject and runs it as a protected Lua
 * call. The call receives the owner table, then the optional parameter table, then the GameObject.
 * Subclasses turn Unity input callbacks into these event-type strings.
 */
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

public class BaseTriggerListener : MonoBehaviour {
    public LuaTable m_lt = null;
    public LuaTable m_paramT = null;
    private Dictionary<string, LuaFunction> m_dic = new Dictionary<string, LuaFunction>();

    /// <summary>
    /// Registering a type again replaces its callback. The old entry is removed first because
    /// Dictionary.Add throws on a duplicate key.
    /// </summary>
    public virtual void onAddTrigger(string _type, LuaFunction _func) {
        if (m_dic.ContainsKey(_type)) {
            m_dic.Remove(_type);
        }
        m_dic.Add(_type, _func);
    }

    public void onTrigger(string _type) {
        LuaFunction func = null;
        if (m_dic.TryGetValue(_type, out func)) {
            func.BeginPCall();
            func.Push(m_lt);
            if (m_paramT != null) {
                func.PushArgs(new object[] { m_paramT });
            }
            func.Push(gameObject);
            func.PCall();
            func.EndPCall();
            // The UIPlaySound component plays only after a callback has run, and only in this
            // overload.
            UIPlaySound t_sound = gameObject.GetComponent<UIPlaySound>();
            if (t_sound) {
                t_sound.OnPlay();
            }
        }
    }

    public void onTrigger(string _type, Vector2 _vDelta) {
        LuaFunction func = null;
        if (m_dic.TryGetValue(_type, out func)) {
            func.BeginPCall();
            func.Push(m_lt);
            func.Push(gameObject);
            func.Push(_vDelta);
            func.PCall();
            func.EndPCall();
        }
    }
}
