/*
 * Exposes the Chronicle.CardCellMove component to Lua through ToLua, so scripts can call its two
 * drag-effect methods and read or write its fields. Register declares the class under a
 * MonoBehaviour base and binds every callback by name; each callback reads its arguments from the
 * Lua stack at L, touches the component or its static fields, pushes any result and returns the
 * count of values pushed. Fields read through the type name are shared by all instances and need
 * no self argument, while the drag-effect path and name fields are per instance and read self from
 * stack index 1. Every callback catches exceptions and hands them to toluaL_exception, so a C#
 * failure becomes a Lua error instead of crossing the native boundary.
 */
using System;
using LuaInterface;

public class Chronicle_CardCellMoveWrap
{
	/// <summary>
	/// Must run inside the BeginClass/EndClass pair shown here; the names given to RegFunction and
	/// RegVar are the keys Lua code uses, so renaming one breaks scripts that use the old name.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Naming MonoBehaviour as the base lets lookups of members not registered here continue
		// into the base class wrapper.
		L.BeginClass(typeof(Chronicle.CardCellMove), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("ShowDragEffect", new LuaCSFunction(Chronicle_CardCellMoveWrap.ShowDragEffect));
		L.RegFunction("HideDragEffect", new LuaCSFunction(Chronicle_CardCellMoveWrap.HideDragEffect));
		// Binding __eq lets Lua's == on two wrapped objects run the C# comparison below instead of
		// comparing userdata identity.
		L.RegFunction("__eq", new LuaCSFunction(Chronicle_CardCellMoveWrap.op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// Each RegVar pairs a getter and a setter; a read from Lua calls the getter, and an
		// assignment calls the setter with the new value at stack index 2.
		L.RegVar("s_copyCell", new LuaCSFunction(Chronicle_CardCellMoveWrap.get_s_copyCell), new LuaCSFunction(Chronicle_CardCellMoveWrap.set_s_copyCell));
		L.RegVar("s_bigCard", new LuaCSFunction(Chronicle_CardCellMoveWrap.get_s_bigCard), new LuaCSFunction(Chronicle_CardCellMoveWrap.set_s_bigCard));
		L.RegVar("scrollRect", new LuaCSFunction(Chronicle_CardCellMoveWrap.get_scrollRect), new LuaCSFunction(Chronicle_CardCellMoveWrap.set_scrollRect));
		L.RegVar("s_CardsCollectionData", new LuaCSFunction(Chronicle_CardCellMoveWrap.get_s_CardsCollectionData), new LuaCSFunction(Chronicle_CardCellMoveWrap.set_s_CardsCollectionData));
		L.RegVar("s_ccm", new LuaCSFunction(Chronicle_CardCellMoveWrap.get_s_ccm), new LuaCSFunction(Chronicle_CardCellMoveWrap.set_s_ccm));
		L.RegVar("s_dragEffect", new LuaCSFunction(Chronicle_CardCellMoveWrap.get_s_dragEffect), new LuaCSFunction(Chronicle_CardCellMoveWrap.set_s_dragEffect));
		L.RegVar("s_drag_effect_monster_path", new LuaCSFunction(Chronicle_CardCellMoveWrap.get_s_drag_effect_monster_path), new LuaCSFunction(Chronicle_CardCellMoveWrap.set_s_drag_effect_monster_path));
		L.RegVar("s_drag_effect_assist_path", new LuaCSFunction(Chronicle_CardCellMoveWrap.get_s_drag_effect_assist_path), new LuaCSFunction(Chronicle_CardCellMoveWrap.set_s_drag_effect_assist_path));
		L.RegVar("s_dragMonsterName", new LuaCSFunction(Chronicle_CardCellMoveWrap.get_s_dragMonsterName), new LuaCSFunction(Chronicle_CardCellMoveWrap.set_s_dragMonsterName));
		L.RegVar("s_dragAssistName", new LuaCSFunction(Chronicle_CardCellMoveWrap.get_s_dragAssistName), new LuaCSFunction(Chronicle_CardCellMoveWrap.set_s_dragAssistName));
		L.RegVar("s_drag_effect_path", new LuaCSFunction(Chronicle_CardCellMoveWrap.get_s_drag_effect_path), new LuaCSFunction(Chronicle_CardCellMoveWrap.set_s_drag_effect_path));
		L.RegVar("s_drag_effect_name", new LuaCSFunction(Chronicle_CardCellMoveWrap.get_s_drag_effect_name), new LuaCSFunction(Chronicle_CardCellMoveWrap.set_s_drag_effect_name));
		L.RegVar("s_Book_Z", new LuaCSFunction(Chronicle_CardCellMoveWrap.get_s_Book_Z), new LuaCSFunction(Chronicle_CardCellMoveWrap.set_s_Book_Z));
		L.RegVar("CardTid", new LuaCSFunction(Chronicle_CardCellMoveWrap.get_CardTid), new LuaCSFunction(Chronicle_CardCellMoveWrap.set_CardTid));
		L.EndClass();
	}

	/// <summary>
	/// Lua signature is self:ShowDragEffect(gameObject, position); it returns nothing to Lua, hence
	/// result 0.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ShowDragEffect(IntPtr L)
	{
		int result;
		try
		{
			// The count includes self, so a call with any count other than three arguments total
			// is rejected before any object is touched.
			ToLua.CheckArgsCount(L, 3);
			Chronicle.CardCellMove cardCellMove = (Chronicle.CardCellMove)ToLua.CheckObject(L, 1, typeof(Chronicle.CardCellMove));
			UnityEngine.GameObject gameObject = (UnityEngine.GameObject)((object)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject)));
			// ToVector3 converts the Lua-side vector at index 3 into a Unity Vector3 value.
			UnityEngine.Vector3 position = ToLua.ToVector3(L, 3);
			cardCellMove.ShowDragEffect(gameObject, position);
			result = 0;
		}
		catch (Exception e)
		{
			// The exception is turned into a Lua error, and the value returned here is what the
			// Lua runtime receives from this callback.
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Lua signature is self:HideDragEffect() with no further arguments.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int HideDragEffect(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Chronicle.CardCellMove cardCellMove = (Chronicle.CardCellMove)ToLua.CheckObject(L, 1, typeof(Chronicle.CardCellMove));
			cardCellMove.HideDragEffect();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Called for Lua == between two values that use this metatable.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// ToObject does no type check, so an operand that is not a UnityEngine.Object fails
			// the cast and is reported through the catch block.
			UnityEngine.Object o = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object o2 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// The comparison goes through UnityEngine.Object's overloaded ==, so a destroyed Unity
			// object compares equal to a nil operand (which ToObject gives as null).
			bool b = o == o2;
			LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Static field getter: it reads nothing from the stack and pushes the one shared value,
	/// returning 1.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_s_copyCell(IntPtr L)
	{
		int result;
		try
		{
			// The cast to UnityEngine.Object selects the Push overload for Unity objects.
			ToLua.Push(L, (UnityEngine.Object)Chronicle.CardCellMove.s_copyCell);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_s_bigCard(IntPtr L)
	{
		int result;
		try
		{
			ToLua.Push(L, (UnityEngine.Object)Chronicle.CardCellMove.s_bigCard);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_scrollRect(IntPtr L)
	{
		int result;
		try
		{
			ToLua.Push(L, (UnityEngine.Object)Chronicle.CardCellMove.scrollRect);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_s_CardsCollectionData(IntPtr L)
	{
		int result;
		try
		{
			// The field holds a Lua table reference, so it is pushed back as that table rather
			// than as a C# object.
			ToLua.Push(L, (LuaBaseRef)Chronicle.CardCellMove.s_CardsCollectionData);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_s_ccm(IntPtr L)
	{
		int result;
		try
		{
			ToLua.Push(L, (UnityEngine.Object)Chronicle.CardCellMove.s_ccm);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Instance field getter: self is read from stack index 1 without a type check.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_s_dragEffect(IntPtr L)
	{
		// obj is declared outside the try so the catch can tell whether self was nil.
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Chronicle.CardCellMove cardCellMove = (Chronicle.CardCellMove)obj;
			// When self is nil, obj is null and this access throws; the catch then reports
			// "attempt to index ... on a nil value" instead of the raw exception message.
			UnityEngine.GameObject s_dragEffect = cardCellMove.s_dragEffect;
			ToLua.Push(L, (UnityEngine.Object)s_dragEffect);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index s_dragEffect on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_s_drag_effect_monster_path(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Chronicle.CardCellMove cardCellMove = (Chronicle.CardCellMove)obj;
			string s = cardCellMove.s_drag_effect_monster_path;
			// String fields are pushed as Lua strings rather than as wrapped objects.
			LuaDLL.lua_pushstring(L, s);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index s_drag_effect_monster_path on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_s_drag_effect_assist_path(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Chronicle.CardCellMove cardCellMove = (Chronicle.CardCellMove)obj;
			string s = cardCellMove.s_drag_effect_assist_path;
			LuaDLL.lua_pushstring(L, s);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index s_drag_effect_assist_path on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_s_dragMonsterName(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Chronicle.CardCellMove cardCellMove = (Chronicle.CardCellMove)obj;
			string s = cardCellMove.s_dragMonsterName;
			LuaDLL.lua_pushstring(L, s);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index s_dragMonsterName on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_s_dragAssistName(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Chronicle.CardCellMove cardCellMove = (Chronicle.CardCellMove)obj;
			string s = cardCellMove.s_dragAssistName;
			LuaDLL.lua_pushstring(L, s);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index s_dragAssistName on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_s_drag_effect_path(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Chronicle.CardCellMove cardCellMove = (Chronicle.CardCellMove)obj;
			string s = cardCellMove.s_drag_effect_path;
			LuaDLL.lua_pushstring(L, s);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index s_drag_effect_path on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_s_drag_effect_name(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Chronicle.CardCellMove cardCellMove = (Chronicle.CardCellMove)obj;
			string s = cardCellMove.s_drag_effect_name;
			LuaDLL.lua_pushstring(L, s);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index s_drag_effect_name on a nil value" : e.Message);
		}
		return result;
	}

	/// <summary>
	/// Static float getter for s_Book_Z.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_s_Book_Z(IntPtr L)
	{
		int result;
		try
		{
			// The float is widened to double because Lua numbers are pushed as doubles; no
			// precision is lost in this direction.
			LuaDLL.lua_pushnumber(L, (double)Chronicle.CardCellMove.s_Book_Z);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_CardTid(IntPtr L)
	{
		int result;
		try
		{
			// Pushed as a Lua integer.
			LuaDLL.lua_pushinteger(L, Chronicle.CardCellMove.CardTid);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Static setters take the new value from index 2, since index 1 is the receiver Lua passes on
	/// assignment.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_s_copyCell(IntPtr L)
	{
		int result;
		try
		{
			// CheckUnityObject checks the argument against GameObject, so a value of another type
			// fails here and the field keeps its old value.
			UnityEngine.GameObject gameObject = (UnityEngine.GameObject)((object)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject)));
			Chronicle.CardCellMove.s_copyCell = gameObject;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_s_bigCard(IntPtr L)
	{
		int result;
		try
		{
			UnityEngine.GameObject gameObject = (UnityEngine.GameObject)((object)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject)));
			Chronicle.CardCellMove.s_bigCard = gameObject;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_scrollRect(IntPtr L)
	{
		int result;
		try
		{
			// Typed as UnityEngine.UI.ScrollRect, so only that component type passes the check.
			UnityEngine.UI.ScrollRect scrollRect = (UnityEngine.UI.ScrollRect)((object)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.UI.ScrollRect)));
			Chronicle.CardCellMove.scrollRect = scrollRect;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_s_CardsCollectionData(IntPtr L)
	{
		int result;
		try
		{
			// The stored LuaTable is the reference later pushed back by get_s_CardsCollectionData.
			LuaTable luaTable = ToLua.CheckLuaTable(L, 2);
			Chronicle.CardCellMove.s_CardsCollectionData = luaTable;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_s_ccm(IntPtr L)
	{
		int result;
		try
		{
			// This field holds a Chronicle.CardCollectMove, not a CardCellMove, and the check
			// enforces that type.
			Chronicle.CardCollectMove cardCollectMove = (Chronicle.CardCollectMove)((object)ToLua.CheckUnityObject(L, 2, typeof(Chronicle.CardCollectMove)));
			Chronicle.CardCellMove.s_ccm = cardCollectMove;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Instance setter: self at index 1, new GameObject at index 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_s_dragEffect(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Chronicle.CardCellMove cardCellMove = (Chronicle.CardCellMove)obj;
			// The value is checked before assignment, so a failed check leaves the field unchanged
			// and the catch chooses the error message by whether self was nil.
			UnityEngine.GameObject s_dragEffect = (UnityEngine.GameObject)((object)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject)));
			cardCellMove.s_dragEffect = s_dragEffect;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index s_dragEffect on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_s_drag_effect_monster_path(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Chronicle.CardCellMove cardCellMove = (Chronicle.CardCellMove)obj;
			// CheckString requires a Lua string at index 2 before the field is overwritten.
			string s_drag_effect_monster_path = ToLua.CheckString(L, 2);
			cardCellMove.s_drag_effect_monster_path = s_drag_effect_monster_path;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index s_drag_effect_monster_path on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_s_drag_effect_assist_path(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Chronicle.CardCellMove cardCellMove = (Chronicle.CardCellMove)obj;
			string s_drag_effect_assist_path = ToLua.CheckString(L, 2);
			cardCellMove.s_drag_effect_assist_path = s_drag_effect_assist_path;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index s_drag_effect_assist_path on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_s_dragMonsterName(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Chronicle.CardCellMove cardCellMove = (Chronicle.CardCellMove)obj;
			string s_dragMonsterName = ToLua.CheckString(L, 2);
			cardCellMove.s_dragMonsterName = s_dragMonsterName;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index s_dragMonsterName on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_s_dragAssistName(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Chronicle.CardCellMove cardCellMove = (Chronicle.CardCellMove)obj;
			string s_dragAssistName = ToLua.CheckString(L, 2);
			cardCellMove.s_dragAssistName = s_dragAssistName;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index s_dragAssistName on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_s_drag_effect_path(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Chronicle.CardCellMove cardCellMove = (Chronicle.CardCellMove)obj;
			string s_drag_effect_path = ToLua.CheckString(L, 2);
			cardCellMove.s_drag_effect_path = s_drag_effect_path;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index s_drag_effect_path on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_s_drag_effect_name(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Chronicle.CardCellMove cardCellMove = (Chronicle.CardCellMove)obj;
			string s_drag_effect_name = ToLua.CheckString(L, 2);
			cardCellMove.s_drag_effect_name = s_drag_effect_name;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index s_drag_effect_name on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_s_Book_Z(IntPtr L)
	{
		int result;
		try
		{
			// luaL_checknumber returns a double, and the cast narrows it to float, so a value such
			// as 0.1 is stored only to float precision.
			float s_Book_Z = (float)LuaDLL.luaL_checknumber(L, 2);
			Chronicle.CardCellMove.s_Book_Z = s_Book_Z;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_CardTid(IntPtr L)
	{
		int result;
		try
		{
			// The cast to int drops the fractional part toward zero, so 7.8 becomes 7 and -2.5
			// becomes -2.
			int cardTid = (int)LuaDLL.luaL_checknumber(L, 2);
			Chronicle.CardCellMove.CardTid = cardTid;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
}
