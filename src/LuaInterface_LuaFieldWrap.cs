/*
 * Binds LuaField to Lua as Get, Set and tostring. Each one forwards the Lua stack to the LuaField
 * in argument 1 and returns how many values that call pushed, and exceptions become Lua errors.
 */
using System;
using LuaInterface;

public class LuaInterface_LuaFieldWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(LuaField), typeof(System.Object));
		L.RegFunction("Get", Get);
		L.RegFunction("Set", Set);
		L.RegFunction("__tostring", Lua_ToString);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Get(IntPtr L)
	{
		try
		{
			LuaField obj = (LuaField)ToLua.CheckObject(L, 1, typeof(LuaField));
			return obj.Get(L);
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Set(IntPtr L)
	{
		try
		{
			LuaField obj = (LuaField)ToLua.CheckObject(L, 1, typeof(LuaField));
			return obj.Set(L);
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_ToString(IntPtr L)
	{
		// When argument 1 gives no object, nil is returned instead of a string.
		object obj = ToLua.ToObject(L, 1);

		if (obj != null)
		{
			LuaDLL.lua_pushstring(L, obj.ToString());
		}
		else
		{
			LuaDLL.lua_pushnil(L);
		}

		return 1;
	}
}
