/// <summary>
/// Exposes TweenLocal to Lua scripts as a class whose binding base is TweenBaseV3, so Lua can call
/// its tween methods, compare instances and read or replace its realTrail list. Register must run
/// against a LuaState before any Lua code uses the class. It opens the class, binds each
/// Lua-visible name to one static callback here, and then closes it. Every callback gets the raw
/// Lua stack, with the TweenLocal itself at position 1. The callback converts the other positions
/// to C# values, calls the matching instance member and returns how many results it pushed, while
/// any exception is passed to toluaL_exception.
/// </summary>
public class TweenLocalWrap {
	public static void Register(LuaInterface.LuaState L) {
		// Every RegFunction and RegVar call between BeginClass and EndClass attaches to
		// TweenLocal, so any new binding has to go before EndClass.
		L.BeginClass(typeof(TweenLocal), typeof(TweenBaseV3), null);
		L.RegFunction("onChange", (LuaInterface.LuaCSFunction)onChange);
		L.RegFunction("InterV3_Trail", (LuaInterface.LuaCSFunction)InterV3_Trail);
		L.RegFunction("InterV3_Time", (LuaInterface.LuaCSFunction)InterV3_Time);
		L.RegFunction("Inter_P_R", (LuaInterface.LuaCSFunction)Inter_P_R);
		L.RegFunction("Update", (LuaInterface.LuaCSFunction)Update);
		// __eq and __tostring are Lua metamethod names, so == and tostring() on a TweenLocal in
		// Lua go to op_Equality and to the shared ToLua.op_ToString.
		L.RegFunction("__eq", (LuaInterface.LuaCSFunction)op_Equality);
		L.RegFunction("__tostring", (LuaInterface.LuaCSFunction)LuaInterface.ToLua.op_ToString);
		// realTrail is bound as a property: reading it in Lua calls get_realTrail, and assigning
		// it calls set_realTrail.
		L.RegVar("realTrail", (LuaInterface.LuaCSFunction)get_realTrail, (LuaInterface.LuaCSFunction)set_realTrail);
		L.EndClass();
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int onChange(System.IntPtr L) {
		try {
			// onChange has two C# overloads, so the stack count and the argument types choose one
			// at run time instead of CheckArgsCount; a count of 3 means self plus two arguments.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			// The Vector3, Vector3 form is tested first; a call such as obj:onChange(pos, rot)
			// with a Quaternion at position 3 fails this check and falls through to the next
			// branch.
			if (count == 3 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(TweenLocal), typeof(UnityEngine.Vector3), typeof(UnityEngine.Vector3))) {
				TweenLocal obj = (TweenLocal)LuaInterface.ToLua.ToObject(L, 1);
				UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
				UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 3);
				obj.onChange(arg0, arg1);
				return 0;
			} else if (count == 3 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(TweenLocal), typeof(UnityEngine.Vector3), typeof(UnityEngine.Quaternion))) {
				TweenLocal obj = (TweenLocal)LuaInterface.ToLua.ToObject(L, 1);
				UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
				UnityEngine.Quaternion arg1 = LuaInterface.ToLua.ToQuaternion(L, 3);
				obj.onChange(arg0, arg1);
				return 0;
			} else {
				// Any other count or mix of types, such as a call with only one argument after
				// self, matches neither overload and is rejected with a message naming the method.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: TweenLocal.onChange");
			}
		} catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int InterV3_Trail(System.IntPtr L) {
		try {
			// Seven slots are expected: the TweenLocal at 1 and the six C# parameters at 2 through
			// 7; any other count fails before conversion starts.
			LuaInterface.ToLua.CheckArgsCount(L, 7);
			TweenLocal obj = (TweenLocal)LuaInterface.ToLua.CheckObject(L, 1, typeof(TweenLocal));
			UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
			UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 3);
			// luaL_checknumber yields a double, which is narrowed to float for the C# parameter.
			float arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			System.Collections.Generic.List<UnityEngine.Vector3> arg3 = (System.Collections.Generic.List<UnityEngine.Vector3>)LuaInterface.ToLua.CheckObject(L, 5, typeof(System.Collections.Generic.List<UnityEngine.Vector3>));
			System.Action arg4 = null;
			// Slot 6 may hold a Lua function or an existing System.Action object, and its Lua type
			// decides which conversion runs.
			LuaInterface.LuaTypes funcType = LuaInterface.LuaDLL.lua_type(L, 6);
			if (funcType != LuaInterface.LuaTypes.LUA_TFUNCTION) {
				arg4 = (System.Action)LuaInterface.ToLua.CheckObject(L, 6, typeof(System.Action));
			} else {
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 6);
				// DelegateFactory wraps the Lua function in a System.Action, so TweenLocal can
				// invoke it later like any C# callback.
				arg4 = (object)DelegateFactory.CreateDelegate(typeof(System.Action), func) as System.Action;
			}
			bool arg5 = LuaInterface.LuaDLL.luaL_checkboolean(L, 7);
			obj.InterV3_Trail(arg0, arg1, arg2, arg3, arg4, arg5);
			// Returning 0 tells Lua the call produced no results.
			return 0;
		} catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int InterV3_Time(System.IntPtr L) {
		try {
			// Five slots are expected: self, two Vector3 values, a number and a callback at slot
			// 5, which gets the same function-or-Action handling as in InterV3_Trail.
			LuaInterface.ToLua.CheckArgsCount(L, 5);
			TweenLocal obj = (TweenLocal)LuaInterface.ToLua.CheckObject(L, 1, typeof(TweenLocal));
			UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
			UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 3);
			float arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			System.Action arg3 = null;
			LuaInterface.LuaTypes funcType = LuaInterface.LuaDLL.lua_type(L, 5);
			if (funcType != LuaInterface.LuaTypes.LUA_TFUNCTION) {
				arg3 = (System.Action)LuaInterface.ToLua.CheckObject(L, 5, typeof(System.Action));
			} else {
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 5);
				arg3 = (object)DelegateFactory.CreateDelegate(typeof(System.Action), func) as System.Action;
			}
			obj.InterV3_Time(arg0, arg1, arg2, arg3);
			return 0;
		} catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Inter_P_R(System.IntPtr L) {
		try {
			// Seven slots are expected: self, three Vector3 values at 2 to 4, two numbers at 5 and
			// 6, and the callback at 7.
			LuaInterface.ToLua.CheckArgsCount(L, 7);
			TweenLocal obj = (TweenLocal)LuaInterface.ToLua.CheckObject(L, 1, typeof(TweenLocal));
			UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
			UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 3);
			UnityEngine.Vector3 arg2 = LuaInterface.ToLua.ToVector3(L, 4);
			float arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
			float arg4 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 6);
			System.Action arg5 = null;
			LuaInterface.LuaTypes funcType = LuaInterface.LuaDLL.lua_type(L, 7);
			if (funcType != LuaInterface.LuaTypes.LUA_TFUNCTION) {
				arg5 = (System.Action)LuaInterface.ToLua.CheckObject(L, 7, typeof(System.Action));
			} else {
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 7);
				arg5 = (object)DelegateFactory.CreateDelegate(typeof(System.Action), func) as System.Action;
			}
			obj.Inter_P_R(arg0, arg1, arg2, arg3, arg4, arg5);
			return 0;
		} catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Update(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			TweenLocal obj = (TweenLocal)LuaInterface.ToLua.CheckObject(L, 1, typeof(TweenLocal));
			obj.Update();
			return 0;
		} catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int op_Equality(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// Both operands are cast to UnityEngine.Object, so comparing with a value of another
			// kind throws InvalidCastException, which ends up in toluaL_exception.
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// This == is UnityEngine.Object's overloaded operator, so a destroyed object compares
			// equal to null rather than by reference alone.
			bool result = arg0 == arg1;
			// The boolean stays on the stack, and the 1 returned makes it the single result.
			LuaInterface.LuaDLL.lua_pushboolean(L, result);
			return 1;
		} catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_realTrail(System.IntPtr L) {
		// o is declared outside the try so the catch can tell a nil receiver from other failures.
		// If ToObject gives null, the cast yields null and reading realTrail throws. The message
		// then becomes "attempt to index realTrail on a nil value" rather than the exception's own
		// text.
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			TweenLocal obj = (TweenLocal)o;
			System.Collections.Generic.List<UnityEngine.AnimationCurve> ret = obj.realTrail;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		} catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index realTrail on a nil value" : e.Message);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_realTrail(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			TweenLocal obj = (TweenLocal)o;
			// A value at slot 2 that is not a List of AnimationCurve throws here, in the check or
			// in the cast, before the assignment, so realTrail keeps its old value.
			System.Collections.Generic.List<UnityEngine.AnimationCurve> arg0 = (System.Collections.Generic.List<UnityEngine.AnimationCurve>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<UnityEngine.AnimationCurve>));
			obj.realTrail = arg0;
			return 0;
		} catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index realTrail on a nil value" : e.Message);
		}
	}
}
