/*
 * Exposes the TcgMapManager singleton to Lua through the ToLua binding layer. Register runs once
 * per LuaState and maps each Lua-visible name to a static callback here. Each callback reads its
 * arguments from the Lua stack, with the manager instance at index 1, converts them to C# types
 * and forwards the call to the manager. It then pushes any return value and reports how many
 * values it left on the stack. Any C# exception is caught inside the callback and turned into a
 * Lua error, so no managed exception crosses the native boundary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

/// <summary>
/// Stateless bridge. It holds no fields, and every callback works only on the Lua stack it is
/// handed, so one instance of the bindings serves any number of LuaStates.
/// </summary>
public class TcgMapManagerWrap
{
	/// <summary>
	/// Must run inside the ToLua binding pass, before Lua code touches TcgMapManager. Every
	/// RegFunction and RegVar call has to sit between BeginClass and EndClass so that it lands in
	/// this class's metatable.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Passing Singleton<TcgMapManager> as the base type lets a Lua-side lookup that misses
		// here fall through to the base class's registered members.
		L.BeginClass(typeof(TcgMapManager), typeof(Singleton<TcgMapManager>), null);
		L.RegFunction("Init", new LuaCSFunction(TcgMapManagerWrap.Init));
		L.RegFunction("InBattle", new LuaCSFunction(TcgMapManagerWrap.InBattle));
		L.RegFunction("InScene", new LuaCSFunction(TcgMapManagerWrap.InScene));
		L.RegFunction("InScene_Hide", new LuaCSFunction(TcgMapManagerWrap.InScene_Hide));
		L.RegFunction("UnLoadMap", new LuaCSFunction(TcgMapManagerWrap.UnLoadMap));
		L.RegFunction("LoadNextMap", new LuaCSFunction(TcgMapManagerWrap.LoadNextMap));
		L.RegFunction("ReconnectRefreshMap", new LuaCSFunction(TcgMapManagerWrap.ReconnectRefreshMap));
		L.RegFunction("LeaveScene", new LuaCSFunction(TcgMapManagerWrap.LeaveScene));
		L.RegFunction("ShowNextMap", new LuaCSFunction(TcgMapManagerWrap.ShowNextMap));
		L.RegFunction("HideCurMap", new LuaCSFunction(TcgMapManagerWrap.HideCurMap));
		L.RegFunction("onShowAnimEnd", new LuaCSFunction(TcgMapManagerWrap.onShowAnimEnd));
		L.RegFunction("GetObjects", new LuaCSFunction(TcgMapManagerWrap.GetObjects));
		L.RegFunction("onHideAnimEnd", new LuaCSFunction(TcgMapManagerWrap.onHideAnimEnd));
		L.RegFunction("RoundStart", new LuaCSFunction(TcgMapManagerWrap.RoundStart));
		L.RegFunction("PlaySceneProcessAnim", new LuaCSFunction(TcgMapManagerWrap.PlaySceneProcessAnim));
		L.RegFunction("ShowAnim", new LuaCSFunction(TcgMapManagerWrap.ShowAnim));
		L.RegFunction("MoveToOnline", new LuaCSFunction(TcgMapManagerWrap.MoveToOnline));
		L.RegFunction("HideActiveSceneObj", new LuaCSFunction(TcgMapManagerWrap.HideActiveSceneObj));
		L.RegFunction("ShowActiceSceneObj", new LuaCSFunction(TcgMapManagerWrap.ShowActiceSceneObj));
		L.RegFunction("InitOnLine", new LuaCSFunction(TcgMapManagerWrap.InitOnLine));
		L.RegFunction("HideOnlineSceneObj", new LuaCSFunction(TcgMapManagerWrap.HideOnlineSceneObj));
		L.RegFunction("ShowOnlineSceneObj", new LuaCSFunction(TcgMapManagerWrap.ShowOnlineSceneObj));
		L.RegFunction("GetPlayerRoot", new LuaCSFunction(TcgMapManagerWrap.GetPlayerRoot));
		L.RegFunction("ClearAllScenes", new LuaCSFunction(TcgMapManagerWrap.ClearAllScenes));
		// Lua's TcgMapManager.New() maps to the private creator below, which builds a separate
		// instance with the parameterless constructor and does not return the singleton.
		L.RegFunction("New", new LuaCSFunction(TcgMapManagerWrap._CreateTcgMapManager));
		// Printing the object from Lua goes through ToLua's shared op_ToString helper instead of a
		// per-class function.
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// Each RegVar pairs a getter with a setter, so Lua reads and assignments such as
		// mgr.m_player1Gid = 5 go straight to the C# field.
		L.RegVar("m_player1Gid", new LuaCSFunction(TcgMapManagerWrap.get_m_player1Gid), new LuaCSFunction(TcgMapManagerWrap.set_m_player1Gid));
		L.RegVar("m_player2Gid", new LuaCSFunction(TcgMapManagerWrap.get_m_player2Gid), new LuaCSFunction(TcgMapManagerWrap.set_m_player2Gid));
		L.RegVar("m_player1Tid", new LuaCSFunction(TcgMapManagerWrap.get_m_player1Tid), new LuaCSFunction(TcgMapManagerWrap.set_m_player1Tid));
		L.RegVar("m_isBattleOver", new LuaCSFunction(TcgMapManagerWrap.get_m_isBattleOver), new LuaCSFunction(TcgMapManagerWrap.set_m_isBattleOver));
		L.RegVar("m_showTcgMap", new LuaCSFunction(TcgMapManagerWrap.get_m_showTcgMap), new LuaCSFunction(TcgMapManagerWrap.set_m_showTcgMap));
		// A null setter makes these three names read-only from Lua, since only a getter is
		// registered.
		L.RegVar("CurrentSceneId", new LuaCSFunction(TcgMapManagerWrap.get_CurrentSceneId), null);
		L.RegVar("CurrentSceneMapId", new LuaCSFunction(TcgMapManagerWrap.get_CurrentSceneMapId), null);
		L.RegVar("CurrentSceneMapName", new LuaCSFunction(TcgMapManagerWrap.get_CurrentSceneMapName), null);
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the static method so ahead-of-time compiled runtimes can hand it to
	/// native Lua as a callback. Every wrapper below carries it for the same reason.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int _CreateTcgMapManager(IntPtr L)
	{
		int result;
		try
		{
			// The constructor takes no arguments, so it only accepts a call with an empty stack.
			// New() succeeds, while New(x) raises the error below.
			int num = LuaDLL.lua_gettop(L);
			if (num == 0)
			{
				TcgMapManager o = new TcgMapManager();
				ToLua.PushObject(L, o);
				result = 1;
			}
			else
			{
				// luaL_throw raises a Lua error instead of returning normally, so the assignment
				// to result only satisfies the compiler.
				result = LuaDLL.luaL_throw(L, "invalid arguments to ctor method: TcgMapManager.New");
			}
		}
		catch (Exception e)
		{
			// Converts the caught C# exception into a Lua error. This is the common exit for every
			// failure path in these callbacks.
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int Init(IntPtr L)
	{
		int result;
		try
		{
			// CheckArgsCount raises an error unless the stack holds exactly this many values. A
			// colon call such as mgr:Init() supplies the instance as the single argument.
			ToLua.CheckArgsCount(L, 1);
			// CheckObject validates the type at index 1 and raises an error on a mismatch. A Lua
			// call with a dot instead of a colon therefore fails here instead of reaching the
			// manager.
			TcgMapManager tcgMapManager = (TcgMapManager)ToLua.CheckObject(L, 1, typeof(TcgMapManager));
			tcgMapManager.Init();
			// Returning 0 tells Lua the call produced no results. The wrappers that return 1 push
			// exactly one value first.
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int InBattle(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			TcgMapManager tcgMapManager = (TcgMapManager)ToLua.CheckObject(L, 1, typeof(TcgMapManager));
			// luaL_checkboolean requires an actual boolean at index 2, so Lua values like nil or 0
			// are rejected here, not coerced.
			bool isInBattle = LuaDLL.luaL_checkboolean(L, 2);
			tcgMapManager.InBattle(isInBattle);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int InScene(IntPtr L)
	{
		int result;
		try
		{
			// Six stack slots: the instance, then mapId, sceneId, playerLevel, move and the
			// completion callback, in that order.
			ToLua.CheckArgsCount(L, 6);
			TcgMapManager tcgMapManager = (TcgMapManager)ToLua.CheckObject(L, 1, typeof(TcgMapManager));
			// Lua numbers arrive as doubles and the cast drops any fraction, so 3.7 becomes mapId
			// 3. The next three values become unsigned integers the same way.
			int mapId = (int)LuaDLL.luaL_checknumber(L, 2);
			uint sceneId = (uint)LuaDLL.luaL_checknumber(L, 3);
			uint playerLevel = (uint)LuaDLL.luaL_checknumber(L, 4);
			uint move = (uint)LuaDLL.luaL_checknumber(L, 5);
			// The callback must be an LCCB object already on the Lua side. Passing a plain Lua
			// function fails the type check.
			LCCB cb = (LCCB)ToLua.CheckObject(L, 6, typeof(LCCB));
			tcgMapManager.InScene(mapId, sceneId, playerLevel, move, cb);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int InScene_Hide(IntPtr L)
	{
		int result;
		try
		{
			// Same as InScene, with hideLayerers inserted at index 3. Every later argument shifts
			// one slot, so sceneId is read from index 4 and the LCCB from index 7.
			ToLua.CheckArgsCount(L, 7);
			TcgMapManager tcgMapManager = (TcgMapManager)ToLua.CheckObject(L, 1, typeof(TcgMapManager));
			int mapId = (int)LuaDLL.luaL_checknumber(L, 2);
			int hideLayerers = (int)LuaDLL.luaL_checknumber(L, 3);
			uint sceneId = (uint)LuaDLL.luaL_checknumber(L, 4);
			uint playerLevel = (uint)LuaDLL.luaL_checknumber(L, 5);
			uint move = (uint)LuaDLL.luaL_checknumber(L, 6);
			LCCB cb = (LCCB)ToLua.CheckObject(L, 7, typeof(LCCB));
			tcgMapManager.InScene_Hide(mapId, hideLayerers, sceneId, playerLevel, move, cb);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int UnLoadMap(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			TcgMapManager tcgMapManager = (TcgMapManager)ToLua.CheckObject(L, 1, typeof(TcgMapManager));
			// The completion callback is handed to the manager unchanged. When it fires is decided
			// inside UnLoadMap, not here.
			LCCB cb = (LCCB)ToLua.CheckObject(L, 2, typeof(LCCB));
			tcgMapManager.UnLoadMap(cb);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int LoadNextMap(IntPtr L)
	{
		int result;
		try
		{
			// LoadNextMap has two C# overloads, so the wrapper picks one by argument count and by
			// checking every argument's type up front. A call with two values goes to
			// LoadNextMap(cb), one with three goes to LoadNextMap(cb, nextIndex), and anything
			// else is an error.
			int num = LuaDLL.lua_gettop(L);
			if (num == 2 && TypeChecker.CheckTypes(L, 1, typeof(TcgMapManager), typeof(LCCB)))
			{
				// The types were already verified by CheckTypes, so the unchecked ToObject reads
				// are enough here.
				TcgMapManager tcgMapManager = (TcgMapManager)ToLua.ToObject(L, 1);
				LCCB cb = (LCCB)ToLua.ToObject(L, 2);
				bool b = tcgMapManager.LoadNextMap(cb);
				LuaDLL.lua_pushboolean(L, b);
				result = 1;
			}
			else if (num == 3 && TypeChecker.CheckTypes(L, 1, typeof(TcgMapManager), typeof(LCCB), typeof(int)))
			{
				TcgMapManager tcgMapManager = (TcgMapManager)ToLua.ToObject(L, 1);
				LCCB cb = (LCCB)ToLua.ToObject(L, 2);
				// lua_tonumber does no checking of its own. It depends on the CheckTypes guard
				// above, and the cast truncates any fraction.
				int nextIndex = (int)LuaDLL.lua_tonumber(L, 3);
				bool b = tcgMapManager.LoadNextMap(cb, nextIndex);
				LuaDLL.lua_pushboolean(L, b);
				result = 1;
			}
			else
			{
				// Reached when neither argument shape matches, for example a call with only the
				// instance.
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: TcgMapManager.LoadNextMap");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int ReconnectRefreshMap(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			TcgMapManager tcgMapManager = (TcgMapManager)ToLua.CheckObject(L, 1, typeof(TcgMapManager));
			// The scene id is cast to a signed int here, unlike InScene, which reads its scene id
			// as uint.
			int sceneId = (int)LuaDLL.luaL_checknumber(L, 2);
			tcgMapManager.ReconnectRefreshMap(sceneId);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int LeaveScene(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			TcgMapManager tcgMapManager = (TcgMapManager)ToLua.CheckObject(L, 1, typeof(TcgMapManager));
			LCCB cb = (LCCB)ToLua.CheckObject(L, 2, typeof(LCCB));
			tcgMapManager.LeaveScene(cb);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int ShowNextMap(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			TcgMapManager tcgMapManager = (TcgMapManager)ToLua.CheckObject(L, 1, typeof(TcgMapManager));
			LCCB cb = (LCCB)ToLua.CheckObject(L, 2, typeof(LCCB));
			// The manager's boolean result is pushed back, so Lua receives true or false from
			// mgr:ShowNextMap(cb).
			bool b = tcgMapManager.ShowNextMap(cb);
			LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int HideCurMap(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			TcgMapManager tcgMapManager = (TcgMapManager)ToLua.CheckObject(L, 1, typeof(TcgMapManager));
			LCCB cb = (LCCB)ToLua.CheckObject(L, 2, typeof(LCCB));
			bool b = tcgMapManager.HideCurMap(cb);
			LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int onShowAnimEnd(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			TcgMapManager tcgMapManager = (TcgMapManager)ToLua.CheckObject(L, 1, typeof(TcgMapManager));
			// CheckString requires a string or a value Lua can convert to one. The order value is
			// passed through untouched to the animation-end handler.
			string order = ToLua.CheckString(L, 2);
			tcgMapManager.onShowAnimEnd(order);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int GetObjects(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			TcgMapManager tcgMapManager = (TcgMapManager)ToLua.CheckObject(L, 1, typeof(TcgMapManager));
			// The string is forwarded as-is, and the matching of object names is done inside
			// GetObjects.
			string nameRegex = ToLua.CheckString(L, 2);
			List<GameObject> list = tcgMapManager.GetObjects(nameRegex);
			// The list is pushed as a C# object reference, not as a Lua table, so Lua code works
			// with the returned collection through its C# members.
			ToLua.PushObject(L, list);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int onHideAnimEnd(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			TcgMapManager tcgMapManager = (TcgMapManager)ToLua.CheckObject(L, 1, typeof(TcgMapManager));
			string order = ToLua.CheckString(L, 2);
			tcgMapManager.onHideAnimEnd(order);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int RoundStart(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			TcgMapManager tcgMapManager = (TcgMapManager)ToLua.CheckObject(L, 1, typeof(TcgMapManager));
			// RoundStart takes only the instance, and its boolean outcome is the single result
			// returned to Lua.
			bool b = tcgMapManager.RoundStart();
			LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int PlaySceneProcessAnim(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			TcgMapManager tcgMapManager = (TcgMapManager)ToLua.CheckObject(L, 1, typeof(TcgMapManager));
			string order = ToLua.CheckString(L, 2);
			tcgMapManager.PlaySceneProcessAnim(order);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int ShowAnim(IntPtr L)
	{
		int result;
		try
		{
			// Three slots: the instance, an order string at index 2 and the LCCB completion
			// callback at index 3.
			ToLua.CheckArgsCount(L, 3);
			TcgMapManager tcgMapManager = (TcgMapManager)ToLua.CheckObject(L, 1, typeof(TcgMapManager));
			string order = ToLua.CheckString(L, 2);
			LCCB cb = (LCCB)ToLua.CheckObject(L, 3, typeof(LCCB));
			tcgMapManager.ShowAnim(order, cb);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int MoveToOnline(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			TcgMapManager tcgMapManager = (TcgMapManager)ToLua.CheckObject(L, 1, typeof(TcgMapManager));
			// CheckUnityObject verifies that index 2 holds a GameObject before it is forwarded. A
			// value of another type raises an error.
			GameObject go = (GameObject)ToLua.CheckUnityObject(L, 2, typeof(GameObject));
			tcgMapManager.MoveToOnline(go);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int HideActiveSceneObj(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			TcgMapManager tcgMapManager = (TcgMapManager)ToLua.CheckObject(L, 1, typeof(TcgMapManager));
			// The name string goes to the manager unchanged. This also holds for
			// ShowActiceSceneObj and for the online show and hide wrappers below.
			string objsName = ToLua.CheckString(L, 2);
			tcgMapManager.HideActiveSceneObj(objsName);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int ShowActiceSceneObj(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			TcgMapManager tcgMapManager = (TcgMapManager)ToLua.CheckObject(L, 1, typeof(TcgMapManager));
			string objsName = ToLua.CheckString(L, 2);
			tcgMapManager.ShowActiceSceneObj(objsName);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int InitOnLine(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			TcgMapManager tcgMapManager = (TcgMapManager)ToLua.CheckObject(L, 1, typeof(TcgMapManager));
			tcgMapManager.InitOnLine();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int HideOnlineSceneObj(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			TcgMapManager tcgMapManager = (TcgMapManager)ToLua.CheckObject(L, 1, typeof(TcgMapManager));
			string objsName = ToLua.CheckString(L, 2);
			tcgMapManager.HideOnlineSceneObj(objsName);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int ShowOnlineSceneObj(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			TcgMapManager tcgMapManager = (TcgMapManager)ToLua.CheckObject(L, 1, typeof(TcgMapManager));
			string objsName = ToLua.CheckString(L, 2);
			tcgMapManager.ShowOnlineSceneObj(objsName);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int GetPlayerRoot(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			TcgMapManager tcgMapManager = (TcgMapManager)ToLua.CheckObject(L, 1, typeof(TcgMapManager));
			string playerId = ToLua.CheckString(L, 2);
			GameObject playerRoot = tcgMapManager.GetPlayerRoot(playerId);
			// ToLua.Push is used for the GameObject instead of PushObject, the Unity-object path
			// used for values of UnityEngine types.
			ToLua.Push(L, playerRoot);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int ClearAllScenes(IntPtr L)
	{
		int result;
		try
		{
			// ClearAllScenes takes only the instance, so any extra argument makes CheckArgsCount
			// raise an error.
			ToLua.CheckArgsCount(L, 1);
			TcgMapManager tcgMapManager = (TcgMapManager)ToLua.CheckObject(L, 1, typeof(TcgMapManager));
			tcgMapManager.ClearAllScenes();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_m_player1Gid(IntPtr L)
	{
		// obj is declared outside the try block so the catch can tell whether the failure came
		// from a missing instance.
		object obj = null;
		int result;
		try
		{
			// Property getters use the unchecked ToObject, so a nil at index 1 yields null and the
			// failure appears when the field is read.
			obj = ToLua.ToObject(L, 1);
			TcgMapManager tcgMapManager = (TcgMapManager)obj;
			uint m_player1Gid = tcgMapManager.m_player1Gid;
			// A uint always fits exactly in a Lua double, so the largest value, 4294967295,
			// reaches Lua unchanged.
			LuaDLL.lua_pushnumber(L, m_player1Gid);
			result = 1;
		}
		catch (Exception e)
		{
			// If the instance was nil, the NullReferenceException text is replaced with a
			// Lua-style message naming the field. Any other exception keeps its own message.
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_player1Gid on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_m_player2Gid(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			TcgMapManager tcgMapManager = (TcgMapManager)obj;
			uint m_player2Gid = tcgMapManager.m_player2Gid;
			LuaDLL.lua_pushnumber(L, m_player2Gid);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_player2Gid on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_m_player1Tid(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			TcgMapManager tcgMapManager = (TcgMapManager)obj;
			uint m_player1Tid = tcgMapManager.m_player1Tid;
			LuaDLL.lua_pushnumber(L, m_player1Tid);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_player1Tid on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_m_isBattleOver(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			TcgMapManager tcgMapManager = (TcgMapManager)obj;
			bool m_isBattleOver = tcgMapManager.m_isBattleOver;
			// Booleans are pushed as real Lua booleans, so Lua code can test the flag directly.
			LuaDLL.lua_pushboolean(L, m_isBattleOver);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_isBattleOver on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_m_showTcgMap(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			TcgMapManager tcgMapManager = (TcgMapManager)obj;
			// The field holds a TcgMapMono component reference, pushed back to Lua as that
			// component.
			TcgMapMono tcgMapMono = tcgMapManager.m_showTcgMap;
			ToLua.Push(L, tcgMapMono);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_showTcgMap on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_CurrentSceneId(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			TcgMapManager tcgMapManager = (TcgMapManager)obj;
			uint currentSceneId = tcgMapManager.CurrentSceneId;
			LuaDLL.lua_pushnumber(L, currentSceneId);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index CurrentSceneId on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_CurrentSceneMapId(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			TcgMapManager tcgMapManager = (TcgMapManager)obj;
			uint currentSceneMapId = tcgMapManager.CurrentSceneMapId;
			LuaDLL.lua_pushnumber(L, currentSceneMapId);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index CurrentSceneMapId on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_CurrentSceneMapName(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			TcgMapManager tcgMapManager = (TcgMapManager)obj;
			string currentSceneMapName = tcgMapManager.CurrentSceneMapName;
			// The map name is pushed as a Lua string, so Lua receives a copy of the text, not a
			// reference to the C# string.
			LuaDLL.lua_pushstring(L, currentSceneMapName);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index CurrentSceneMapName on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_m_player1Gid(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			TcgMapManager tcgMapManager = (TcgMapManager)obj;
			// Unlike the getter, the new value is checked: a non-number at index 2 raises an error
			// before the field is written. Fractions are truncated by the cast, so 7.9 stores 7.
			uint m_player1Gid = (uint)LuaDLL.luaL_checknumber(L, 2);
			tcgMapManager.m_player1Gid = m_player1Gid;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_player1Gid on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_m_player2Gid(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			TcgMapManager tcgMapManager = (TcgMapManager)obj;
			uint m_player2Gid = (uint)LuaDLL.luaL_checknumber(L, 2);
			tcgMapManager.m_player2Gid = m_player2Gid;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_player2Gid on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_m_player1Tid(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			TcgMapManager tcgMapManager = (TcgMapManager)obj;
			uint m_player1Tid = (uint)LuaDLL.luaL_checknumber(L, 2);
			tcgMapManager.m_player1Tid = m_player1Tid;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_player1Tid on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_m_isBattleOver(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			TcgMapManager tcgMapManager = (TcgMapManager)obj;
			// Assigning a non-boolean, such as 1, is rejected here because luaL_checkboolean does
			// no coercion.
			bool m_isBattleOver = LuaDLL.luaL_checkboolean(L, 2);
			tcgMapManager.m_isBattleOver = m_isBattleOver;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_isBattleOver on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_m_showTcgMap(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			TcgMapManager tcgMapManager = (TcgMapManager)obj;
			// The assigned value must pass the TcgMapMono Unity-object check before it replaces
			// the stored reference.
			TcgMapMono m_showTcgMap = (TcgMapMono)ToLua.CheckUnityObject(L, 2, typeof(TcgMapMono));
			tcgMapManager.m_showTcgMap = m_showTcgMap;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index m_showTcgMap on a nil value" : e.Message);
		}
		return result;
	}
}
