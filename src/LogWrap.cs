/// <summary>
/// Exposes the static Log methods and a parameterless constructor to Lua scripts through ToLua
/// bindings. Register builds the Lua class table for Log, binding Lua names to the callbacks below
/// plus a __tostring handler, and must run on a Lua state before scripts use Log. Each callback
/// checks argument count and types on the Lua stack, calls Log, and returns how many values it
/// pushed; exceptions become Lua errors.
/// </summary>
public class LogWrap {
	public LogWrap(
	) {
	}
	public static void Register(LuaInterface.LuaState L) {
		L.BeginClass(typeof(Log), typeof(object), null);
		L.RegFunction("Export", Export);
		L.RegFunction("LogXy", LogXy);
		L.RegFunction("LogZhb", LogZhb);
		L.RegFunction("New", _CreateLog);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.EndClass();
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateLog(System.IntPtr L) {
		try {
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			// Log.New accepts only zero arguments; a call such as Log.New(1) reaches the throw
			// instead of constructing.
			if (count == 0) {
				Log obj = new Log();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else {
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Log.New");
			}
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Export(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 1);
			// The second argument is checked against LogName before the cast, so a wrong type
			// fails here and Log.Export is never called.
			LogName arg1 = (LogName)LuaInterface.ToLua.CheckObject(L, 2, typeof(LogName));
			Log.Export(arg0, arg1);
			return 0;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int LogXy(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 1);
			Log.LogXy(arg0);
			return 0;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int LogZhb(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 1);
			Log.LogZhb(arg0);
			return 0;
		}
		catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}
}
