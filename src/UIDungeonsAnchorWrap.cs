/// <summary>
/// Binds the UIDungeonsAnchor MonoBehaviour into Lua with MonoBehaviour as its base, so scripts can
/// hand it three card transforms, start three animations, toggle a mask and compare instances.
/// Register has to run against the LuaState before Lua code touches the class. Each callback checks
/// the exact argument count, takes the component from stack slot 1, converts the other slots and
/// forwards them to the same-named method. Apart from op_Equality, none of them pushes anything
/// back. The numbered onSetCard and onPlayAnim callbacks share identical signatures and differ only
/// in which component method they call.
/// </summary>
public class UIDungeonsAnchorWrap {
	public static void Register(LuaInterface.LuaState L) {
		L.BeginClass(typeof(UIDungeonsAnchor), typeof(UnityEngine.MonoBehaviour), null);
		// The three onSetCard names and the three onPlayAnim names are registered separately, so
		// Lua picks the numbered slot by name and no index argument crosses the binding.
		L.RegFunction("onSetCard1", (LuaInterface.LuaCSFunction)onSetCard1);
		L.RegFunction("onPlayAnim1", (LuaInterface.LuaCSFunction)onPlayAnim1);
		L.RegFunction("onSetCard2", (LuaInterface.LuaCSFunction)onSetCard2);
		L.RegFunction("onPlayAnim2", (LuaInterface.LuaCSFunction)onPlayAnim2);
		L.RegFunction("onSetCard3", (LuaInterface.LuaCSFunction)onSetCard3);
		L.RegFunction("onPlayAnim3", (LuaInterface.LuaCSFunction)onPlayAnim3);
		L.RegFunction("isShowMask", (LuaInterface.LuaCSFunction)isShowMask);
		// Lua == between two anchors runs op_Equality below, and tostring uses the shared ToLua
		// helper.
		L.RegFunction("__eq", (LuaInterface.LuaCSFunction)op_Equality);
		L.RegFunction("__tostring", (LuaInterface.LuaCSFunction)LuaInterface.ToLua.op_ToString);
		L.EndClass();
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int onSetCard1(System.IntPtr L) {
		try {
			// Two slots are expected: the anchor and the Transform to hand over.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UIDungeonsAnchor obj = (UIDungeonsAnchor)LuaInterface.ToLua.CheckObject(L, 1, typeof(UIDungeonsAnchor));
			// A value at slot 2 that is not a Transform makes this line throw, through the check
			// or the cast, so onSetCard1 is never reached.
			UnityEngine.Transform arg0 = (UnityEngine.Transform)(object)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.Transform));
			obj.onSetCard1(arg0);
			return 0;
		} catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int onPlayAnim1(System.IntPtr L) {
		try {
			// Four slots are expected: the anchor, a string at 2, a Lua table at 3 and a Lua
			// function at 4.
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			UIDungeonsAnchor obj = (UIDungeonsAnchor)LuaInterface.ToLua.CheckObject(L, 1, typeof(UIDungeonsAnchor));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			LuaInterface.LuaTable arg1 = LuaInterface.ToLua.CheckLuaTable(L, 3);
			// The function stays a LuaFunction handle instead of being wrapped in a C# delegate,
			// so UIDungeonsAnchor receives it as is, together with the table.
			LuaInterface.LuaFunction arg2 = LuaInterface.ToLua.CheckLuaFunction(L, 4);
			obj.onPlayAnim1(arg0, arg1, arg2);
			return 0;
		} catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int onSetCard2(System.IntPtr L) {
		try {
			// This has the same layout as onSetCard1, anchor plus a Transform, and is forwarded to
			// onSetCard2.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UIDungeonsAnchor obj = (UIDungeonsAnchor)LuaInterface.ToLua.CheckObject(L, 1, typeof(UIDungeonsAnchor));
			UnityEngine.Transform arg0 = (UnityEngine.Transform)(object)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.Transform));
			obj.onSetCard2(arg0);
			return 0;
		} catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int onPlayAnim2(System.IntPtr L) {
		try {
			// This has the same four-slot layout as onPlayAnim1 and is forwarded to onPlayAnim2.
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			UIDungeonsAnchor obj = (UIDungeonsAnchor)LuaInterface.ToLua.CheckObject(L, 1, typeof(UIDungeonsAnchor));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			LuaInterface.LuaTable arg1 = LuaInterface.ToLua.CheckLuaTable(L, 3);
			LuaInterface.LuaFunction arg2 = LuaInterface.ToLua.CheckLuaFunction(L, 4);
			obj.onPlayAnim2(arg0, arg1, arg2);
			return 0;
		} catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int onSetCard3(System.IntPtr L) {
		try {
			// This has the same layout as onSetCard1 and is forwarded to onSetCard3.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UIDungeonsAnchor obj = (UIDungeonsAnchor)LuaInterface.ToLua.CheckObject(L, 1, typeof(UIDungeonsAnchor));
			UnityEngine.Transform arg0 = (UnityEngine.Transform)(object)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.Transform));
			obj.onSetCard3(arg0);
			return 0;
		} catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int onPlayAnim3(System.IntPtr L) {
		try {
			// This has the same four-slot layout as onPlayAnim1 and is forwarded to onPlayAnim3.
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			UIDungeonsAnchor obj = (UIDungeonsAnchor)LuaInterface.ToLua.CheckObject(L, 1, typeof(UIDungeonsAnchor));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			LuaInterface.LuaTable arg1 = LuaInterface.ToLua.CheckLuaTable(L, 3);
			LuaInterface.LuaFunction arg2 = LuaInterface.ToLua.CheckLuaFunction(L, 4);
			obj.onPlayAnim3(arg0, arg1, arg2);
			return 0;
		} catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int isShowMask(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UIDungeonsAnchor obj = (UIDungeonsAnchor)LuaInterface.ToLua.CheckObject(L, 1, typeof(UIDungeonsAnchor));
			// Slot 2 is read with luaL_checkboolean and passed on as the mask flag; nothing is
			// pushed back.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.isShowMask(arg0);
			return 0;
		} catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int op_Equality(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// Both operands are cast to UnityEngine.Object and compared with Unity's overloaded
			// ==, so a destroyed anchor compares equal to null.
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			bool result = arg0 == arg1;
			LuaInterface.LuaDLL.lua_pushboolean(L, result);
			// One boolean result is returned to Lua.
			return 1;
		} catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}
}
