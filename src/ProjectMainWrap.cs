/*
 * Exposes ProjectMain's methods to Lua through the tolua LuaInterface binding. Register declares a
 * Lua class for ProjectMain with GameMain as its base and binds each Lua name to one of the static
 * callbacks below. Each callback checks how many arguments are on the Lua stack and reads the
 * ProjectMain receiver from slot 1, which Lua supplies when a script uses colon syntax. It then
 * calls the matching C# method and returns how many values it pushed back. Any exception is caught
 * and handed to toluaL_exception, so it reaches the Lua caller as an error.
 */
using LuaInterface;

public class ProjectMainWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Every RegFunction call must fall between BeginClass and EndClass so it lands in the
		// ProjectMain class table; naming GameMain as the base links this table to the GameMain
		// registration.
		L.BeginClass(typeof(ProjectMain), typeof(GameMain));
		L.RegFunction("InitManager", InitManager);
		L.RegFunction("InitTalkingData", InitTalkingData);
		L.RegFunction("InitGameState", InitGameState);
		L.RegFunction("DisConnection", DisConnection);
		L.RegFunction("DoNoUpdate", DoNoUpdate);
		L.RegFunction("DoHotUpdate", DoHotUpdate);
		L.RegFunction("DoBigUpdate", DoBigUpdate);
		L.RegFunction("InitSDK", InitSDK);
		L.RegFunction("ChannelLoginUI", ChannelLoginUI);
		L.RegFunction("Update", Update);
		L.RegFunction("OnApplicationPause", OnApplicationPause);
		L.RegFunction("OnApplicationFocus", OnApplicationFocus);
		L.RegFunction("OnApplicationQuit", OnApplicationQuit);
		// Lua calls the __eq metamethod when a script compares two of these userdata values with
		// ==.
		L.RegFunction("__eq", op_Equality);
		// Lets Lua's tostring print the wrapped object through the shared tolua helper.
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.EndClass();
	}

    /// <summary>
    /// Marks the method as a native callback that the Lua runtime can call on AOT platforms.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int InitManager(System.IntPtr L)
    {
        try
        {
            // The count includes the receiver: obj:InitManager() passes 1 argument, while
            // obj.InitManager() passes 0 and is rejected here.
            ToLua.CheckArgsCount(L, 1);
            // Slot 1 must hold a ProjectMain instance; anything else raises an error before
            // InitManager runs.
            ProjectMain obj = (ProjectMain)ToLua.CheckObject(L, 1, typeof(ProjectMain));
            obj.InitManager();
            // Zero tells Lua that nothing was pushed, so the call returns no values to the script.
            return 0;
        }
        catch (System.Exception e)
        {
            // Converts the C# exception into a Lua error so it does not unwind through native Lua
            // frames.
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int InitTalkingData(System.IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 1);
            ProjectMain obj = (ProjectMain)ToLua.CheckObject(L, 1, typeof(ProjectMain));
            obj.InitTalkingData();
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int InitGameState(System.IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 1);
            ProjectMain obj = (ProjectMain)ToLua.CheckObject(L, 1, typeof(ProjectMain));
            obj.InitGameState();
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int DisConnection(System.IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 1);
            ProjectMain obj = (ProjectMain)ToLua.CheckObject(L, 1, typeof(ProjectMain));
            obj.DisConnection();
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int DoNoUpdate(System.IntPtr L)
    {
        try
        {
            // Like the other no-argument wrappers, this accepts only the receiver.
            ToLua.CheckArgsCount(L, 1);
            ProjectMain obj = (ProjectMain)ToLua.CheckObject(L, 1, typeof(ProjectMain));
            obj.DoNoUpdate();
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int DoHotUpdate(System.IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 1);
            ProjectMain obj = (ProjectMain)ToLua.CheckObject(L, 1, typeof(ProjectMain));
            obj.DoHotUpdate();
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int DoBigUpdate(System.IntPtr L)
    {
        try
        {
            // This call needs two arguments, the receiver and one string: obj:DoBigUpdate("x")
            // passes exactly 2.
            ToLua.CheckArgsCount(L, 2);
            ProjectMain obj = (ProjectMain)ToLua.CheckObject(L, 1, typeof(ProjectMain));
            // CheckString raises a Lua error if slot 2 cannot be read as a string, so DoBigUpdate
            // is never reached with a non-string argument.
            System.String arg0 = ToLua.CheckString(L, 2);
            obj.DoBigUpdate(arg0);
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int InitSDK(System.IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 1);
            ProjectMain obj = (ProjectMain)ToLua.CheckObject(L, 1, typeof(ProjectMain));
            obj.InitSDK();
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int ChannelLoginUI(System.IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 1);
            ProjectMain obj = (ProjectMain)ToLua.CheckObject(L, 1, typeof(ProjectMain));
            obj.ChannelLoginUI();
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int Update(System.IntPtr L)
    {
        try
        {
            // Lua must still pass the receiver, so a script calls this as obj:Update().
            ToLua.CheckArgsCount(L, 1);
            ProjectMain obj = (ProjectMain)ToLua.CheckObject(L, 1, typeof(ProjectMain));
            obj.Update();
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int OnApplicationPause(System.IntPtr L)
    {
        try
        {
            // Only the receiver is checked, and no other value from Lua reaches
            // OnApplicationPause.
            ToLua.CheckArgsCount(L, 1);
            ProjectMain obj = (ProjectMain)ToLua.CheckObject(L, 1, typeof(ProjectMain));
            obj.OnApplicationPause();
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int OnApplicationFocus(System.IntPtr L)
    {
        try
        {
            // The focus and quit wrappers below follow the same shape: one receiver argument and
            // no return values.
            ToLua.CheckArgsCount(L, 1);
            ProjectMain obj = (ProjectMain)ToLua.CheckObject(L, 1, typeof(ProjectMain));
            obj.OnApplicationFocus();
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int OnApplicationQuit(System.IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 1);
            ProjectMain obj = (ProjectMain)ToLua.CheckObject(L, 1, typeof(ProjectMain));
            obj.OnApplicationQuit();
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int op_Equality(System.IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 2);
            // ToObject does no type check, so a value that is not a UnityEngine.Object fails the
            // cast, and the catch below reports it as a Lua error.
            UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
            UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
            // This uses UnityEngine.Object's == operator, so a destroyed object compares equal to
            // null, not only identical references.
            bool o = arg0 == arg1;
            LuaDLL.lua_pushboolean(L, o);
            // Returning 1 hands the pushed boolean back to Lua as the result of the == comparison.
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }
}
