/// <summary>
/// Exposes LuaNet to Lua through tolua, covering server records, connecting, disconnecting, and
/// sending requests. Register binds each Lua name to a static callback between BeginClass and
/// EndClass. Each callback validates its stack arguments, forwards them to the LuaNet instance in
/// slot 1, and pushes at most one result. A server string in slot 2 identifies the target for most
/// calls. ConnectServer accepts its completion callback either as a Lua function, wrapped into a
/// System.Action through DelegateFactory, or as an existing Action userdata. Managed exceptions are
/// reported back as Lua errors by toluaL_exception.
/// </summary>
public class LuaNetWrap
	{
		public LuaNetWrap()
		{
		}


		public static void Register(LuaInterface.LuaState L)
		{
            // Names registered between BeginClass and EndClass become members of the LuaNet table,
            // and Singleton<LuaNet> is recorded as its base type.
            L.BeginClass(typeof(LuaNet), typeof(Singleton<LuaNet>), null);
			L.RegFunction("SaveServerInfo", (LuaInterface.LuaCSFunction)SaveServerInfo);
			L.RegFunction("RemoveServerInfo", (LuaInterface.LuaCSFunction)RemoveServerInfo);
			L.RegFunction("Connect", (LuaInterface.LuaCSFunction)Connect);
			L.RegFunction("ConnectServer", (LuaInterface.LuaCSFunction)ConnectServer);
			L.RegFunction("ConnectOk", (LuaInterface.LuaCSFunction)ConnectOk);
			L.RegFunction("DisConnection", (LuaInterface.LuaCSFunction)DisConnection);
			L.RegFunction("NotifyDisconnect", (LuaInterface.LuaCSFunction)NotifyDisconnect);
			L.RegFunction("NotifyDisconnectAll", (LuaInterface.LuaCSFunction)NotifyDisconnectAll);
			L.RegFunction("Request4Lua", (LuaInterface.LuaCSFunction)Request4Lua);
			L.RegFunction("SetCanSendMsg", (LuaInterface.LuaCSFunction)SetCanSendMsg);
			L.RegFunction("GetIPAndPort", (LuaInterface.LuaCSFunction)GetIPAndPort);
			L.RegFunction("New", (LuaInterface.LuaCSFunction)_CreateLuaNet);
			L.RegFunction("__tostring", (LuaInterface.LuaCSFunction)LuaInterface.ToLua.op_ToString);
			L.EndClass();
		}


		[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
		private static int _CreateLuaNet(System.IntPtr L)
		{
			try
			{
				int num = LuaInterface.LuaDLL.lua_gettop(L);
				// Only an empty argument list constructs. LuaNet.New("x") has a top of 1 and
				// raises the ctor error instead.
				if (num == 0)
				{
					LuaNet o = new LuaNet();
					LuaInterface.ToLua.PushObject(L, o);
					return 1;
				}
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: LuaNet.New");
			}
			catch (System.Exception e)
			{
				return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
			}
		}


		[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
		private static int SaveServerInfo(System.IntPtr L)
		{
			try
			{
				// Expects the instance plus four values: three strings followed by a number for
				// the port.
				LuaInterface.ToLua.CheckArgsCount(L, 5);
				LuaNet luaNet = (LuaNet)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaNet));
				string server = LuaInterface.ToLua.CheckString(L, 2);
				string name = LuaInterface.ToLua.CheckString(L, 3);
				string ip = LuaInterface.ToLua.CheckString(L, 4);
				// luaL_checknumber returns a double and the cast truncates toward zero, so 8080.7
				// becomes port 8080.
				int port = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
				luaNet.SaveServerInfo(server, name, ip, port);
				return 0;
			}
			catch (System.Exception e)
			{
				return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
			}
		}


		[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
		private static int RemoveServerInfo(System.IntPtr L)
		{
			try
			{
				LuaInterface.ToLua.CheckArgsCount(L, 2);
				LuaNet luaNet = (LuaNet)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaNet));
				string server = LuaInterface.ToLua.CheckString(L, 2);
				luaNet.RemoveServerInfo(server);
				return 0;
			}
			catch (System.Exception e)
			{
				return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
			}
		}


		[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
		private static int Connect(System.IntPtr L)
		{
			try
			{
				LuaInterface.ToLua.CheckArgsCount(L, 2);
				LuaNet luaNet = (LuaNet)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaNet));
				string server = LuaInterface.ToLua.CheckString(L, 2);
				// The boolean returned by Connect is handed straight back to Lua.
				bool b = luaNet.Connect(server);
				LuaInterface.LuaDLL.lua_pushboolean(L, b);
				return 1;
			}
			catch (System.Exception e)
			{
				return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
			}
		}


		[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
		private static int ConnectServer(System.IntPtr L)
		{
			try
			{
				LuaInterface.ToLua.CheckArgsCount(L, 3);
				LuaNet luaNet = (LuaNet)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaNet));
				string server = LuaInterface.ToLua.CheckString(L, 2);
				System.Action okHandle = null;
				LuaInterface.LuaTypes luaTypes = LuaInterface.LuaDLL.lua_type(L, 3);
				// Any value in slot 3 that is not a Lua function must be an object that
				// CheckObject accepts as a System.Action; otherwise CheckObject raises, and that
				// becomes a Lua error.
				if (luaTypes != LuaInterface.LuaTypes.LUA_TFUNCTION)
				{
					okHandle = (System.Action)LuaInterface.ToLua.CheckObject(L, 3, typeof(System.Action));
				}
				else
				{
					// A Lua function is first turned into a LuaFunction reference, and
					// DelegateFactory then builds a System.Action around it, so LuaNet can invoke
					// it like any other delegate.
					LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 3);
					// The as cast yields null, not an exception, if the factory returns a delegate
					// of another type.
					okHandle = (DelegateFactory.CreateDelegate(typeof(System.Action), func) as System.Action);
				}
				// Both branches leave okHandle set before the call, and the success flag is pushed
				// back to Lua.
				bool b = luaNet.ConnectServer(server, okHandle);
				LuaInterface.LuaDLL.lua_pushboolean(L, b);
				return 1;
			}
			catch (System.Exception e)
			{
				return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
			}
		}


		[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
		private static int ConnectOk(System.IntPtr L)
		{
			try
			{
				LuaInterface.ToLua.CheckArgsCount(L, 1);
				LuaNet luaNet = (LuaNet)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaNet));
				luaNet.ConnectOk();
				return 0;
			}
			catch (System.Exception e)
			{
				return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
			}
		}


		[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
		private static int DisConnection(System.IntPtr L)
		{
			try
			{
				// DisConnection and NotifyDisconnect take the same arguments, the instance and a
				// server string, and push nothing.
				LuaInterface.ToLua.CheckArgsCount(L, 2);
				LuaNet luaNet = (LuaNet)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaNet));
				string server = LuaInterface.ToLua.CheckString(L, 2);
				luaNet.DisConnection(server);
				return 0;
			}
			catch (System.Exception e)
			{
				return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
			}
		}


		[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
		private static int NotifyDisconnect(System.IntPtr L)
		{
			try
			{
				LuaInterface.ToLua.CheckArgsCount(L, 2);
				LuaNet luaNet = (LuaNet)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaNet));
				string server = LuaInterface.ToLua.CheckString(L, 2);
				luaNet.NotifyDisconnect(server);
				return 0;
			}
			catch (System.Exception e)
			{
				return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
			}
		}


		[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
		private static int NotifyDisconnectAll(System.IntPtr L)
		{
			try
			{
				// Unlike NotifyDisconnect, this takes no server argument.
				LuaInterface.ToLua.CheckArgsCount(L, 1);
				LuaNet luaNet = (LuaNet)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaNet));
				luaNet.NotifyDisconnectAll();
				return 0;
			}
			catch (System.Exception e)
			{
				return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
			}
		}


		[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
		private static int Request4Lua(System.IntPtr L)
		{
			try
			{
				LuaInterface.ToLua.CheckArgsCount(L, 4);
				LuaNet luaNet = (LuaNet)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaNet));
				string server = LuaInterface.ToLua.CheckString(L, 2);
				// Slot 3 is read with CheckByteBuffer and wrapped in a LuaByteBuffer before it is
				// passed on.
				LuaInterface.LuaByteBuffer req = new LuaInterface.LuaByteBuffer(LuaInterface.ToLua.CheckByteBuffer(L, 3));
				// The fourth argument is read as a number and truncated to an int. For example,
				// 12.9 becomes 12; the value is then passed unchanged to Request4Lua.
				int luaFunc = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				luaNet.Request4Lua(server, req, luaFunc);
				return 0;
			}
			catch (System.Exception e)
			{
				return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
			}
		}


		[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
		private static int SetCanSendMsg(System.IntPtr L)
		{
			try
			{
				LuaInterface.ToLua.CheckArgsCount(L, 1);
				LuaNet luaNet = (LuaNet)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaNet));
				// Takes only the instance and returns nothing, so the Lua call yields no values.
				luaNet.SetCanSendMsg();
				return 0;
			}
			catch (System.Exception e)
			{
				return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
			}
		}


		[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
		private static int GetIPAndPort(System.IntPtr L)
		{
			try
			{
				LuaInterface.ToLua.CheckArgsCount(L, 2);
				LuaNet luaNet = (LuaNet)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaNet));
				string server = LuaInterface.ToLua.CheckString(L, 2);
				string iPAndPort = luaNet.GetIPAndPort(server);
				// The string from GetIPAndPort is pushed as the single Lua result.
				LuaInterface.LuaDLL.lua_pushstring(L, iPAndPort);
				return 1;
			}
			catch (System.Exception e)
			{
				return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
			}
		}
	}
