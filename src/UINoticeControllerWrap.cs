/// <summary>
/// Lets Lua drive a UINoticeController: add normal or special notice text, begin and stop it, ask
/// whether it is playing, and compare controllers. Register binds each name to a callback here and
/// must run before Lua code calls them. Each callback checks the exact count, takes the controller
/// from slot 1 and passes on the string from slot 2 where there is one. isPlay and op_Equality are
/// the only callbacks that push a result.
/// </summary>
public class UINoticeControllerWrap {
	public static void Register(LuaInterface.LuaState L) {
		L.BeginClass(typeof(UINoticeController), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("onAddNormalNotice", (LuaInterface.LuaCSFunction)onAddNormalNotice);
		L.RegFunction("onAddSpecialNotice", (LuaInterface.LuaCSFunction)onAddSpecialNotice);
		L.RegFunction("onStop", (LuaInterface.LuaCSFunction)onStop);
		L.RegFunction("onBegin", (LuaInterface.LuaCSFunction)onBegin);
		L.RegFunction("isPlay", (LuaInterface.LuaCSFunction)isPlay);
		L.RegFunction("__eq", (LuaInterface.LuaCSFunction)op_Equality);
		L.RegFunction("__tostring", (LuaInterface.LuaCSFunction)LuaInterface.ToLua.op_ToString);
		L.EndClass();
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int onAddNormalNotice(System.IntPtr L) {
		try {
			// Two slots are expected: the controller and the notice text, which is read from slot
			// 2 with CheckString.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UINoticeController obj = (UINoticeController)LuaInterface.ToLua.CheckObject(L, 1, typeof(UINoticeController));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.onAddNormalNotice(arg0);
			return 0;
		} catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int onAddSpecialNotice(System.IntPtr L) {
		try {
			// This has the same two-slot layout as onAddNormalNotice, but the text goes to
			// onAddSpecialNotice.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UINoticeController obj = (UINoticeController)LuaInterface.ToLua.CheckObject(L, 1, typeof(UINoticeController));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.onAddSpecialNotice(arg0);
			return 0;
		} catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int onStop(System.IntPtr L) {
		try {
			// onStop and onBegin take only the controller, so any extra argument fails the count
			// check.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UINoticeController obj = (UINoticeController)LuaInterface.ToLua.CheckObject(L, 1, typeof(UINoticeController));
			obj.onStop();
			return 0;
		} catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int onBegin(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UINoticeController obj = (UINoticeController)LuaInterface.ToLua.CheckObject(L, 1, typeof(UINoticeController));
			obj.onBegin();
			return 0;
		} catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int isPlay(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UINoticeController obj = (UINoticeController)LuaInterface.ToLua.CheckObject(L, 1, typeof(UINoticeController));
			// isPlay's bool is pushed, and the 1 returned tells Lua one value is waiting.
			bool ret = obj.isPlay();
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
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
			// UnityEngine.Object's == applies, so a destroyed controller compares equal to null,
			// while an operand that is not a Unity object fails the cast above and reaches the
			// catch.
			bool result = arg0 == arg1;
			LuaInterface.LuaDLL.lua_pushboolean(L, result);
			return 1;
		} catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}
}
