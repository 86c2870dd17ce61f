/*
 * Exposes the UIPlaySound component to Lua. Register declares it as a MonoBehaviour subclass and
 * binds OnPlay, equality, tostring and an IsNormal property to static callbacks. Each callback
 * reads its arguments from the Lua stack, calls the component, pushes any result and returns the
 * number of values pushed. Exceptions are turned into Lua errors.
 */
using System;
using LuaInterface;

public class UIPlaySoundWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UIPlaySound), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("OnPlay", OnPlay);
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("IsNormal", get_IsNormal, set_IsNormal);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnPlay(IntPtr L)
	{
		try
		{
			// A colon-syntax call from Lua passes the component as argument 1, so exactly one
			// argument is required.
			ToLua.CheckArgsCount(L, 1);
			UIPlaySound self = (UIPlaySound)ToLua.CheckObject(L, 1, typeof(UIPlaySound));
			self.OnPlay();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object obj = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object obj2 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// Uses UnityEngine.Object's overloaded ==, so a destroyed component compares equal to
			// nil.
			bool o = obj == obj2;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_IsNormal(IntPtr L)
	{
		object obj = null;
		try
		{
			// When self is nil, obj stays null, and the catch reports the nil-index message
			// instead of the cast error.
			obj = ToLua.ToObject(L, 1);
			UIPlaySound uIPlaySound = (UIPlaySound)obj;
			bool isNormal = uIPlaySound.IsNormal;
			LuaDLL.lua_pushboolean(L, isNormal);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index IsNormal on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_IsNormal(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UIPlaySound uIPlaySound = (UIPlaySound)obj;
			// Argument 2 must be a Lua boolean, or the call raises an error.
			bool isNormal = LuaDLL.luaL_checkboolean(L, 2);
			uIPlaySound.IsNormal = isNormal;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index IsNormal on a nil value" : e.Message);
		}
	}
}
