/// <summary>
/// Gives Lua access to UILoginView: two instance methods, equality, tostring, a static g_instance
/// slot and the per-instance m_connectSuccess flag. Register binds these names to the callbacks
/// here and must run before Lua uses the class. The methods and the instance flag read the view
/// from stack slot 1. g_instance is class-level state shared by every caller, and it is read and
/// replaced without touching any instance.
/// </summary>
public class UILoginViewWrap {
	public static void Register(LuaInterface.LuaState L) {
		L.BeginClass(typeof(UILoginView), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("onClickLoginButton", (LuaInterface.LuaCSFunction)onClickLoginButton);
		L.RegFunction("onShow", (LuaInterface.LuaCSFunction)onShow);
		L.RegFunction("__eq", (LuaInterface.LuaCSFunction)op_Equality);
		L.RegFunction("__tostring", (LuaInterface.LuaCSFunction)LuaInterface.ToLua.op_ToString);
		// g_instance and m_connectSuccess are both bound as get/set pairs, but g_instance is
		// static, so its accessors never read a receiver from slot 1.
		L.RegVar("g_instance", (LuaInterface.LuaCSFunction)get_g_instance, (LuaInterface.LuaCSFunction)set_g_instance);
		L.RegVar("m_connectSuccess", (LuaInterface.LuaCSFunction)get_m_connectSuccess, (LuaInterface.LuaCSFunction)set_m_connectSuccess);
		L.EndClass();
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int onClickLoginButton(System.IntPtr L) {
		try {
			// Two slots are expected: the view and a GameObject for onClickLoginButton; a value
			// that is not a GameObject throws in the check or the cast below.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UILoginView obj = (UILoginView)LuaInterface.ToLua.CheckObject(L, 1, typeof(UILoginView));
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)(object)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			obj.onClickLoginButton(arg0);
			return 0;
		} catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int onShow(System.IntPtr L) {
		try {
			// Only the view itself is expected, so any extra argument fails the count check.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UILoginView obj = (UILoginView)LuaInterface.ToLua.CheckObject(L, 1, typeof(UILoginView));
			obj.onShow();
			return 0;
		} catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int op_Equality(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// Unity's overloaded == is used here, so a destroyed view compares equal to null.
			bool result = arg0 == arg1;
			LuaInterface.LuaDLL.lua_pushboolean(L, result);
			return 1;
		} catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_g_instance(System.IntPtr L) {
		try {
			// The static field is pushed as a UnityEngine.Object with no stack arguments read, and
			// one value is returned.
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)UILoginView.g_instance);
			return 1;
		} catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_m_connectSuccess(System.IntPtr L) {
		// o lives outside the try so the catch can report "attempt to index m_connectSuccess on a
		// nil value" when slot 1 gave no object, and the exception's own message otherwise.
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			UILoginView obj = (UILoginView)o;
			bool ret = obj.m_connectSuccess;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		} catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_connectSuccess on a nil value" : e.Message);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_g_instance(System.IntPtr L) {
		try {
			// The new value comes from slot 2 and slot 1 is never read; a value that is not a
			// UILoginView throws before g_instance changes.
			UILoginView arg0 = (UILoginView)(object)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UILoginView));
			UILoginView.g_instance = arg0;
			return 0;
		} catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_m_connectSuccess(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			UILoginView obj = (UILoginView)o;
			// Slot 2 is checked as a boolean before the assignment, so a failing check leaves
			// m_connectSuccess unchanged.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.m_connectSuccess = arg0;
			return 0;
		} catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_connectSuccess on a nil value" : e.Message);
		}
	}
}
