/// <summary>
/// Exposes AudioLoadComponent to Lua through ToLua, with LoadComponent as its base class. Register
/// binds a Stop method, equality and tostring metamethods, and an IsStop getter. Each callback
/// reads its arguments from the Lua stack, calls into C#, and returns how many values it pushed.
/// Any exception is turned into a Lua error by toluaL_exception.
/// </summary>
public class AudioLoadComponentWrap
{
	public AudioLoadComponentWrap()
	{
	}
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(AudioLoadComponent), typeof(LoadComponent), null);
		L.RegFunction("Stop", new LuaInterface.LuaCSFunction(AudioLoadComponentWrap.Stop));
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(AudioLoadComponentWrap.op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// No setter is passed, so Lua can only read IsStop.
		L.RegVar("IsStop", new LuaInterface.LuaCSFunction(AudioLoadComponentWrap.get_IsStop), null);
		L.EndClass();
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Stop(System.IntPtr L)
	{
		int result;
		try
		{
			// The single argument is the instance itself, as in comp:Stop().
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			AudioLoadComponent audioLoadComponent = (AudioLoadComponent)LuaInterface.ToLua.CheckObject(L, 1, typeof(AudioLoadComponent));
			audioLoadComponent.Stop();
			// Stop pushes nothing, so zero values are returned to Lua.
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int op_Equality(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object x = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object y = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// This uses UnityEngine.Object's overloaded ==, so a destroyed object compares equal
			// to nil.
			bool b = x == y;
			LuaInterface.LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_IsStop(System.IntPtr L)
	{
		// obj is declared outside the try so the catch can report a nil receiver separately from
		// other failures.
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			AudioLoadComponent audioLoadComponent = (AudioLoadComponent)obj;
			bool isStop = audioLoadComponent.IsStop;
			LuaInterface.LuaDLL.lua_pushboolean(L, isStop);
			result = 1;
		}
		catch (System.Exception ex)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, ex, obj == null ? "attempt to index IsStop on a nil value" : ex.Message);
		}
		return result;
	}
}
