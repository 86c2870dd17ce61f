/*
 * Exposes EventObject to Lua with + and - operators and a tostring conversion, so Lua code can
 * write obj + func or obj - func to mark a function for adding or removing.
 */
using System;
using LuaInterface;

public class LuaInterface_EventObjectWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(EventObject), typeof(System.Object));
		L.RegFunction("__add", op_Addition);
		L.RegFunction("__sub", op_Subtraction);
		L.RegFunction("__tostring", Lua_ToString);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int op_Subtraction(IntPtr L)
	{
		// Stores the Lua function from argument 2 on the same EventObject, marks it as a removal
		// and pushes that object back as the single result. A failed check becomes a Lua error
		// through toluaL_exception.
		try
		{
			EventObject o = (EventObject)ToLua.CheckObject(L, 1, typeof(EventObject));
			o.func = ToLua.CheckLuaFunction(L, 2);
			o.op = EventOp.Sub;
			ToLua.Push(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int op_Addition(IntPtr L)
	{
		try
		{
			EventObject o = (EventObject)ToLua.CheckObject(L, 1, typeof(EventObject));
			o.func = ToLua.CheckLuaFunction(L, 2);
			o.op = EventOp.Add;
			ToLua.Push(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_ToString(IntPtr L)
	{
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
