/// <summary>
/// Exposes LuaManager to Lua scripts through tolua. Register opens a class entry for LuaManager
/// with Singleton&lt;LuaManager&gt; as its base, binds each Lua-visible name to a static callback,
/// and then closes the entry. Each callback takes its arguments from the calling Lua stack and
/// checks their count and types. It then forwards them to the matching LuaManager member, pushes
/// any result, and returns the number of values it pushed. An exception raised while checking or
/// calling is turned into a Lua error by toluaL_exception, so it surfaces in the script instead of
/// unwinding through native Lua frames.
/// </summary>
public class LuaManagerWrap
	{
		/// <summary>
		/// Holds no state; everything Lua reaches is a static callback.
		/// </summary>
		public LuaManagerWrap()
		{
		}


		public static void Register(LuaInterface.LuaState L)
		{
            // BeginClass has to come before the RegFunction calls and EndClass after them, because
            // only names registered between the two become members of the LuaManager table seen by
            // Lua.
            L.BeginClass(typeof(LuaManager), typeof(Singleton<LuaManager>), null);
			L.RegFunction("GetLuaState", (LuaInterface.LuaCSFunction)GetLuaState);
			L.RegFunction("Init", (LuaInterface.LuaCSFunction)Init);
			L.RegFunction("GetLuaFunction", (LuaInterface.LuaCSFunction)GetLuaFunction);
			L.RegFunction("GetLuaTable", (LuaInterface.LuaCSFunction)GetLuaTable);
			L.RegFunction("GetIntValue", (LuaInterface.LuaCSFunction)GetIntValue);
			L.RegFunction("GetUInt64Value", (LuaInterface.LuaCSFunction)GetUInt64Value);
			L.RegFunction("DoFile", (LuaInterface.LuaCSFunction)DoFile);
			L.RegFunction("CallFunction", (LuaInterface.LuaCSFunction)CallFunction);
			L.RegFunction("GetFunction", (LuaInterface.LuaCSFunction)GetFunction);
			L.RegFunction("LuaGC", (LuaInterface.LuaCSFunction)LuaGC);
			L.RegFunction("Close", (LuaInterface.LuaCSFunction)Close);
			L.RegFunction("Update", (LuaInterface.LuaCSFunction)Update);
			// Lua code gets a fresh instance with LuaManager.New(). Instance methods are then
			// called with colon syntax, which puts that instance in stack slot 1 where every
			// callback below expects it.
			L.RegFunction("New", (LuaInterface.LuaCSFunction)_CreateLuaManager);
			// The shared tolua helper lets tostring and print render a LuaManager userdata as
			// text.
			L.RegFunction("__tostring", (LuaInterface.LuaCSFunction)LuaInterface.ToLua.op_ToString);
			L.EndClass();
		}


		[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
		private static int _CreateLuaManager(System.IntPtr L)
		{
			try
			{
				int num = LuaInterface.LuaDLL.lua_gettop(L);
				// Only a call with no arguments builds an object. For example, LuaManager.New(5)
				// leaves a stack top of 1 and falls through to luaL_throw.
				if (num == 0)
				{
					LuaManager o = new LuaManager();
					LuaInterface.ToLua.PushObject(L, o);
					// Returning 1 tells Lua that exactly one result, the new object, is on the
					// stack.
					return 1;
				}
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: LuaManager.New");
			}
			catch (System.Exception e)
			{
				// Reports the managed exception as a Lua error instead of letting it escape into
				// native code.
				return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
			}
		}


		[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
		private static int GetLuaState(System.IntPtr L)
		{
			try
			{
				// The only argument is the instance itself, so callers write mgr:GetLuaState(); a
				// dot call with no instance fails this count check.
				LuaInterface.ToLua.CheckArgsCount(L, 1);
				LuaManager luaManager = (LuaManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaManager));
				LuaInterface.LuaState luaState = luaManager.GetLuaState();
				LuaInterface.ToLua.PushObject(L, luaState);
				return 1;
			}
			catch (System.Exception e)
			{
				return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
			}
		}


		[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
		private static int Init(System.IntPtr L)
		{
			try
			{
				LuaInterface.ToLua.CheckArgsCount(L, 1);
				LuaManager luaManager = (LuaManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaManager));
				luaManager.Init();
				// Returns 0 because nothing is pushed, so the Lua call yields no values.
				return 0;
			}
			catch (System.Exception e)
			{
				return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
			}
		}


		[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
		private static int GetLuaFunction(System.IntPtr L)
		{
			try
			{
				// Expects three slots: the instance, a name string, and a flag read as a boolean
				// that is passed unchanged as GetLuaFunction's second parameter.
				LuaInterface.ToLua.CheckArgsCount(L, 3);
				LuaManager luaManager = (LuaManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaManager));
				string name = LuaInterface.ToLua.CheckString(L, 2);
				bool need = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
				LuaInterface.LuaFunction luaFunction = luaManager.GetLuaFunction(name, need);
				// The cast picks the Push overload for reference wrappers, which hands the
				// function object back to Lua as a single value.
				LuaInterface.ToLua.Push(L, (LuaInterface.LuaBaseRef)luaFunction);
				return 1;
			}
			catch (System.Exception e)
			{
				return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
			}
		}


		[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
		private static int GetLuaTable(System.IntPtr L)
		{
			try
			{
				LuaInterface.ToLua.CheckArgsCount(L, 3);
				LuaManager luaManager = (LuaManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaManager));
				string name = LuaInterface.ToLua.CheckString(L, 2);
				bool need = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
				LuaInterface.LuaTable luaTable = luaManager.GetLuaTable(name, need);
				// The table goes back through the same reference-wrapper Push overload used for
				// functions.
				LuaInterface.ToLua.Push(L, (LuaInterface.LuaBaseRef)luaTable);
				return 1;
			}
			catch (System.Exception e)
			{
				return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
			}
		}


		[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
		private static int GetIntValue(System.IntPtr L)
		{
			try
			{
				LuaInterface.ToLua.CheckArgsCount(L, 2);
				LuaManager luaManager = (LuaManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaManager));
				string text = LuaInterface.ToLua.CheckString(L, 2);
				int intValue = luaManager.GetIntValue(text);
				// The C# int result is pushed as a Lua integer value.
				LuaInterface.LuaDLL.lua_pushinteger(L, intValue);
				return 1;
			}
			catch (System.Exception e)
			{
				return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
			}
		}


		[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
		private static int GetUInt64Value(System.IntPtr L)
		{
			try
			{
				LuaInterface.ToLua.CheckArgsCount(L, 2);
				LuaManager luaManager = (LuaManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaManager));
				string text = LuaInterface.ToLua.CheckString(L, 2);
				ulong uint64Value = luaManager.GetUInt64Value(text);
				// tolua_pushuint64 is used instead of a plain number push because a double cannot
				// hold every ulong exactly. For example, 9007199254740993 would round to
				// 9007199254740992.
				LuaInterface.LuaDLL.tolua_pushuint64(L, uint64Value);
				return 1;
			}
			catch (System.Exception e)
			{
				return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
			}
		}


		[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
		private static int DoFile(System.IntPtr L)
		{
			try
			{
				LuaInterface.ToLua.CheckArgsCount(L, 2);
				LuaManager luaManager = (LuaManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaManager));
				string fileName = LuaInterface.ToLua.CheckString(L, 2);
				object[] array = luaManager.DoFile(fileName);
				// The whole object array is pushed as one Lua value rather than spread into
				// multiple returns, which is why the callback returns 1.
				LuaInterface.ToLua.Push(L, (System.Array)array);
				return 1;
			}
			catch (System.Exception e)
			{
				return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
			}
		}


		[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
		private static int CallFunction(System.IntPtr L)
		{
			try
			{
				// No fixed argument count is checked here: anything after the instance and the
				// name is forwarded. For example, mgr:CallFunction("f", 1, "a") has a top of 4, so
				// ToParamsObject reads 4 - 2 = 2 values starting at slot 3. With only the instance
				// and the name, the count is 0.
				int num = LuaInterface.LuaDLL.lua_gettop(L);
				LuaManager luaManager = (LuaManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaManager));
				string name = LuaInterface.ToLua.CheckString(L, 2);
				object[] arg = LuaInterface.ToLua.ToParamsObject(L, 3, num - 2);
				object[] array = luaManager.CallFunction(name, arg);
				// As with DoFile, the results arrive as one array value rather than as separate
				// Lua returns.
				LuaInterface.ToLua.Push(L, (System.Array)array);
				return 1;
			}
			catch (System.Exception e)
			{
				return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
			}
		}


		[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
		private static int GetFunction(System.IntPtr L)
		{
			try
			{
				LuaInterface.ToLua.CheckArgsCount(L, 2);
				LuaManager luaManager = (LuaManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaManager));
				string name = LuaInterface.ToLua.CheckString(L, 2);
				// Unlike GetLuaFunction, this takes only a name, so there is no boolean slot and
				// the argument count is 2.
				LuaInterface.LuaFunction function = luaManager.GetFunction(name);
				LuaInterface.ToLua.Push(L, (LuaInterface.LuaBaseRef)function);
				return 1;
			}
			catch (System.Exception e)
			{
				return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
			}
		}


		[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
		private static int LuaGC(System.IntPtr L)
		{
			try
			{
				LuaInterface.ToLua.CheckArgsCount(L, 1);
				LuaManager luaManager = (LuaManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaManager));
				// Takes no arguments beyond the instance and returns nothing to Lua.
				luaManager.LuaGC();
				return 0;
			}
			catch (System.Exception e)
			{
				return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
			}
		}


		[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
		private static int Close(System.IntPtr L)
		{
			try
			{
				LuaInterface.ToLua.CheckArgsCount(L, 1);
				LuaManager luaManager = (LuaManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaManager));
				// Close is forwarded directly. Lua code that calls it keeps holding the same
				// userdata afterwards.
				luaManager.Close();
				return 0;
			}
			catch (System.Exception e)
			{
				return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
			}
		}


		[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
		private static int Update(System.IntPtr L)
		{
			try
			{
				LuaInterface.ToLua.CheckArgsCount(L, 1);
				LuaManager luaManager = (LuaManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaManager));
				// Update is forwarded once per Lua call; any per-frame timing comes from whoever
				// calls it.
				luaManager.Update();
				return 0;
			}
			catch (System.Exception e)
			{
				return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
			}
		}
	}
