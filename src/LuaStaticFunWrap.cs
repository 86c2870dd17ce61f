/// <summary>
/// Exposes the static helpers of LuaStaticFun to Lua, plus a no-argument New constructor. The class
/// entry uses typeof(object) as its base, not a singleton type. The three helpers are static, so
/// none of them reads an instance from the stack. Lua calls them with dot syntax, and their
/// arguments start at slot 1. Each returns one value: a path string, or a LuaByteBuffer loaded from
/// a given string. Exceptions become Lua errors through toluaL_exception.
/// </summary>
public class LuaStaticFunWrap
	{
		public LuaStaticFunWrap()
		{
		}


		public static void Register(LuaInterface.LuaState L)
		{
            L.BeginClass(typeof(LuaStaticFun), typeof(object), null);
			L.RegFunction("GetPbPath", (LuaInterface.LuaCSFunction)GetPbPath);
			L.RegFunction("LoadPBBuffer", (LuaInterface.LuaCSFunction)LoadPBBuffer);
			L.RegFunction("LoadByteBuffer", (LuaInterface.LuaCSFunction)LoadByteBuffer);
			L.RegFunction("New", (LuaInterface.LuaCSFunction)_CreateLuaStaticFun);
			L.RegFunction("__tostring", (LuaInterface.LuaCSFunction)LuaInterface.ToLua.op_ToString);
			L.EndClass();
		}


		[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
		private static int _CreateLuaStaticFun(System.IntPtr L)
		{
			try
			{
				int num = LuaInterface.LuaDLL.lua_gettop(L);
				// As in the other wrappers, only a call with no arguments constructs an object.
				if (num == 0)
				{
					LuaStaticFun o = new LuaStaticFun();
					LuaInterface.ToLua.PushObject(L, o);
					return 1;
				}
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: LuaStaticFun.New");
			}
			catch (System.Exception e)
			{
				return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
			}
		}


		[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
		private static int GetPbPath(System.IntPtr L)
		{
			try
			{
				// Exactly zero arguments: LuaStaticFun.GetPbPath() passes, while colon syntax adds
				// the table as an argument and fails this check.
				LuaInterface.ToLua.CheckArgsCount(L, 0);
				string pbPath = LuaStaticFun.GetPbPath();
				LuaInterface.LuaDLL.lua_pushstring(L, pbPath);
				return 1;
			}
			catch (System.Exception e)
			{
				return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
			}
		}


		[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
		private static int LoadPBBuffer(System.IntPtr L)
		{
			try
			{
				LuaInterface.ToLua.CheckArgsCount(L, 1);
				// The path is in slot 1 because static calls carry no instance.
				string path = LuaInterface.ToLua.CheckString(L, 1);
				LuaInterface.LuaByteBuffer luaByteBuffer = LuaStaticFun.LoadPBBuffer(path);
				// The LuaByteBuffer overload of Push returns the loaded bytes to Lua as one value.
				LuaInterface.ToLua.Push(L, luaByteBuffer);
				return 1;
			}
			catch (System.Exception e)
			{
				return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
			}
		}


		[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
		private static int LoadByteBuffer(System.IntPtr L)
		{
			try
			{
				LuaInterface.ToLua.CheckArgsCount(L, 1);
				string text = LuaInterface.ToLua.CheckString(L, 1);
				// Same flow as LoadPBBuffer: one string in slot 1, and one buffer pushed back.
				LuaInterface.LuaByteBuffer luaByteBuffer = LuaStaticFun.LoadByteBuffer(text);
				LuaInterface.ToLua.Push(L, luaByteBuffer);
				return 1;
			}
			catch (System.Exception e)
			{
				return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
			}
		}
	}
