/*
 * Exposes a CharacterMgr instance's methods to Lua scripts through the ToLua binding layer,
 * covering character and card creation, lookup and removal, plus its two gid properties. Register
 * is called while a LuaState is being set up, and it records each static callback under a Lua name
 * between BeginClass and EndClass. After that, each Lua call arrives in one of these callbacks
 * with only the Lua stack pointer. Each callback reads its arguments from stack slot 1 upward,
 * where slot 1 is the CharacterMgr itself for instance calls. It then calls the matching
 * CharacterMgr method, pushes any result, and returns how many values it pushed. Overloaded
 * methods are picked by argument count and runtime type checks, and a C# exception is turned into
 * a Lua error instead of being allowed to leave the callback.
 */
using System;
using LuaInterface;
using UnityEngine;

/// <summary>
/// Holds no state of its own; each callback works only on the Lua stack it is handed and on the
/// CharacterMgr found in slot 1.
/// </summary>
public class CharacterMgrWrap
{
	public CharacterMgrWrap()
	{
	}

	/// <summary>
	/// Registers CharacterMgr as a Lua class with Singleton&lt;CharacterMgr&gt; given as its base
	/// type. Every RegFunction and RegVar call must sit between BeginClass and EndClass, because
	/// they attach to whichever class is currently open on L.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(CharacterMgr), typeof(Singleton<CharacterMgr>), null);
		L.RegFunction("CreateHero", CharacterMgrWrap.CreateHero);
		L.RegFunction("CreateNormalCard", CharacterMgrWrap.CreateNormalCard);
		L.RegFunction("CreateBanPickCard", CharacterMgrWrap.CreateBanPickCard);
		L.RegFunction("CreateCollectCard", CharacterMgrWrap.CreateCollectCard);
		L.RegFunction("RemoveCollectCard", CharacterMgrWrap.RemoveCollectCard);
		L.RegFunction("CreateDeriCard", CharacterMgrWrap.CreateDeriCard);
		L.RegFunction("CreateDisplayCard", CharacterMgrWrap.CreateDisplayCard);
		L.RegFunction("CreateDungeonsCard", CharacterMgrWrap.CreateDungeonsCard);
		L.RegFunction("CreateCardMonster", CharacterMgrWrap.CreateCardMonster);
		L.RegFunction("EditorCreateMonster", CharacterMgrWrap.EditorCreateMonster);
		L.RegFunction("CreateBigHero", CharacterMgrWrap.CreateBigHero);
		L.RegFunction("GetBigHero", CharacterMgrWrap.GetBigHero);
		L.RegFunction("CreateBookHero", CharacterMgrWrap.CreateBookHero);
		L.RegFunction("GetCharacterGameObject", CharacterMgrWrap.GetCharacterGameObject);
		L.RegFunction("GetDungeonsCard", CharacterMgrWrap.GetDungeonsCard);
		L.RegFunction("RemoveCharacter", CharacterMgrWrap.RemoveCharacter);
		L.RegFunction("RemoveDispay", CharacterMgrWrap.RemoveDispay);
		L.RegFunction("RemoveDungeonsCard", CharacterMgrWrap.RemoveDungeonsCard);
		L.RegFunction("RemoveAllCharacter", CharacterMgrWrap.RemoveAllCharacter);
		L.RegFunction("ClearAll", CharacterMgrWrap.ClearAll);
		L.RegFunction("CreateItem", CharacterMgrWrap.CreateItem);
		L.RegFunction("PlayEmotion", CharacterMgrWrap.PlayEmotion);
		L.RegFunction("ShowBigHero", CharacterMgrWrap.ShowBigHero);
		// CharacterMgr.New() in Lua maps to _CreateCharacterMgr. __tostring uses ToLua's shared
		// handler, so printing an instance in Lua shows the C# object's string form.
		L.RegFunction("New", CharacterMgrWrap._CreateCharacterMgr);
		L.RegFunction("__tostring", ToLua.op_ToString);
		// MyGid and EnemyGid become Lua fields backed by getter and setter callbacks, so reading
		// or assigning them in Lua runs the get_ and set_ methods at the end of this class.
		L.RegVar("MyGid", CharacterMgrWrap.get_MyGid, CharacterMgrWrap.set_MyGid);
		L.RegVar("EnemyGid", CharacterMgrWrap.get_EnemyGid, CharacterMgrWrap.set_EnemyGid);
		L.EndClass();
	}

	/// <summary>
	/// Backs CharacterMgr.New from Lua. Only a call with no arguments builds a CharacterMgr with
	/// new, pushes it, and returns 1 to report one result; any argument count falls to luaL_throw.
	/// MonoPInvokeCallback, carried by every callback here, marks a static method that native Lua
	/// code calls through a LuaCSFunction pointer, which ahead-of-time Unity builds require.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateCharacterMgr(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 0)
			{
				CharacterMgr o = new CharacterMgr();
				ToLua.PushObject(L, o);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to ctor method: CharacterMgr.New");
			}
		}
		catch (Exception e)
		{
			// Catching here stops a C# exception from unwinding through the native Lua frames;
			// toluaL_exception hands it to Lua as an error instead.
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Two overloads share four arguments: the manager, a card id, a camp, and either an
	/// Action&lt;int&gt; callback or an LCCB owner. The type in slot 4 therefore decides which
	/// CharacterMgr.CreateHero runs. The Action&lt;int&gt; check runs first, so it wins if a value
	/// passes both checks. A call of any other shape ends in luaL_throw.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CreateHero(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 4 && TypeChecker.CheckTypes(L, 1, typeof(CharacterMgr), typeof(int), typeof(uint), typeof(Action<int>)))
			{
				CharacterMgr characterMgr = (CharacterMgr)ToLua.ToObject(L, 1);
				// lua_tonumber yields a double, and the casts truncate toward zero, so a Lua value
				// of 3.7 reaches CreateHero as card id 3.
				int cardId = (int)LuaDLL.lua_tonumber(L, 2);
				uint camp = (uint)LuaDLL.lua_tonumber(L, 3);
				Action<int> iniNameAction = null;
				LuaTypes luaTypes = LuaDLL.lua_type(L, 4);
				// A Lua function cannot be cast to a delegate directly, so it is wrapped through
				// DelegateFactory into an Action<int> that calls back into Lua. Any other value is
				// taken from ToObject and cast as it is.
				if (luaTypes != LuaTypes.LUA_TFUNCTION)
				{
					iniNameAction = (Action<int>)ToLua.ToObject(L, 4);
				}
				else
				{
					LuaFunction func = ToLua.ToLuaFunction(L, 4);
					iniNameAction = (DelegateFactory.CreateDelegate(typeof(Action<int>), func) as Action<int>);
				}
				GameObject o = characterMgr.CreateHero(cardId, camp, iniNameAction);
				// The GameObject goes back to Lua as userdata, and returning 1 tells Lua that one
				// value was pushed.
				ToLua.Push(L, o);
				result = 1;
			}
			else if (num == 4 && TypeChecker.CheckTypes(L, 1, typeof(CharacterMgr), typeof(int), typeof(uint), typeof(LCCB)))
			{
				CharacterMgr characterMgr2 = (CharacterMgr)ToLua.ToObject(L, 1);
				int cardId2 = (int)LuaDLL.lua_tonumber(L, 2);
				uint camp2 = (uint)LuaDLL.lua_tonumber(L, 3);
				LCCB owner = (LCCB)ToLua.ToObject(L, 4);
				GameObject o2 = characterMgr2.CreateHero(cardId2, camp2, owner);
				ToLua.Push(L, o2);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: CharacterMgr.CreateHero");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Uses the same overload pattern as CreateHero, with an extra boolean at slot 4 passed as
	/// smartHide. Slot 5 carries either the name callback or the LCCB owner, and the callback is
	/// tried first.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CreateNormalCard(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 5 && TypeChecker.CheckTypes(L, 1, typeof(CharacterMgr), typeof(int), typeof(uint), typeof(bool), typeof(Action<int>)))
			{
				CharacterMgr characterMgr = (CharacterMgr)ToLua.ToObject(L, 1);
				int cardId = (int)LuaDLL.lua_tonumber(L, 2);
				uint camp = (uint)LuaDLL.lua_tonumber(L, 3);
				bool smartHide = LuaDLL.lua_toboolean(L, 4);
				Action<int> iniNameAction = null;
				LuaTypes luaTypes = LuaDLL.lua_type(L, 5);
				if (luaTypes != LuaTypes.LUA_TFUNCTION)
				{
					iniNameAction = (Action<int>)ToLua.ToObject(L, 5);
				}
				else
				{
					LuaFunction func = ToLua.ToLuaFunction(L, 5);
					iniNameAction = (DelegateFactory.CreateDelegate(typeof(Action<int>), func) as Action<int>);
				}
				GameObject o = characterMgr.CreateNormalCard(cardId, camp, smartHide, iniNameAction);
				ToLua.Push(L, o);
				result = 1;
			}
			else if (num == 5 && TypeChecker.CheckTypes(L, 1, typeof(CharacterMgr), typeof(int), typeof(uint), typeof(bool), typeof(LCCB)))
			{
				CharacterMgr characterMgr2 = (CharacterMgr)ToLua.ToObject(L, 1);
				int cardId2 = (int)LuaDLL.lua_tonumber(L, 2);
				uint camp2 = (uint)LuaDLL.lua_tonumber(L, 3);
				bool smartHide2 = LuaDLL.lua_toboolean(L, 4);
				LCCB owner = (LCCB)ToLua.ToObject(L, 5);
				GameObject o2 = characterMgr2.CreateNormalCard(cardId2, camp2, smartHide2, owner);
				ToLua.Push(L, o2);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: CharacterMgr.CreateNormalCard");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Same overload pattern again, but slot 4 is an EBanPickState. The cast from ToObject's result
	/// unboxes, so the slot must hold an actual EBanPickState value. A mismatch throws
	/// InvalidCastException, which the catch reports to Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CreateBanPickCard(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 5 && TypeChecker.CheckTypes(L, 1, typeof(CharacterMgr), typeof(int), typeof(uint), typeof(EBanPickState), typeof(Action<int>)))
			{
				CharacterMgr characterMgr = (CharacterMgr)ToLua.ToObject(L, 1);
				int cardId = (int)LuaDLL.lua_tonumber(L, 2);
				uint camp = (uint)LuaDLL.lua_tonumber(L, 3);
				EBanPickState banPickState = (EBanPickState)ToLua.ToObject(L, 4);
				Action<int> iniNameAction = null;
				LuaTypes luaTypes = LuaDLL.lua_type(L, 5);
				if (luaTypes != LuaTypes.LUA_TFUNCTION)
				{
					iniNameAction = (Action<int>)ToLua.ToObject(L, 5);
				}
				else
				{
					LuaFunction func = ToLua.ToLuaFunction(L, 5);
					iniNameAction = (DelegateFactory.CreateDelegate(typeof(Action<int>), func) as Action<int>);
				}
				GameObject o = characterMgr.CreateBanPickCard(cardId, camp, banPickState, iniNameAction);
				ToLua.Push(L, o);
				result = 1;
			}
			else if (num == 5 && TypeChecker.CheckTypes(L, 1, typeof(CharacterMgr), typeof(int), typeof(uint), typeof(EBanPickState), typeof(LCCB)))
			{
				CharacterMgr characterMgr2 = (CharacterMgr)ToLua.ToObject(L, 1);
				int cardId2 = (int)LuaDLL.lua_tonumber(L, 2);
				uint camp2 = (uint)LuaDLL.lua_tonumber(L, 3);
				EBanPickState banPickState2 = (EBanPickState)ToLua.ToObject(L, 4);
				LCCB owner = (LCCB)ToLua.ToObject(L, 5);
				GameObject o2 = characterMgr2.CreateBanPickCard(cardId2, camp2, banPickState2, owner);
				ToLua.Push(L, o2);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: CharacterMgr.CreateBanPickCard");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Has a single signature, so it uses the Check* helpers, which raise a Lua error on a wrong
	/// count or type instead of selecting an overload. Exactly five values are required in this
	/// order: manager, camp, LCCB owner, name callback and showEnergy flag.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CreateCollectCard(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 5);
			CharacterMgr characterMgr = (CharacterMgr)ToLua.CheckObject(L, 1, typeof(CharacterMgr));
			uint camp = (uint)LuaDLL.luaL_checknumber(L, 2);
			LCCB owner = (LCCB)ToLua.CheckObject(L, 3, typeof(LCCB));
			Action<int> iniNameAction = null;
			LuaTypes luaTypes = LuaDLL.lua_type(L, 4);
			if (luaTypes != LuaTypes.LUA_TFUNCTION)
			{
				// When slot 4 is not a Lua function, CheckObject requires it to already be an
				// Action<int> known to ToLua.
				iniNameAction = (Action<int>)ToLua.CheckObject(L, 4, typeof(Action<int>));
			}
			else
			{
				LuaFunction func = ToLua.ToLuaFunction(L, 4);
				iniNameAction = (DelegateFactory.CreateDelegate(typeof(Action<int>), func) as Action<int>);
			}
			// luaL_checkboolean rejects non-boolean values, whereas the overloaded wrappers read
			// their flags with lua_toboolean after CheckTypes.
			bool showEnergy = LuaDLL.luaL_checkboolean(L, 5);
			GameObject o = characterMgr.CreateCollectCard(camp, owner, iniNameAction, showEnergy);
			ToLua.Push(L, o);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Takes the manager and a GameObject checked with CheckUnityObject, such as one returned to
	/// Lua by CreateCollectCard. It pushes nothing back, so it returns 0.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RemoveCollectCard(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CharacterMgr characterMgr = (CharacterMgr)ToLua.CheckObject(L, 1, typeof(CharacterMgr));
			GameObject card = (GameObject)ToLua.CheckUnityObject(L, 2, typeof(GameObject));
			characterMgr.RemoveCollectCard(card);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Takes exactly the manager, a camp and an LCCB owner, with no card id, and returns the
	/// created GameObject.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CreateDeriCard(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			CharacterMgr characterMgr = (CharacterMgr)ToLua.CheckObject(L, 1, typeof(CharacterMgr));
			uint camp = (uint)LuaDLL.luaL_checknumber(L, 2);
			LCCB owner = (LCCB)ToLua.CheckObject(L, 3, typeof(LCCB));
			GameObject o = characterMgr.CreateDeriCard(camp, owner);
			ToLua.Push(L, o);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Single-signature creation from a card id, a camp and an LCCB owner; any other count or type
	/// raises a Lua error from the Check* helpers.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CreateDisplayCard(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 4);
			CharacterMgr characterMgr = (CharacterMgr)ToLua.CheckObject(L, 1, typeof(CharacterMgr));
			int cardId = (int)LuaDLL.luaL_checknumber(L, 2);
			uint camp = (uint)LuaDLL.luaL_checknumber(L, 3);
			LCCB owner = (LCCB)ToLua.CheckObject(L, 4, typeof(LCCB));
			GameObject o = characterMgr.CreateDisplayCard(cardId, camp, owner);
			ToLua.Push(L, o);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Requires all seven values. Slots 5 and 7 must be Lua tables and slot 6 a Lua function, and
	/// they are passed on as LuaTable and LuaFunction references without being converted to C#
	/// types.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CreateDungeonsCard(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 7);
			CharacterMgr characterMgr = (CharacterMgr)ToLua.CheckObject(L, 1, typeof(CharacterMgr));
			int cardId = (int)LuaDLL.luaL_checknumber(L, 2);
			uint camp = (uint)LuaDLL.luaL_checknumber(L, 3);
			LCCB owner = (LCCB)ToLua.CheckObject(L, 4, typeof(LCCB));
			LuaTable parm = ToLua.CheckLuaTable(L, 5);
			LuaFunction func = ToLua.CheckLuaFunction(L, 6);
			LuaTable defendParm = ToLua.CheckLuaTable(L, 7);
			GameObject o = characterMgr.CreateDungeonsCard(cardId, camp, owner, parm, func, defendParm);
			ToLua.Push(L, o);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Overloaded like CreateHero, but with a second int (spawnId) in slot 3 and the camp moved to
	/// slot 4. Slot 5 holds the callback or the LCCB owner, and the callback form is checked first.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CreateCardMonster(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 5 && TypeChecker.CheckTypes(L, 1, typeof(CharacterMgr), typeof(int), typeof(int), typeof(uint), typeof(Action<int>)))
			{
				CharacterMgr characterMgr = (CharacterMgr)ToLua.ToObject(L, 1);
				int cardId = (int)LuaDLL.lua_tonumber(L, 2);
				int spawnId = (int)LuaDLL.lua_tonumber(L, 3);
				uint camp = (uint)LuaDLL.lua_tonumber(L, 4);
				Action<int> iniNameAction = null;
				LuaTypes luaTypes = LuaDLL.lua_type(L, 5);
				if (luaTypes != LuaTypes.LUA_TFUNCTION)
				{
					iniNameAction = (Action<int>)ToLua.ToObject(L, 5);
				}
				else
				{
					LuaFunction func = ToLua.ToLuaFunction(L, 5);
					iniNameAction = (DelegateFactory.CreateDelegate(typeof(Action<int>), func) as Action<int>);
				}
				GameObject o = characterMgr.CreateCardMonster(cardId, spawnId, camp, iniNameAction);
				ToLua.Push(L, o);
				result = 1;
			}
			else if (num == 5 && TypeChecker.CheckTypes(L, 1, typeof(CharacterMgr), typeof(int), typeof(int), typeof(uint), typeof(LCCB)))
			{
				CharacterMgr characterMgr2 = (CharacterMgr)ToLua.ToObject(L, 1);
				int cardId2 = (int)LuaDLL.lua_tonumber(L, 2);
				int spawnId2 = (int)LuaDLL.lua_tonumber(L, 3);
				uint camp2 = (uint)LuaDLL.lua_tonumber(L, 4);
				LCCB owner = (LCCB)ToLua.ToObject(L, 5);
				GameObject o2 = characterMgr2.CreateCardMonster(cardId2, spawnId2, camp2, owner);
				ToLua.Push(L, o2);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: CharacterMgr.CreateCardMonster");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Single-signature call that takes only a card id and a camp, with no owner or callback.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int EditorCreateMonster(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			CharacterMgr characterMgr = (CharacterMgr)ToLua.CheckObject(L, 1, typeof(CharacterMgr));
			int cardId = (int)LuaDLL.luaL_checknumber(L, 2);
			uint camp = (uint)LuaDLL.luaL_checknumber(L, 3);
			GameObject o = characterMgr.EditorCreateMonster(cardId, camp);
			ToLua.Push(L, o);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Overload pair like CreateHero's but without a card id: slot 2 is the camp and slot 3 is the
	/// callback or owner, tested in that order.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CreateBigHero(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 3 && TypeChecker.CheckTypes(L, 1, typeof(CharacterMgr), typeof(uint), typeof(Action<int>)))
			{
				CharacterMgr characterMgr = (CharacterMgr)ToLua.ToObject(L, 1);
				uint camp = (uint)LuaDLL.lua_tonumber(L, 2);
				Action<int> iniNameAction = null;
				LuaTypes luaTypes = LuaDLL.lua_type(L, 3);
				if (luaTypes != LuaTypes.LUA_TFUNCTION)
				{
					iniNameAction = (Action<int>)ToLua.ToObject(L, 3);
				}
				else
				{
					LuaFunction func = ToLua.ToLuaFunction(L, 3);
					iniNameAction = (DelegateFactory.CreateDelegate(typeof(Action<int>), func) as Action<int>);
				}
				GameObject o = characterMgr.CreateBigHero(camp, iniNameAction);
				ToLua.Push(L, o);
				result = 1;
			}
			else if (num == 3 && TypeChecker.CheckTypes(L, 1, typeof(CharacterMgr), typeof(uint), typeof(LCCB)))
			{
				CharacterMgr characterMgr2 = (CharacterMgr)ToLua.ToObject(L, 1);
				uint camp2 = (uint)LuaDLL.lua_tonumber(L, 2);
				LCCB owner = (LCCB)ToLua.ToObject(L, 3);
				GameObject o2 = characterMgr2.CreateBigHero(camp2, owner);
				ToLua.Push(L, o2);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: CharacterMgr.CreateBigHero");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Takes only the manager and pushes the BigHero that GetBigHero returns as its single result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetBigHero(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CharacterMgr characterMgr = (CharacterMgr)ToLua.CheckObject(L, 1, typeof(CharacterMgr));
			BigHero bigHero = characterMgr.GetBigHero();
			ToLua.Push(L, bigHero);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Mirrors CreateBigHero's two overloads, dispatching on slot 3 in the same order: callback
	/// first, then LCCB owner.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CreateBookHero(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 3 && TypeChecker.CheckTypes(L, 1, typeof(CharacterMgr), typeof(uint), typeof(Action<int>)))
			{
				CharacterMgr characterMgr = (CharacterMgr)ToLua.ToObject(L, 1);
				uint camp = (uint)LuaDLL.lua_tonumber(L, 2);
				Action<int> iniNameAction = null;
				LuaTypes luaTypes = LuaDLL.lua_type(L, 3);
				if (luaTypes != LuaTypes.LUA_TFUNCTION)
				{
					iniNameAction = (Action<int>)ToLua.ToObject(L, 3);
				}
				else
				{
					LuaFunction func = ToLua.ToLuaFunction(L, 3);
					iniNameAction = (DelegateFactory.CreateDelegate(typeof(Action<int>), func) as Action<int>);
				}
				GameObject o = characterMgr.CreateBookHero(camp, iniNameAction);
				ToLua.Push(L, o);
				result = 1;
			}
			else if (num == 3 && TypeChecker.CheckTypes(L, 1, typeof(CharacterMgr), typeof(uint), typeof(LCCB)))
			{
				CharacterMgr characterMgr2 = (CharacterMgr)ToLua.ToObject(L, 1);
				uint camp2 = (uint)LuaDLL.lua_tonumber(L, 2);
				LCCB owner = (LCCB)ToLua.ToObject(L, 3);
				GameObject o2 = characterMgr2.CreateBookHero(camp2, owner);
				ToLua.Push(L, o2);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: CharacterMgr.CreateBookHero");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Looks up a character's GameObject by gid and pushes it as the one result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetCharacterGameObject(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CharacterMgr characterMgr = (CharacterMgr)ToLua.CheckObject(L, 1, typeof(CharacterMgr));
			// The double from luaL_checknumber is cast to uint here, while the Remove wrappers
			// below convert their gid to int, to match the parameter type of each CharacterMgr
			// method.
			uint gid = (uint)LuaDLL.luaL_checknumber(L, 2);
			GameObject characterGameObject = characterMgr.GetCharacterGameObject(gid);
			ToLua.Push(L, characterGameObject);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetDungeonsCard(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CharacterMgr characterMgr = (CharacterMgr)ToLua.CheckObject(L, 1, typeof(CharacterMgr));
			uint gid = (uint)LuaDLL.luaL_checknumber(L, 2);
			GameObject dungeonsCard = characterMgr.GetDungeonsCard(gid);
			ToLua.Push(L, dungeonsCard);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Takes the manager and a gid, calls RemoveCharacter, and pushes nothing, so it returns 0;
	/// RemoveDispay and RemoveDungeonsCard below follow the same steps.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RemoveCharacter(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CharacterMgr characterMgr = (CharacterMgr)ToLua.CheckObject(L, 1, typeof(CharacterMgr));
			int gid = (int)LuaDLL.luaL_checknumber(L, 2);
			characterMgr.RemoveCharacter(gid);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Same two-argument shape as RemoveCharacter, forwarding the int gid to RemoveDispay.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RemoveDispay(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CharacterMgr characterMgr = (CharacterMgr)ToLua.CheckObject(L, 1, typeof(CharacterMgr));
			int gid = (int)LuaDLL.luaL_checknumber(L, 2);
			characterMgr.RemoveDispay(gid);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Same two-argument shape, forwarding the int gid to RemoveDungeonsCard.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RemoveDungeonsCard(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CharacterMgr characterMgr = (CharacterMgr)ToLua.CheckObject(L, 1, typeof(CharacterMgr));
			int gid = (int)LuaDLL.luaL_checknumber(L, 2);
			characterMgr.RemoveDungeonsCard(gid);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Takes only the manager, so calling it in Lua with any extra value raises an argument-count
	/// error before anything is removed.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RemoveAllCharacter(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CharacterMgr characterMgr = (CharacterMgr)ToLua.CheckObject(L, 1, typeof(CharacterMgr));
			characterMgr.RemoveAllCharacter();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Takes only the manager and forwards to ClearAll, returning no values.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ClearAll(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CharacterMgr characterMgr = (CharacterMgr)ToLua.CheckObject(L, 1, typeof(CharacterMgr));
			characterMgr.ClearAll();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Dispatches on slot 2. A string selects CreateItem(path, prefix, owner) and a number selects
	/// CreateItem(camp, prefix, owner), and both require a string prefix in slot 3 and an LCCB in
	/// slot 4. The string form is tested first, so it wins if a value passes both checks.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CreateItem(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 4 && TypeChecker.CheckTypes(L, 1, typeof(CharacterMgr), typeof(string), typeof(string), typeof(LCCB)))
			{
				CharacterMgr characterMgr = (CharacterMgr)ToLua.ToObject(L, 1);
				string path = ToLua.ToString(L, 2);
				string prefix = ToLua.ToString(L, 3);
				LCCB owner = (LCCB)ToLua.ToObject(L, 4);
				GameObject o = characterMgr.CreateItem(path, prefix, owner);
				ToLua.Push(L, o);
				result = 1;
			}
			else if (num == 4 && TypeChecker.CheckTypes(L, 1, typeof(CharacterMgr), typeof(uint), typeof(string), typeof(LCCB)))
			{
				CharacterMgr characterMgr2 = (CharacterMgr)ToLua.ToObject(L, 1);
				uint camp = (uint)LuaDLL.lua_tonumber(L, 2);
				string prefix2 = ToLua.ToString(L, 3);
				LCCB owner2 = (LCCB)ToLua.ToObject(L, 4);
				GameObject o2 = characterMgr2.CreateItem(camp, prefix2, owner2);
				ToLua.Push(L, o2);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: CharacterMgr.CreateItem");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Forwards a message string from slot 2 and a camp from slot 3 to PlayEmotion. Exactly three
	/// values are required, and nothing is returned.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int PlayEmotion(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			CharacterMgr characterMgr = (CharacterMgr)ToLua.CheckObject(L, 1, typeof(CharacterMgr));
			string message = ToLua.CheckString(L, 2);
			uint camp = (uint)LuaDLL.luaL_checknumber(L, 3);
			characterMgr.PlayEmotion(message, camp);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Takes only the manager and calls ShowBigHero, returning no values.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ShowBigHero(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CharacterMgr characterMgr = (CharacterMgr)ToLua.CheckObject(L, 1, typeof(CharacterMgr));
			characterMgr.ShowBigHero();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Property getter in which slot 1 is the instance being indexed. If it is nil, obj stays null,
	/// the cast yields null and reading MyGid throws NullReferenceException. The catch then reports
	/// "attempt to index MyGid on a nil value" in place of the exception text. A non-null obj keeps
	/// e.Message.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_MyGid(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			CharacterMgr characterMgr = (CharacterMgr)obj;
			int myGid = characterMgr.MyGid;
			LuaDLL.lua_pushinteger(L, myGid);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index MyGid on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Same as get_MyGid but for EnemyGid, pushed as a Lua integer, with the same nil-instance
	/// message handling.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_EnemyGid(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			CharacterMgr characterMgr = (CharacterMgr)obj;
			int enemyGid = characterMgr.EnemyGid;
			LuaDLL.lua_pushinteger(L, enemyGid);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index EnemyGid on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Property setter where Lua passes the instance in slot 1 and the assigned value in slot 2.
	/// luaL_checknumber rejects a non-number, and the double is truncated to int, so assigning 12.9
	/// stores 12. Nothing is pushed, so it returns 0.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_MyGid(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			CharacterMgr characterMgr = (CharacterMgr)obj;
			int myGid = (int)LuaDLL.luaL_checknumber(L, 2);
			characterMgr.MyGid = myGid;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index MyGid on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Same as set_MyGid but for EnemyGid. A nil instance gives the "attempt to index EnemyGid on a
	/// nil value" message after the null cast fails on assignment.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_EnemyGid(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			CharacterMgr characterMgr = (CharacterMgr)obj;
			int enemyGid = (int)LuaDLL.luaL_checknumber(L, 2);
			characterMgr.EnemyGid = enemyGid;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index EnemyGid on a nil value");
		}
		return result;
	}
}
