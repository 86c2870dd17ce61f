using System;
using LuaInterface;

/// <summary>
/// Lua binding of the EBanPickState enum: each value is a getter that pushes the enum value itself,
/// so a Wrap that reads it back with ToLua.ToObject gets the boxed EBanPickState.
/// </summary>
public class EBanPickStateWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(EBanPickState));
		L.RegVar("EBanState", get_EBanState, null);
		L.RegVar("Ban", get_Ban, null);
		L.RegVar("EPickState", get_EPickState, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_EBanState(IntPtr L)
	{
		ToLua.Push(L, EBanPickState.EBanState);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Ban(IntPtr L)
	{
		ToLua.Push(L, EBanPickState.Ban);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_EPickState(IntPtr L)
	{
		ToLua.Push(L, EBanPickState.EPickState);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		EBanPickState o = (EBanPickState)arg0;
		ToLua.Push(L, o);
		return 1;
	}
}
