/*
 * Binds CardHandle, registered under ScenePointerHandler, to Lua through tolua. The instance
 * methods Awake, OnDestroy and GetSceneDragPoint take the handle as their first stack argument.
 * SetZTest and the ZTestScale, MaxZTest and MinZTest getters go to static members and read no
 * receiver. Property getters push the current value and return 1, while setters assign from stack
 * slot 2 and return 0. The two drag callbacks accept either a Lua function, which is wrapped into
 * an Action, or an existing Action. Each callback catches exceptions and hands them to
 * toluaL_exception as a Lua error.
 */
using System;
using Chronicle;
using LuaInterface;
using UnityEngine;

public class CardHandleWrap
{
    public CardHandleWrap()
    {
    }

    /// <summary>
    /// ZTestScale, MaxZTest, MinZTest, CardMove and OriginalParent get a null setter, so Lua can
    /// read them but cannot assign them.
    /// </summary>
    public static void Register(LuaState L)
    {
        L.BeginClass(typeof(CardHandle), typeof(ScenePointerHandler), null);
        L.RegFunction("Awake", new LuaCSFunction(CardHandleWrap.Awake));
        L.RegFunction("OnDestroy", new LuaCSFunction(CardHandleWrap.OnDestroy));
        L.RegFunction("SetZTest", new LuaCSFunction(CardHandleWrap.SetZTest));
        L.RegFunction("GetSceneDragPoint", new LuaCSFunction(CardHandleWrap.GetSceneDragPoint));
        L.RegFunction("__eq", new LuaCSFunction(CardHandleWrap.op_Equality));
        L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
        // RegConstant stores a fixed number on the class rather than binding a getter. The value
        // Lua sees is set here at registration and is not read from CardHandle at run time.
        L.RegConstant("CheckPointLayerMask", 4096.0);
        L.RegVar("ZTestScale", new LuaCSFunction(CardHandleWrap.get_ZTestScale), null);
        L.RegVar("MaxZTest", new LuaCSFunction(CardHandleWrap.get_MaxZTest), null);
        L.RegVar("MinZTest", new LuaCSFunction(CardHandleWrap.get_MinZTest), null);
        L.RegVar("CardMesh", new LuaCSFunction(CardHandleWrap.get_CardMesh), new LuaCSFunction(CardHandleWrap.set_CardMesh));
        L.RegVar("CardMove", new LuaCSFunction(CardHandleWrap.get_CardMove), null);
        L.RegVar("CardWeight", new LuaCSFunction(CardHandleWrap.get_CardWeight), new LuaCSFunction(CardHandleWrap.set_CardWeight));
        L.RegVar("OriginalParent", new LuaCSFunction(CardHandleWrap.get_OriginalParent), null);
        L.RegVar("OnDragStart", new LuaCSFunction(CardHandleWrap.get_OnDragStart), new LuaCSFunction(CardHandleWrap.set_OnDragStart));
        L.RegVar("OnDragEnd", new LuaCSFunction(CardHandleWrap.get_OnDragEnd), new LuaCSFunction(CardHandleWrap.set_OnDragEnd));
        L.EndClass();
    }

    /// <summary>
    /// Lets Lua invoke the handle's Awake directly. It requires exactly one argument, the
    /// CardHandle itself, which CheckObject verifies.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int Awake(IntPtr L)
    {
        int result;
        try
        {
            ToLua.CheckArgsCount(L, 1);
            CardHandle cardHandle = (CardHandle)ToLua.CheckObject(L, 1, typeof(CardHandle));
            cardHandle.Awake();
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, null);
        }
        return result;
    }

    /// <summary>
    /// Same checks as Awake: one argument, which must be a CardHandle.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int OnDestroy(IntPtr L)
    {
        int result;
        try
        {
            ToLua.CheckArgsCount(L, 1);
            CardHandle cardHandle = (CardHandle)ToLua.CheckObject(L, 1, typeof(CardHandle));
            cardHandle.OnDestroy();
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, null);
        }
        return result;
    }

    /// <summary>
    /// Static call: all three stack slots are arguments and there is no receiver. Lua must call it
    /// with a dot, because a colon call would push the class as a fourth argument and fail the
    /// count check. The two integer slots come through luaL_checknumber and a cast to int, which
    /// truncates toward zero, so 3.9 becomes 3 and -1.5 becomes -1.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int SetZTest(IntPtr L)
    {
        int result;
        try
        {
            ToLua.CheckArgsCount(L, 3);
            float scaleZ = (float)LuaDLL.luaL_checknumber(L, 1);
            int lastZTest = (int)LuaDLL.luaL_checknumber(L, 2);
            int beginZTest = (int)LuaDLL.luaL_checknumber(L, 3);
            CardHandle.SetZTest(scaleZ, lastZTest, beginZTest);
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, null);
        }
        return result;
    }

    /// <summary>
    /// Takes the handle and a Vector3 in slot 2, converted by ToLua.ToVector3. The returned Vector3
    /// is pushed as the single result.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int GetSceneDragPoint(IntPtr L)
    {
        int result;
        try
        {
            ToLua.CheckArgsCount(L, 2);
            CardHandle cardHandle = (CardHandle)ToLua.CheckObject(L, 1, typeof(CardHandle));
            Vector3 point = ToLua.ToVector3(L, 2);
            Vector3 sceneDragPoint = cardHandle.GetSceneDragPoint(point);
            ToLua.Push(L, sceneDragPoint);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, null);
        }
        return result;
    }

    /// <summary>
    /// Same as the other wrappers' __eq: Unity's == on both operands, with one boolean pushed.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int op_Equality(IntPtr L)
    {
        int result;
        try
        {
            ToLua.CheckArgsCount(L, 2);
            UnityEngine.Object @object = (UnityEngine.Object)ToLua.ToObject(L, 1);
            UnityEngine.Object object2 = (UnityEngine.Object)ToLua.ToObject(L, 2);
            bool flag = @object == object2;
            LuaDLL.lua_pushboolean(L, flag);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, null);
        }
        return result;
    }

    /// <summary>
    /// Static getter: the stack is not inspected. The catch passes no nil-index message because
    /// there is no receiver that could be nil.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_ZTestScale(IntPtr L)
    {
        int result;
        try
        {
            LuaDLL.lua_pushnumber(L, CardHandle.ZTestScale);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, null);
        }
        return result;
    }

    /// <summary>
    /// Pushed with lua_pushinteger. MinZTest below is handled the same way.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_MaxZTest(IntPtr L)
    {
        int result;
        try
        {
            LuaDLL.lua_pushinteger(L, CardHandle.MaxZTest);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, null);
        }
        return result;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_MinZTest(IntPtr L)
    {
        int result;
        try
        {
            LuaDLL.lua_pushinteger(L, CardHandle.MinZTest);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, null);
        }
        return result;
    }

    /// <summary>
    /// The cast to UnityEngine.Object selects ToLua.Push's Unity-object overload. CardMove and
    /// OriginalParent below are pushed the same way.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_CardMesh(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            CardHandle cardHandle = (CardHandle)obj;
            CardMesh cardMesh = cardHandle.CardMesh;
            ToLua.Push(L, (UnityEngine.Object)cardMesh);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index CardMesh on a nil value" : e.Message);
        }
        return result;
    }

    /// <summary>
    /// Read-only from Lua; the value is pushed as a Unity object.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_CardMove(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            CardHandle cardHandle = (CardHandle)obj;
            Chronicle.CardMove cardMove = cardHandle.CardMove;
            ToLua.Push(L, (UnityEngine.Object)cardMove);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index CardMove on a nil value" : e.Message);
        }
        return result;
    }

    /// <summary>
    /// Pushed as an integer. set_CardWeight truncates non-integral numbers on the way back in.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_CardWeight(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            CardHandle cardHandle = (CardHandle)obj;
            int cardWeight = cardHandle.CardWeight;
            LuaDLL.lua_pushinteger(L, cardWeight);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index CardWeight on a nil value" : e.Message);
        }
        return result;
    }

    /// <summary>
    /// Read-only Transform, pushed through the Unity-object overload.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_OriginalParent(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            CardHandle cardHandle = (CardHandle)obj;
            Transform originalParent = cardHandle.OriginalParent;
            ToLua.Push(L, (UnityEngine.Object)originalParent);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index OriginalParent on a nil value" : e.Message);
        }
        return result;
    }

    /// <summary>
    /// Pushes the current Action, which may be a wrapper that set_OnDragStart built around a Lua
    /// function. A null field reaches Push as null.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_OnDragStart(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            CardHandle cardHandle = (CardHandle)obj;
            Action onDragStart = cardHandle.OnDragStart;
            ToLua.Push(L, (Delegate)onDragStart);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index OnDragStart on a nil value" : e.Message);
        }
        return result;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_OnDragEnd(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            CardHandle cardHandle = (CardHandle)obj;
            Action onDragEnd = cardHandle.OnDragEnd;
            ToLua.Push(L, (Delegate)onDragEnd);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index OnDragEnd on a nil value" : e.Message);
        }
        return result;
    }

    /// <summary>
    /// CheckUnityObject validates slot 2 against CardMesh before the cast, so a value of the wrong
    /// type raises an error before anything is assigned.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_CardMesh(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            CardHandle cardHandle = (CardHandle)obj;
            CardMesh cardMesh = (CardMesh)ToLua.CheckUnityObject(L, 2, typeof(CardMesh));
            cardHandle.CardMesh = cardMesh;
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index CardMesh on a nil value" : e.Message);
        }
        return result;
    }

    /// <summary>
    /// Truncated like SetZTest's integers, so assigning 7.8 from Lua stores 7.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_CardWeight(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            CardHandle cardHandle = (CardHandle)obj;
            int cardWeight = (int)LuaDLL.luaL_checknumber(L, 2);
            cardHandle.CardWeight = cardWeight;
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index CardWeight on a nil value" : e.Message);
        }
        return result;
    }

    /// <summary>
    /// Slot 2 can take two shapes. A Lua function is wrapped by DelegateFactory.CreateDelegate into
    /// a new Action that calls back into Lua, and anything else must pass CheckObject as an Action.
    /// The assignment replaces the previous delegate outright, so any handlers already combined
    /// into it are dropped.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_OnDragStart(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            CardHandle cardHandle = (CardHandle)obj;
            Action onDragStart;
            // Only LUA_TFUNCTION takes the wrapping path; every other Lua type goes through
            // CheckObject.
            LuaTypes luaTypes = LuaDLL.lua_type(L, 2);
            if (luaTypes != LuaTypes.LUA_TFUNCTION)
            {
                onDragStart = (Action)ToLua.CheckObject(L, 2, typeof(Action));
            }
            else
            {
                LuaFunction func = ToLua.ToLuaFunction(L, 2);
                onDragStart = (DelegateFactory.CreateDelegate(typeof(Action), func) as Action);
            }
            cardHandle.OnDragStart = onDragStart;
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index OnDragStart on a nil value" : e.Message);
        }
        return result;
    }

    /// <summary>
    /// Same logic as set_OnDragStart, applied to OnDragEnd.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_OnDragEnd(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            CardHandle cardHandle = (CardHandle)obj;
            Action onDragEnd;
            LuaTypes luaTypes = LuaDLL.lua_type(L, 2);
            if (luaTypes != LuaTypes.LUA_TFUNCTION)
            {
                onDragEnd = (Action)ToLua.CheckObject(L, 2, typeof(Action));
            }
            else
            {
                LuaFunction func = ToLua.ToLuaFunction(L, 2);
                // The as cast yields null rather than throwing if the factory returns a delegate
                // that is not an Action.
                onDragEnd = (DelegateFactory.CreateDelegate(typeof(Action), func) as Action);
            }
            cardHandle.OnDragEnd = onDragEnd;
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index OnDragEnd on a nil value" : e.Message);
        }
        return result;
    }
}
