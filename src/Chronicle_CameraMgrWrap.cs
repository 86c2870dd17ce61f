/*
 * Exposes Chronicle.CameraMgr to Lua through the ToLua binding library, so Lua scripts can build
 * the manager, call its camera-path, camera-move and shake methods, and read or set its camera
 * properties. Register adds every callback to the Lua class table once. Each callback then reads
 * its arguments from the Lua stack, with the instance in slot 1 as the colon call syntax passes
 * it. It calls the matching CameraMgr member and returns how many values it pushed back. Any .NET
 * exception is caught and turned into a Lua error, so none escapes into the native Lua caller.
 */
using System;
using LuaInterface;

public class Chronicle_CameraMgrWrap
{
	/// <summary>
	/// Must run while the LuaState is being set up, before any script calls into CameraMgr; the
	/// names given here are the exact names Lua code must use.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Every RegFunction and RegVar call has to sit between BeginClass and EndClass so that it
		// lands in the CameraMgr class table.
		L.BeginClass(typeof(Chronicle.CameraMgr), typeof(object), null);
		L.RegFunction("InitCameraPath", InitCameraPath);
		L.RegFunction("InitEditorCameraPath", InitEditorCameraPath);
		L.RegFunction("PlayCameraAnimation_MoveToCameraPath", PlayCameraAnimation_MoveToCameraPath);
		L.RegFunction("PlayCameraAnimation_RaiseUp", PlayCameraAnimation_RaiseUp);
		L.RegFunction("PlayCameraAnimation_FocusToEnemyPlayer", PlayCameraAnimation_FocusToEnemyPlayer);
		L.RegFunction("StartCameraPath", StartCameraPath);
		L.RegFunction("ResetCameraPath", ResetCameraPath);
		L.RegFunction("DestroyCameraPath", DestroyCameraPath);
		L.RegFunction("DestroyEditorCameraPath", DestroyEditorCameraPath);
		L.RegFunction("MoveCameraTo", MoveCameraTo);
		L.RegFunction("ShowShaker", ShowShaker);
		L.RegFunction("MoveCamera", MoveCamera);
		// Lua creates new instances with CameraMgr.New(), which is routed to the constructor
		// callback below.
		L.RegFunction("New", _CreateChronicle_CameraMgr);
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Instance, CameraPath and SceneMask get a null setter, so Lua can only read them; the
		// three camera fields below can be read and assigned.
		L.RegVar("Instance", get_Instance, null);
		L.RegVar("CameraPath", get_CameraPath, null);
		L.RegVar("OriginalSceneCamera", get_OriginalSceneCamera, set_OriginalSceneCamera);
		L.RegVar("FrontSceneCamera", get_FrontSceneCamera, set_FrontSceneCamera);
		L.RegVar("SceneCamera", get_SceneCamera, set_SceneCamera);
		L.RegVar("SceneMask", get_SceneMask, null);
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets native Lua code call this static method on ahead-of-time compiled
	/// platforms; each callback below carries it for the same reason.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateChronicle_CameraMgr(IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of arguments on the stack, so only a call with no
			// arguments at all builds an instance.
			int ctorCount = LuaDLL.lua_gettop(L);

			if (ctorCount == 0)
			{
				Chronicle.CameraMgr obj = new Chronicle.CameraMgr();
				ToLua.PushObject(L, obj);
				return 1;
			}

			// Any other argument count raises a Lua error instead of returning an object.
			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Chronicle.CameraMgr.New");
		}
		catch (Exception e)
		{
			// toluaL_exception reports the caught exception to Lua as an error, so it never
			// crosses the native boundary.
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int InitCameraPath(IntPtr L)
	{
		try
		{
			// The count of 1 covers only the instance itself, as in mgr:InitCameraPath().
			ToLua.CheckArgsCount(L, 1);
			Chronicle.CameraMgr obj = (Chronicle.CameraMgr)ToLua.CheckObject(L, 1, typeof(Chronicle.CameraMgr));
			bool o = obj.InitCameraPath();
			// The bool result goes back to Lua, and the return value of 1 tells Lua how many
			// results were pushed.
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int InitEditorCameraPath(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Chronicle.CameraMgr obj = (Chronicle.CameraMgr)ToLua.CheckObject(L, 1, typeof(Chronicle.CameraMgr));
			bool o = obj.InitEditorCameraPath();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayCameraAnimation_MoveToCameraPath(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Chronicle.CameraMgr obj = (Chronicle.CameraMgr)ToLua.CheckObject(L, 1, typeof(Chronicle.CameraMgr));
			obj.PlayCameraAnimation_MoveToCameraPath();
			// Returning 0 means the Lua call yields no values, because the C# method returns void.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayCameraAnimation_RaiseUp(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Chronicle.CameraMgr obj = (Chronicle.CameraMgr)ToLua.CheckObject(L, 1, typeof(Chronicle.CameraMgr));
			obj.PlayCameraAnimation_RaiseUp();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayCameraAnimation_FocusToEnemyPlayer(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Chronicle.CameraMgr obj = (Chronicle.CameraMgr)ToLua.CheckObject(L, 1, typeof(Chronicle.CameraMgr));
			obj.PlayCameraAnimation_FocusToEnemyPlayer();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StartCameraPath(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Chronicle.CameraMgr obj = (Chronicle.CameraMgr)ToLua.CheckObject(L, 1, typeof(Chronicle.CameraMgr));
			bool o = obj.StartCameraPath();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ResetCameraPath(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Chronicle.CameraMgr obj = (Chronicle.CameraMgr)ToLua.CheckObject(L, 1, typeof(Chronicle.CameraMgr));
			obj.ResetCameraPath();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DestroyCameraPath(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Chronicle.CameraMgr obj = (Chronicle.CameraMgr)ToLua.CheckObject(L, 1, typeof(Chronicle.CameraMgr));
			bool o = obj.DestroyCameraPath();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DestroyEditorCameraPath(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Chronicle.CameraMgr obj = (Chronicle.CameraMgr)ToLua.CheckObject(L, 1, typeof(Chronicle.CameraMgr));
			bool o = obj.DestroyEditorCameraPath();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int MoveCameraTo(IntPtr L)
	{
		try
		{
			// The argument count, including the instance, picks which C# overload to call.
			int count = LuaDLL.lua_gettop(L);

			// Example: mgr:MoveCameraTo(5) puts two values on the stack, the instance and a
			// number, and takes this branch.
			if (count == 2 && TypeChecker.CheckTypes(L, 1, typeof(Chronicle.CameraMgr), typeof(int)))
			{
				Chronicle.CameraMgr obj = (Chronicle.CameraMgr)ToLua.ToObject(L, 1);
				int time;
				// Casting to int truncates toward zero, so 2.7 would become 2.
				time = (int)LuaDLL.lua_tonumber(L, 2);
				obj.MoveCameraTo(time);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes(L, 1, typeof(Chronicle.CameraMgr), typeof(UnityEngine.Transform), typeof(UnityEngine.Transform)))
			{
				Chronicle.CameraMgr obj = (Chronicle.CameraMgr)ToLua.ToObject(L, 1);
				UnityEngine.Transform arg0 = (UnityEngine.Transform)ToLua.ToObject(L, 2);
				UnityEngine.Transform arg1 = (UnityEngine.Transform)ToLua.ToObject(L, 3);
				obj.MoveCameraTo(arg0, arg1);
				return 0;
			}

			// This is reached when the count is neither 2 nor 3, or when the argument types fit
			// neither overload.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: Chronicle.CameraMgr.MoveCameraTo");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ShowShaker(IntPtr L)
	{
		try
		{
			// Four stack slots: the instance followed by the three numbers passed to ShowShaker.
			ToLua.CheckArgsCount(L, 4);
			Chronicle.CameraMgr obj = (Chronicle.CameraMgr)ToLua.CheckObject(L, 1, typeof(Chronicle.CameraMgr));
			// luaL_checknumber raises a Lua error if the slot holds no number; the double it
			// returns is narrowed to float.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
			obj.ShowShaker(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int MoveCamera(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			Chronicle.CameraMgr obj = (Chronicle.CameraMgr)ToLua.CheckObject(L, 1, typeof(Chronicle.CameraMgr));
			// A fractional number is truncated to an int here, as in MoveCameraTo.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			Action arg1 = null;
			// The callback slot may hold either a Lua function or a .NET Action that is already on
			// the Lua side, so its type is checked first.
			LuaTypes funcType3 = LuaDLL.lua_type(L, 3);

			if (funcType3 != LuaTypes.LUA_TFUNCTION)
			{
				// A value that is not a Lua function must already be an Action object, or
				// CheckObject raises an error.
				arg1 = (Action)ToLua.CheckObject(L, 3, typeof(Action));
			}
			else
			{
				LuaFunction func = ToLua.ToLuaFunction(L, 3);
				// A Lua function is wrapped by DelegateFactory into an Action, which lets the C#
				// side call back into Lua.
				arg1 = DelegateFactory.CreateDelegate(typeof(Action), func) as Action;
			}

			obj.MoveCamera(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Instance(IntPtr L)
	{
		try
		{
			// The static Instance is read without looking at the stack, so it can be read from the
			// class table itself.
			ToLua.PushObject(L, Chronicle.CameraMgr.Instance);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_CameraPath(IntPtr L)
	{
		// The instance is kept outside the try so the catch can tell a nil instance apart from a
		// failure inside the property itself.
		object o = null;

		try
		{
			// If slot 1 is nil, the cast yields null and reading the property throws, which the
			// catch below reports.
			o = ToLua.ToObject(L, 1);
			Chronicle.CameraMgr obj = (Chronicle.CameraMgr)o;
			Chronicle.CameraPath ret = obj.CameraPath;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			// A nil instance gets a Lua-style "attempt to index" message, while any other
			// exception keeps its own message.
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index CameraPath on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_OriginalSceneCamera(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Chronicle.CameraMgr obj = (Chronicle.CameraMgr)o;
			UnityEngine.Camera ret = obj.OriginalSceneCamera;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index OriginalSceneCamera on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_FrontSceneCamera(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Chronicle.CameraMgr obj = (Chronicle.CameraMgr)o;
			UnityEngine.Camera ret = obj.FrontSceneCamera;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index FrontSceneCamera on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_SceneCamera(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Chronicle.CameraMgr obj = (Chronicle.CameraMgr)o;
			UnityEngine.Camera ret = obj.SceneCamera;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index SceneCamera on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_SceneMask(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Chronicle.CameraMgr obj = (Chronicle.CameraMgr)o;
			UnityEngine.GameObject ret = obj.SceneMask;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index SceneMask on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_OriginalSceneCamera(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Chronicle.CameraMgr obj = (Chronicle.CameraMgr)o;
			// CheckUnityObject requires slot 2 to hold a UnityEngine.Camera and raises an error
			// when it does not.
			UnityEngine.Camera arg0 = (UnityEngine.Camera)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.Camera));
			obj.OriginalSceneCamera = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index OriginalSceneCamera on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_FrontSceneCamera(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Chronicle.CameraMgr obj = (Chronicle.CameraMgr)o;
			UnityEngine.Camera arg0 = (UnityEngine.Camera)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.Camera));
			obj.FrontSceneCamera = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index FrontSceneCamera on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_SceneCamera(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Chronicle.CameraMgr obj = (Chronicle.CameraMgr)o;
			// The instance is read before the new value, so a nil instance still produces the
			// "attempt to index" message and not an argument error.
			UnityEngine.Camera arg0 = (UnityEngine.Camera)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.Camera));
			obj.SceneCamera = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index SceneCamera on a nil value" : e.Message);
		}
	}
}
