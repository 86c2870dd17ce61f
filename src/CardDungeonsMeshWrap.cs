/*
 * Exposes CardDungeonsMesh to Lua through tolua. Register declares the class under BaseMesh and
 * binds three methods, an equality metamethod, a tostring metamethod and five properties to the
 * static callbacks below. Each callback reads its arguments from the Lua stack at L, forwards them
 * to the wrapped object, pushes any result and returns how many values it pushed. Any exception
 * thrown on the way is caught and turned into a Lua error by toluaL_exception, so no C# exception
 * unwinds into the native Lua runtime. Register must run against a LuaState before Lua code uses
 * these names.
 */
using System;
using LuaInterface;
using UnityEngine;

public class CardDungeonsMeshWrap
{
    public CardDungeonsMeshWrap()
    {
    }

    /// <summary>
    /// All bindings sit between one BeginClass and its EndClass. Each RegVar pairs a getter with a
    /// setter, and a null setter, as for CardBackObj, leaves that property read-only from Lua.
    /// </summary>
    public static void Register(LuaState L)
    {
        // BaseMesh is passed as the base type, so the Lua class is tied to that type's
        // registration for members not listed here.
        L.BeginClass(typeof(CardDungeonsMesh), typeof(BaseMesh), null);
        L.RegFunction("SetCardEffectVisible", new LuaCSFunction(CardDungeonsMeshWrap.SetCardEffectVisible));
        L.RegFunction("RemoveCardEffect", new LuaCSFunction(CardDungeonsMeshWrap.RemoveCardEffect));
        L.RegFunction("RemoveBanPickFlag", new LuaCSFunction(CardDungeonsMeshWrap.RemoveBanPickFlag));
        // __eq makes Lua's == on two wrapped meshes compare the underlying objects rather than the
        // userdata values.
        L.RegFunction("__eq", new LuaCSFunction(CardDungeonsMeshWrap.op_Equality));
        L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
        L.RegVar("IsShowFrame", new LuaCSFunction(CardDungeonsMeshWrap.get_IsShowFrame), new LuaCSFunction(CardDungeonsMeshWrap.set_IsShowFrame));
        L.RegVar("IsShowBasic", new LuaCSFunction(CardDungeonsMeshWrap.get_IsShowBasic), new LuaCSFunction(CardDungeonsMeshWrap.set_IsShowBasic));
        L.RegVar("CardBackObj", new LuaCSFunction(CardDungeonsMeshWrap.get_CardBackObj), null);
        L.RegVar("IsCardBack", new LuaCSFunction(CardDungeonsMeshWrap.get_IsCardBack), new LuaCSFunction(CardDungeonsMeshWrap.set_IsCardBack));
        L.RegVar("CardState", new LuaCSFunction(CardDungeonsMeshWrap.get_CardState), new LuaCSFunction(CardDungeonsMeshWrap.set_CardState));
        L.EndClass();
    }

    /// <summary>
    /// Expects exactly two stack slots: self, then a boolean. CheckArgsCount fails on any other
    /// count, CheckObject rejects a first argument that is not a CardDungeonsMesh, and
    /// luaL_checkboolean rejects a non-boolean second one. It returns 0 because nothing is pushed.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int SetCardEffectVisible(IntPtr L)
    {
        int result;
        try
        {
            ToLua.CheckArgsCount(L, 2);
            CardDungeonsMesh cardDungeonsMesh = (CardDungeonsMesh)ToLua.CheckObject(L, 1, typeof(CardDungeonsMesh));
            bool flag = LuaDLL.luaL_checkboolean(L, 2);
            cardDungeonsMesh.SetCardEffectVisible(flag);
            result = 0;
        }
        catch (Exception e)
        {
            // toluaL_exception raises the caught exception as a Lua error. Passing null supplies
            // no substitute message.
            result = LuaDLL.toluaL_exception(L, e, null);
        }
        return result;
    }

    /// <summary>
    /// Same shape as SetCardEffectVisible, but only self is allowed on the stack, so a call with
    /// any extra argument fails the count check.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int RemoveCardEffect(IntPtr L)
    {
        int result;
        try
        {
            ToLua.CheckArgsCount(L, 1);
            CardDungeonsMesh cardDungeonsMesh = (CardDungeonsMesh)ToLua.CheckObject(L, 1, typeof(CardDungeonsMesh));
            cardDungeonsMesh.RemoveCardEffect();
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, null);
        }
        return result;
    }

    /// <summary>
    /// Takes only self, checked by count and type, and pushes nothing.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int RemoveBanPickFlag(IntPtr L)
    {
        int result;
        try
        {
            ToLua.CheckArgsCount(L, 1);
            CardDungeonsMesh cardDungeonsMesh = (CardDungeonsMesh)ToLua.CheckObject(L, 1, typeof(CardDungeonsMesh));
            cardDungeonsMesh.RemoveBanPickFlag();
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, null);
        }
        return result;
    }

    /// <summary>
    /// ToObject fetches both operands without a type check, so an operand that is not a
    /// UnityEngine.Object fails the cast and becomes a Lua error. The comparison uses Unity's
    /// overloaded ==, under which a destroyed object compares equal to null. One boolean is pushed,
    /// hence the return of 1.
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
    /// Property getters skip CheckObject: slot 1 is fetched with ToObject and cast directly. If Lua
    /// indexed nil, obj stays null and the property read throws, so the catch reports the nil-index
    /// text. Any other failure, such as a receiver of the wrong type failing the cast, keeps the
    /// exception's own message.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_IsShowFrame(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            CardDungeonsMesh cardDungeonsMesh = (CardDungeonsMesh)obj;
            bool isShowFrame = cardDungeonsMesh.IsShowFrame;
            LuaDLL.lua_pushboolean(L, isShowFrame);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index IsShowFrame on a nil value" : e.Message);
        }
        return result;
    }

    /// <summary>
    /// Mirrors get_IsShowFrame for IsShowBasic and pushes one boolean.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_IsShowBasic(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            CardDungeonsMesh cardDungeonsMesh = (CardDungeonsMesh)obj;
            bool isShowBasic = cardDungeonsMesh.IsShowBasic;
            LuaDLL.lua_pushboolean(L, isShowBasic);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index IsShowBasic on a nil value" : e.Message);
        }
        return result;
    }

    /// <summary>
    /// Pushes the GameObject through the ToLua.Push overload chosen by its static type. No setter
    /// is registered for this property.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_CardBackObj(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            CardDungeonsMesh cardDungeonsMesh = (CardDungeonsMesh)obj;
            GameObject cardBackObj = cardDungeonsMesh.CardBackObj;
            ToLua.Push(L, cardBackObj);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index CardBackObj on a nil value" : e.Message);
        }
        return result;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_IsCardBack(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            CardDungeonsMesh cardDungeonsMesh = (CardDungeonsMesh)obj;
            bool isCardBack = cardDungeonsMesh.IsCardBack;
            LuaDLL.lua_pushboolean(L, isCardBack);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index IsCardBack on a nil value" : e.Message);
        }
        return result;
    }

    /// <summary>
    /// The enum goes through the ToLua.Push overload for ECardState. set_CardState expects the same
    /// kind of value back, since it unboxes whatever CheckObject accepts for ECardState.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_CardState(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            CardDungeonsMesh cardDungeonsMesh = (CardDungeonsMesh)obj;
            ECardState cardState = cardDungeonsMesh.CardState;
            ToLua.Push(L, cardState);
            result = 1;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index CardState on a nil value" : e.Message);
        }
        return result;
    }

    /// <summary>
    /// Setters read the receiver from slot 1 and the new value from slot 2. No argument count is
    /// checked, and 0 is returned because nothing is pushed. A nil receiver leaves obj null, so the
    /// failing assignment is reported with the nil-index message.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_IsShowFrame(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            CardDungeonsMesh cardDungeonsMesh = (CardDungeonsMesh)obj;
            bool isShowFrame = LuaDLL.luaL_checkboolean(L, 2);
            cardDungeonsMesh.IsShowFrame = isShowFrame;
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index IsShowFrame on a nil value" : e.Message);
        }
        return result;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_IsShowBasic(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            CardDungeonsMesh cardDungeonsMesh = (CardDungeonsMesh)obj;
            bool isShowBasic = LuaDLL.luaL_checkboolean(L, 2);
            cardDungeonsMesh.IsShowBasic = isShowBasic;
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index IsShowBasic on a nil value" : e.Message);
        }
        return result;
    }

    /// <summary>
    /// Same pattern as set_IsShowFrame, assigning IsCardBack from a boolean in slot 2.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_IsCardBack(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            CardDungeonsMesh cardDungeonsMesh = (CardDungeonsMesh)obj;
            bool isCardBack = LuaDLL.luaL_checkboolean(L, 2);
            cardDungeonsMesh.IsCardBack = isCardBack;
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index IsCardBack on a nil value" : e.Message);
        }
        return result;
    }

    /// <summary>
    /// CheckObject validates slot 2 against ECardState before the unboxing cast, so a wrong value
    /// fails before the assignment runs.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_CardState(IntPtr L)
    {
        object obj = null;
        int result;
        try
        {
            obj = ToLua.ToObject(L, 1);
            CardDungeonsMesh cardDungeonsMesh = (CardDungeonsMesh)obj;
            ECardState cardState = (ECardState)ToLua.CheckObject(L, 2, typeof(ECardState));
            cardDungeonsMesh.CardState = cardState;
            result = 0;
        }
        catch (Exception e)
        {
            result = LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index CardState on a nil value" : e.Message);
        }
        return result;
    }
}
