/*
 * Exposes CardCollectMesh to Lua through the ToLua binding layer, so scripts can call its methods
 * and read or write its fields. Register declares the class as a subclass of BaseMesh and wires
 * each Lua name to one of the static callbacks below. Each callback reads its arguments from the
 * Lua stack, checks their count and types, forwards to the C# object, pushes any result, and
 * returns how many values it pushed. Any exception thrown on the C# side is caught and handed to
 * toluaL_exception, so Lua sees an ordinary Lua error rather than a managed crash.
 */
using System;
using LuaInterface;

public class CardCollectMeshWrap
{
	/// <summary>
	/// Must run once per LuaState, between BeginClass and EndClass, before any script touches
	/// CardCollectMesh. Passing BaseMesh as the base type lets Lua look up inherited members
	/// through the base class's own registration. The order of the RegFunction and RegVar calls
	/// does not matter, because each one only adds a name to the class table.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(CardCollectMesh), typeof(BaseMesh), null);
		L.RegFunction("InitCollectInfo", InitCollectInfo);
		L.RegFunction("AddCollider", AddCollider);
		L.RegFunction("InitBasicCard", InitBasicCard);
		L.RegFunction("InitShadow", InitShadow);
		L.RegFunction("SetNum", SetNum);
		L.RegFunction("FillNum", FillNum);
		L.RegFunction("RefreshMultiBack", RefreshMultiBack);
		L.RegFunction("RefreshFullFrame", RefreshFullFrame);
		L.RegFunction("RefreshExhaustFrame", RefreshExhaustFrame);
		L.RegFunction("RefreshLimitFrame", RefreshLimitFrame);
		L.RegFunction("HideErrorFrames", HideErrorFrames);
		L.RegFunction("RefreshAppear", RefreshAppear);
		L.RegFunction("ShowAll", ShowAll);
		L.RegFunction("ClearInfo", ClearInfo);
		L.RegFunction("GetDragPath", GetDragPath);
		// Mapping __eq to op_Equality makes the Lua == operator on two wrapped meshes use Unity's
		// object equality instead of comparing the userdata values.
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// RegVar takes a getter and a setter. Entries whose setter is null, such as CardInfo and
		// CellPart below, can be read from Lua but not assigned.
		L.RegVar("s_drag_effect_path", get_s_drag_effect_path, set_s_drag_effect_path);
		L.RegVar("m_tmpText", get_m_tmpText, set_m_tmpText);
		L.RegVar("CardBack", get_CardBack, set_CardBack);
		L.RegVar("MutiBack", get_MutiBack, set_MutiBack);
		L.RegVar("CardInfo", get_CardInfo, null);
		L.RegVar("CellPart", get_CellPart, null);
		L.RegVar("CardShadow", get_CardShadow, null);
		L.RegVar("CardGoldFrame", get_CardGoldFrame, set_CardGoldFrame);
		L.RegVar("CardSilverFrame", get_CardSilverFrame, set_CardSilverFrame);
		L.RegVar("CardFlash_White", get_CardFlash_White, null);
		L.RegVar("CardFlash_Blue", get_CardFlash_Blue, null);
		L.RegVar("CardFull_Frame", get_CardFull_Frame, null);
		L.RegVar("CardNumBackFrame", get_CardNumBackFrame, null);
		L.RegVar("CardAppear", get_CardAppear, null);
		L.RegVar("CardDrag", get_CardDrag, null);
		L.RegVar("FullFrameShow", get_FullFrameShow, set_FullFrameShow);
		L.RegVar("MultibackShow", get_MultibackShow, set_MultibackShow);
		L.RegVar("Exhaust", get_Exhaust, set_Exhaust);
		L.RegVar("CardState", get_CardState, set_CardState);
		L.EndClass();
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int InitCollectInfo(IntPtr L)
	{
		try
		{
			// The count includes the receiver in slot 1, so a colon call obj:InitCollectInfo()
			// passes exactly 1. A dot call without self, or any extra argument, fails here before
			// the object is touched.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// CheckObject raises a Lua error if slot 1 is not a CardCollectMesh. The cast
			// therefore only ever sees the right type.
			CardCollectMesh obj = (CardCollectMesh)LuaInterface.ToLua.CheckObject(L, 1, typeof(CardCollectMesh));
			obj.InitCollectInfo();
			return 0;
		}
		catch(Exception e)
		{
			// toluaL_exception turns the C# exception into a Lua error. Its return value is
			// returned here so that the callback still has a valid return path.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int AddCollider(IntPtr L)
	{
		try
		{
			// Same shape as InitCollectInfo: self is the only argument, and nothing is pushed
			// back, so the callback returns 0.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			CardCollectMesh obj = (CardCollectMesh)LuaInterface.ToLua.CheckObject(L, 1, typeof(CardCollectMesh));
			obj.AddCollider();
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int InitBasicCard(IntPtr L)
	{
		try
		{
			// Same shape as InitCollectInfo: self is the only argument, and nothing is pushed
			// back, so the callback returns 0.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			CardCollectMesh obj = (CardCollectMesh)LuaInterface.ToLua.CheckObject(L, 1, typeof(CardCollectMesh));
			obj.InitBasicCard();
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int InitShadow(IntPtr L)
	{
		try
		{
			// Same shape as InitCollectInfo: self is the only argument, and nothing is pushed
			// back, so the callback returns 0.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			CardCollectMesh obj = (CardCollectMesh)LuaInterface.ToLua.CheckObject(L, 1, typeof(CardCollectMesh));
			obj.InitShadow();
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetNum(IntPtr L)
	{
		try
		{
			// Expects two slots, the receiver and the number, as in obj:SetNum(5).
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			CardCollectMesh obj = (CardCollectMesh)LuaInterface.ToLua.CheckObject(L, 1, typeof(CardCollectMesh));
			// luaL_checknumber yields a double, and the cast drops any fraction toward zero. For
			// example, 3.7 becomes 3 and -2.5 becomes -2. A non-number in slot 2 raises a Lua
			// error instead.
			System.Int32 arg0 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L,2);
			obj.SetNum(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int FillNum(IntPtr L)
	{
		try
		{
			// Same shape as InitCollectInfo: self is the only argument, and nothing is pushed
			// back, so the callback returns 0.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			CardCollectMesh obj = (CardCollectMesh)LuaInterface.ToLua.CheckObject(L, 1, typeof(CardCollectMesh));
			obj.FillNum();
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int RefreshMultiBack(IntPtr L)
	{
		try
		{
			// Same shape as InitCollectInfo: self is the only argument, and nothing is pushed
			// back, so the callback returns 0.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			CardCollectMesh obj = (CardCollectMesh)LuaInterface.ToLua.CheckObject(L, 1, typeof(CardCollectMesh));
			obj.RefreshMultiBack();
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int RefreshFullFrame(IntPtr L)
	{
		try
		{
			// Same shape as InitCollectInfo: self is the only argument, and nothing is pushed
			// back, so the callback returns 0.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			CardCollectMesh obj = (CardCollectMesh)LuaInterface.ToLua.CheckObject(L, 1, typeof(CardCollectMesh));
			obj.RefreshFullFrame();
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int RefreshExhaustFrame(IntPtr L)
	{
		try
		{
			// Receiver plus one boolean flag, as in obj:RefreshExhaustFrame(true).
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			CardCollectMesh obj = (CardCollectMesh)LuaInterface.ToLua.CheckObject(L, 1, typeof(CardCollectMesh));
			// luaL_checkboolean requires a boolean in slot 2 and raises a Lua error for other
			// types.
			System.Boolean arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.RefreshExhaustFrame(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int RefreshLimitFrame(IntPtr L)
	{
		try
		{
			// Same two-slot layout as RefreshExhaustFrame: the receiver, then a boolean checked
			// with luaL_checkboolean.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			CardCollectMesh obj = (CardCollectMesh)LuaInterface.ToLua.CheckObject(L, 1, typeof(CardCollectMesh));
			System.Boolean arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.RefreshLimitFrame(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int HideErrorFrames(IntPtr L)
	{
		try
		{
			// Same shape as InitCollectInfo: self is the only argument, and nothing is pushed
			// back, so the callback returns 0.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			CardCollectMesh obj = (CardCollectMesh)LuaInterface.ToLua.CheckObject(L, 1, typeof(CardCollectMesh));
			obj.HideErrorFrames();
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int RefreshAppear(IntPtr L)
	{
		try
		{
			// Same shape as InitCollectInfo: self is the only argument, and nothing is pushed
			// back, so the callback returns 0.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			CardCollectMesh obj = (CardCollectMesh)LuaInterface.ToLua.CheckObject(L, 1, typeof(CardCollectMesh));
			obj.RefreshAppear();
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ShowAll(IntPtr L)
	{
		try
		{
			// Three slots: the receiver, a boolean, and a callback, as in obj:ShowAll(true,
			// function() end).
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			CardCollectMesh obj = (CardCollectMesh)LuaInterface.ToLua.CheckObject(L, 1, typeof(CardCollectMesh));
			System.Boolean arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			System.Action arg1 = null;
			// Slot 3 may hold either a plain Lua function or an already wrapped System.Action. Its
			// Lua type decides which conversion path runs.
			LuaInterface.LuaTypes funcType2 = LuaInterface.LuaDLL.lua_type(L, 3);
			
			if (funcType2 != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				 // When the value is not a Lua function, it must already be a System.Action
				 // userdata. CheckObject raises a Lua error for anything else.
				 arg1 = (System.Action)LuaInterface.ToLua.CheckObject(L, 3, typeof(System.Action));
			}
			else
			{
				// A Lua function is wrapped as a LuaFunction reference and then converted into a
				// System.Action delegate. Invoking that delegate from C# later calls back into the
				// Lua function.
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 3);
				arg1 = DelegateFactory.CreateDelegate(typeof(System.Action), func) as System.Action;
			}
			
			obj.ShowAll(arg0, arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ClearInfo(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			CardCollectMesh obj = (CardCollectMesh)LuaInterface.ToLua.CheckObject(L, 1, typeof(CardCollectMesh));
			obj.ClearInfo();
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetDragPath(IntPtr L)
	{
		try
		{
			// GetDragPath is static, so there is no receiver and the number sits in slot 1. A
			// colon call would pass two values and fail this count check.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// The double read from Lua is cast to UInt32, which drops any fraction. For example,
			// 12.9 becomes 12.
			System.UInt32 arg0 = (System.UInt32)LuaInterface.LuaDLL.luaL_checknumber(L,1);
			string o = CardCollectMesh.GetDragPath(arg0);
			// The returned C# string is pushed as a Lua string, and 1 is returned so that Lua
			// receives one result.
			LuaInterface.LuaDLL.lua_pushstring(L,o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			// Lua passes both operands of == as slots 1 and 2.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// ToObject does no type check here. If an operand is not a UnityEngine.Object, the
			// cast throws, and the catch below reports that as a Lua error.
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// This uses UnityEngine.Object's overloaded ==, which also treats a destroyed Unity
			// object as equal to null, not just plain reference equality.
			bool o = arg0==arg1;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_s_drag_effect_path(IntPtr L)
	{
		try
		{
			// The field is static, so no receiver is read. The current string is pushed as the
			// single result.
			LuaInterface.LuaDLL.lua_pushstring(L, CardCollectMesh.s_drag_effect_path);
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_m_tmpText(IntPtr L)
	{
		// o is declared outside the try so the catch can tell a nil receiver apart from other
		// failures.
		object o = null;
		try
		{
			// ToObject returns null when slot 1 is nil. The field access on the next lines then
			// throws, and the catch turns that into the nil-index message.
			o = LuaInterface.ToLua.ToObject(L, 1);
			CardCollectMesh obj = (CardCollectMesh)o;
			TMPro.TextMeshPro ret = obj.m_tmpText;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			// If the receiver was nil, Lua gets the fixed "attempt to index" message. Otherwise,
			// such as when the cast to CardCollectMesh fails, it gets the exception's own message.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_tmpText on a nil value" : e.Message);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_CardBack(IntPtr L)
	{
		object o = null;
		try
		{
			// Same pattern as get_m_tmpText: fetch the receiver untyped, cast it, push the
			// GameObject field, and return 1.
			o = LuaInterface.ToLua.ToObject(L, 1);
			CardCollectMesh obj = (CardCollectMesh)o;
			UnityEngine.GameObject ret = obj.CardBack;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index CardBack on a nil value" : e.Message);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_MutiBack(IntPtr L)
	{
		object o = null;
		try
		{
			// Same pattern as get_m_tmpText. The Lua name MutiBack matches the C# field name
			// exactly.
			o = LuaInterface.ToLua.ToObject(L, 1);
			CardCollectMesh obj = (CardCollectMesh)o;
			UnityEngine.GameObject ret = obj.MutiBack;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index MutiBack on a nil value" : e.Message);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_CardInfo(IntPtr L)
	{
		object o = null;
		try
		{
			// Same pattern as get_m_tmpText. This field has only a getter, so Lua can read it but
			// not assign it.
			o = LuaInterface.ToLua.ToObject(L, 1);
			CardCollectMesh obj = (CardCollectMesh)o;
			UnityEngine.GameObject ret = obj.CardInfo;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index CardInfo on a nil value" : e.Message);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_CellPart(IntPtr L)
	{
		object o = null;
		try
		{
			// Read-only from Lua, following the same pattern as get_m_tmpText.
			o = LuaInterface.ToLua.ToObject(L, 1);
			CardCollectMesh obj = (CardCollectMesh)o;
			UnityEngine.GameObject ret = obj.CellPart;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index CellPart on a nil value" : e.Message);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_CardShadow(IntPtr L)
	{
		object o = null;
		try
		{
			// Read-only from Lua, following the same pattern as get_m_tmpText.
			o = LuaInterface.ToLua.ToObject(L, 1);
			CardCollectMesh obj = (CardCollectMesh)o;
			UnityEngine.GameObject ret = obj.CardShadow;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index CardShadow on a nil value" : e.Message);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_CardGoldFrame(IntPtr L)
	{
		object o = null;
		try
		{
			// Same pattern as get_m_tmpText. This field also has a setter, set_CardGoldFrame,
			// further down.
			o = LuaInterface.ToLua.ToObject(L, 1);
			CardCollectMesh obj = (CardCollectMesh)o;
			UnityEngine.GameObject ret = obj.CardGoldFrame;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index CardGoldFrame on a nil value" : e.Message);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_CardSilverFrame(IntPtr L)
	{
		object o = null;
		try
		{
			// Same pattern as get_m_tmpText. This field also has a setter, set_CardSilverFrame,
			// further down.
			o = LuaInterface.ToLua.ToObject(L, 1);
			CardCollectMesh obj = (CardCollectMesh)o;
			UnityEngine.GameObject ret = obj.CardSilverFrame;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index CardSilverFrame on a nil value" : e.Message);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_CardFlash_White(IntPtr L)
	{
		object o = null;
		try
		{
			// Read-only from Lua, following the same pattern as get_m_tmpText.
			o = LuaInterface.ToLua.ToObject(L, 1);
			CardCollectMesh obj = (CardCollectMesh)o;
			UnityEngine.GameObject ret = obj.CardFlash_White;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index CardFlash_White on a nil value" : e.Message);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_CardFlash_Blue(IntPtr L)
	{
		object o = null;
		try
		{
			// Read-only from Lua, following the same pattern as get_m_tmpText.
			o = LuaInterface.ToLua.ToObject(L, 1);
			CardCollectMesh obj = (CardCollectMesh)o;
			UnityEngine.GameObject ret = obj.CardFlash_Blue;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index CardFlash_Blue on a nil value" : e.Message);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_CardFull_Frame(IntPtr L)
	{
		object o = null;
		try
		{
			// Read-only from Lua, following the same pattern as get_m_tmpText.
			o = LuaInterface.ToLua.ToObject(L, 1);
			CardCollectMesh obj = (CardCollectMesh)o;
			UnityEngine.GameObject ret = obj.CardFull_Frame;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index CardFull_Frame on a nil value" : e.Message);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_CardNumBackFrame(IntPtr L)
	{
		object o = null;
		try
		{
			// Read-only from Lua, following the same pattern as get_m_tmpText.
			o = LuaInterface.ToLua.ToObject(L, 1);
			CardCollectMesh obj = (CardCollectMesh)o;
			UnityEngine.GameObject ret = obj.CardNumBackFrame;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index CardNumBackFrame on a nil value" : e.Message);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_CardAppear(IntPtr L)
	{
		object o = null;
		try
		{
			// Read-only from Lua, following the same pattern as get_m_tmpText.
			o = LuaInterface.ToLua.ToObject(L, 1);
			CardCollectMesh obj = (CardCollectMesh)o;
			UnityEngine.GameObject ret = obj.CardAppear;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index CardAppear on a nil value" : e.Message);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_CardDrag(IntPtr L)
	{
		object o = null;
		try
		{
			// Read-only from Lua, following the same pattern as get_m_tmpText.
			o = LuaInterface.ToLua.ToObject(L, 1);
			CardCollectMesh obj = (CardCollectMesh)o;
			UnityEngine.GameObject ret = obj.CardDrag;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index CardDrag on a nil value" : e.Message);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_FullFrameShow(IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			CardCollectMesh obj = (CardCollectMesh)o;
			bool ret = obj.FullFrameShow;
			// Booleans are pushed as native Lua booleans, not as wrapped objects.
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index FullFrameShow on a nil value" : e.Message);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_MultibackShow(IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			CardCollectMesh obj = (CardCollectMesh)o;
			bool ret = obj.MultibackShow;
			// Pushed as a native Lua boolean, the same as FullFrameShow.
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index MultibackShow on a nil value" : e.Message);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Exhaust(IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			CardCollectMesh obj = (CardCollectMesh)o;
			bool ret = obj.Exhaust;
			// Pushed as a native Lua boolean, the same as FullFrameShow.
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Exhaust on a nil value" : e.Message);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_CardState(IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			CardCollectMesh obj = (CardCollectMesh)o;
			ECardState ret = obj.CardState;
			// The ECardState enum value goes through ToLua.Push, so Lua receives it in whatever
			// form ToLua uses for that enum, not as a plain number.
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index CardState on a nil value" : e.Message);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_s_drag_effect_path(IntPtr L)
	{
		try
		{
			// Slot 2 holds the value being assigned. For this static field, slot 1 is not read.
			// CheckString raises a Lua error if the value is not a string.
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			CardCollectMesh.s_drag_effect_path = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_m_tmpText(IntPtr L)
	{
		object o = null;
		try
		{
			// In the instance setters, slot 1 is the receiver and slot 2 is the new value.
			o = LuaInterface.ToLua.ToObject(L, 1);
			CardCollectMesh obj = (CardCollectMesh)o;
			// CheckUnityObject checks that the value is a TextMeshPro before it is stored. A value
			// of the wrong type raises a Lua error and the field is left unchanged.
			TMPro.TextMeshPro arg0 = (TMPro.TextMeshPro)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(TMPro.TextMeshPro));
			obj.m_tmpText = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index m_tmpText on a nil value" : e.Message);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_CardBack(IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			CardCollectMesh obj = (CardCollectMesh)o;
			// The new value must be a GameObject, checked by CheckUnityObject. If it is not, the
			// field keeps its old value.
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			obj.CardBack = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index CardBack on a nil value" : e.Message);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_MutiBack(IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			CardCollectMesh obj = (CardCollectMesh)o;
			// The new value must be a GameObject, checked by CheckUnityObject before it is stored
			// in MutiBack.
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			obj.MutiBack = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index MutiBack on a nil value" : e.Message);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_CardGoldFrame(IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			CardCollectMesh obj = (CardCollectMesh)o;
			// The new value must be a GameObject, checked by CheckUnityObject before it is stored
			// in CardGoldFrame.
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			obj.CardGoldFrame = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index CardGoldFrame on a nil value" : e.Message);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_CardSilverFrame(IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			CardCollectMesh obj = (CardCollectMesh)o;
			// The new value must be a GameObject, checked by CheckUnityObject before it is stored
			// in CardSilverFrame.
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			obj.CardSilverFrame = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index CardSilverFrame on a nil value" : e.Message);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_FullFrameShow(IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			CardCollectMesh obj = (CardCollectMesh)o;
			// luaL_checkboolean accepts only a boolean in slot 2. Numbers or nil raise a Lua error
			// before the field is written.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.FullFrameShow = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index FullFrameShow on a nil value" : e.Message);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_MultibackShow(IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			CardCollectMesh obj = (CardCollectMesh)o;
			// Only a boolean is accepted, the same as in set_FullFrameShow.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.MultibackShow = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index MultibackShow on a nil value" : e.Message);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_Exhaust(IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			CardCollectMesh obj = (CardCollectMesh)o;
			// Only a boolean is accepted, the same as in set_FullFrameShow.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.Exhaust = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Exhaust on a nil value" : e.Message);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_CardState(IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			CardCollectMesh obj = (CardCollectMesh)o;
			// CheckObject requires the value in slot 2 to convert to ECardState. Any other value
			// raises a Lua error before CardState is assigned.
			ECardState arg0 = (ECardState)LuaInterface.ToLua.CheckObject(L, 2, typeof(ECardState));
			obj.CardState = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index CardState on a nil value" : e.Message);
		}
	}
}
