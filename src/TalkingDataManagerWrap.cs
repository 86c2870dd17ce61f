/// <summary>
/// Exposes TalkingDataManager to Lua through ToLua. Register declares the class with
/// SingletonComponent&lt;TalkingDataManager&gt; as its base and binds each static callback below
/// under a Lua name. Every callback reads its arguments from the Lua stack of the state pointer it
/// receives, with index 1 holding the instance, forwards them to that instance, and returns the
/// count of values it pushed back. Any exception thrown while checking arguments or running the
/// call is caught and passed to toluaL_exception, whose result is returned instead. The property
/// accessors swap in a nil-index message when no instance was read.
/// </summary>
public class TalkingDataManagerWrap
{
  public TalkingDataManagerWrap()
  {
  }

  public static void Register(LuaInterface.LuaState L)
  {
    // BeginClass must come before the RegFunction and RegVar calls and EndClass after them, since
    // every registration between the two attaches to this class.
    L.BeginClass(typeof (TalkingDataManager), typeof (SingletonComponent<TalkingDataManager>), (System.Type) null);
    L.RegFunction("OnStart", new LuaInterface.LuaCSFunction(TalkingDataManagerWrap.OnStart));
    L.RegFunction("OnEnd", new LuaInterface.LuaCSFunction(TalkingDataManagerWrap.OnEnd));
    L.RegFunction("OnKill", new LuaInterface.LuaCSFunction(TalkingDataManagerWrap.OnKill));
    L.RegFunction("SetAccount", new LuaInterface.LuaCSFunction(TalkingDataManagerWrap.SetAccount));
    L.RegFunction("LevelUp", new LuaInterface.LuaCSFunction(TalkingDataManagerWrap.LevelUp));
    L.RegFunction("CustomEvent", new LuaInterface.LuaCSFunction(TalkingDataManagerWrap.CustomEvent));
    // __eq makes Lua's == on these objects run op_Equality, which compares through
    // UnityEngine.Object equality.
    L.RegFunction("__eq", new LuaInterface.LuaCSFunction(TalkingDataManagerWrap.op_Equality));
    L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
    // RegVar pairs a getter with a setter, so both reading and assigning ChannelName from Lua
    // reach the C# property.
    L.RegVar("ChannelName", new LuaInterface.LuaCSFunction(TalkingDataManagerWrap.get_ChannelName), new LuaInterface.LuaCSFunction(TalkingDataManagerWrap.set_ChannelName));
    L.RegVar("AccountInfo", new LuaInterface.LuaCSFunction(TalkingDataManagerWrap.get_AccountInfo), new LuaInterface.LuaCSFunction(TalkingDataManagerWrap.set_AccountInfo));
    L.EndClass();
  }

  [LuaInterface.MonoPInvokeCallback(typeof (LuaInterface.LuaCSFunction))]
  private static int OnStart(System.IntPtr L)
  {
    int num;
    try
    {
      // Only the instance is expected, so a call with any other argument count fails here and goes
      // to the catch block.
      LuaInterface.ToLua.CheckArgsCount(L, 1);
      ((TalkingDataManager) LuaInterface.ToLua.CheckObject(L, 1, typeof (TalkingDataManager))).OnStart();
      // No values are pushed, so the Lua call yields nothing.
      num = 0;
    }
    catch (System.Exception ex)
    {
      num = LuaInterface.LuaDLL.toluaL_exception(L, ex, null);
    }
    return num;
  }

  [LuaInterface.MonoPInvokeCallback(typeof (LuaInterface.LuaCSFunction))]
  private static int OnEnd(System.IntPtr L)
  {
    int num;
    try
    {
      LuaInterface.ToLua.CheckArgsCount(L, 1);
      ((TalkingDataManager) LuaInterface.ToLua.CheckObject(L, 1, typeof (TalkingDataManager))).OnEnd();
      num = 0;
    }
    catch (System.Exception ex)
    {
      num = LuaInterface.LuaDLL.toluaL_exception(L, ex, null);
    }
    return num;
  }

  [LuaInterface.MonoPInvokeCallback(typeof (LuaInterface.LuaCSFunction))]
  private static int OnKill(System.IntPtr L)
  {
    int num;
    try
    {
      LuaInterface.ToLua.CheckArgsCount(L, 1);
      ((TalkingDataManager) LuaInterface.ToLua.CheckObject(L, 1, typeof (TalkingDataManager))).OnKill();
      num = 0;
    }
    catch (System.Exception ex)
    {
      num = LuaInterface.LuaDLL.toluaL_exception(L, ex, null);
    }
    return num;
  }

  [LuaInterface.MonoPInvokeCallback(typeof (LuaInterface.LuaCSFunction))]
  private static int SetAccount(System.IntPtr L)
  {
    int num;
    try
    {
      // Seven arguments are expected, in this order: the instance, two strings, an AccountType,
      // two numbers and a Gender. The numbers at 5 and 6 are cast from Lua doubles to int, which
      // truncates toward zero, so 29.9 becomes 29. The enum arguments are read with CheckObject
      // against their type and then unboxed.
      LuaInterface.ToLua.CheckArgsCount(L, 7);
      ((TalkingDataManager) LuaInterface.ToLua.CheckObject(L, 1, typeof (TalkingDataManager))).SetAccount(LuaInterface.ToLua.CheckString(L, 2), LuaInterface.ToLua.CheckString(L, 3), (AccountType) LuaInterface.ToLua.CheckObject(L, 4, typeof (AccountType)), (int) LuaInterface.LuaDLL.luaL_checknumber(L, 5), (int) LuaInterface.LuaDLL.luaL_checknumber(L, 6), (Gender) LuaInterface.ToLua.CheckObject(L, 7, typeof (Gender)));
      num = 0;
    }
    catch (System.Exception ex)
    {
      num = LuaInterface.LuaDLL.toluaL_exception(L, ex, null);
    }
    return num;
  }

  [LuaInterface.MonoPInvokeCallback(typeof (LuaInterface.LuaCSFunction))]
  private static int LevelUp(System.IntPtr L)
  {
    int num;
    try
    {
      // The level at index 2 is truncated the same way, so 4.5 becomes level 4.
      LuaInterface.ToLua.CheckArgsCount(L, 2);
      ((TalkingDataManager) LuaInterface.ToLua.CheckObject(L, 1, typeof (TalkingDataManager))).LevelUp((int) LuaInterface.LuaDLL.luaL_checknumber(L, 2));
      num = 0;
    }
    catch (System.Exception ex)
    {
      num = LuaInterface.LuaDLL.toluaL_exception(L, ex, null);
    }
    return num;
  }

  [LuaInterface.MonoPInvokeCallback(typeof (LuaInterface.LuaCSFunction))]
  private static int CustomEvent(System.IntPtr L)
  {
    int num;
    try
    {
      LuaInterface.ToLua.CheckArgsCount(L, 3);
      TalkingDataManager talkingDataManager = (TalkingDataManager) LuaInterface.ToLua.CheckObject(L, 1, typeof (TalkingDataManager));
      // The event id is checked against the ETalkingDataEvent type before being unboxed.
      ETalkingDataEvent eventId = (ETalkingDataEvent) LuaInterface.ToLua.CheckObject(L, 2, typeof (ETalkingDataEvent));
      // The table is passed on as a LuaTable handle rather than being converted into a C#
      // collection.
      LuaInterface.LuaTable customParam = LuaInterface.ToLua.CheckLuaTable(L, 3);
      talkingDataManager.CustomEvent(eventId, customParam);
      num = 0;
    }
    catch (System.Exception ex)
    {
      num = LuaInterface.LuaDLL.toluaL_exception(L, ex, null);
    }
    return num;
  }

  [LuaInterface.MonoPInvokeCallback(typeof (LuaInterface.LuaCSFunction))]
  private static int op_Equality(System.IntPtr L)
  {
    int num;
    try
    {
      LuaInterface.ToLua.CheckArgsCount(L, 2);
      // ToObject does not check the type. A value that is not a UnityEngine.Object makes this cast
      // throw, so the call reports an error instead of returning false, while nil becomes null and
      // casts fine.
      UnityEngine.Object lhs = (UnityEngine.Object) LuaInterface.ToLua.ToObject(L, 1);
      UnityEngine.Object rhs = (UnityEngine.Object) LuaInterface.ToLua.ToObject(L, 2);
      // Unity's overloaded == treats a destroyed object as equal to null, so comparing a destroyed
      // instance with nil gives true.
      bool flag = lhs == rhs;
      LuaInterface.LuaDLL.lua_pushboolean(L, flag);
      // One boolean result was pushed.
      num = 1;
    }
    catch (System.Exception ex)
    {
      num = LuaInterface.LuaDLL.toluaL_exception(L, ex, null);
    }
    return num;
  }

  [LuaInterface.MonoPInvokeCallback(typeof (LuaInterface.LuaCSFunction))]
  private static int get_ChannelName(System.IntPtr L)
  {
    object obj = (object) null;
    int num;
    try
    {
      // For nil, ToObject gives null, and reading the property through the null cast throws. With
      // obj still null, the catch block picks the nil-index message instead of the exception's own
      // text.
      obj = LuaInterface.ToLua.ToObject(L, 1);
      LuaInterface.LuaDLL.lua_pushstring(L, ((TalkingDataManager) obj).ChannelName);
      num = 1;
    }
    catch (System.Exception ex)
    {
      num = LuaInterface.LuaDLL.toluaL_exception(L, ex, obj == null ? "attempt to index ChannelName on a nil value" : ex.Message);
    }
    return num;
  }

  [LuaInterface.MonoPInvokeCallback(typeof (LuaInterface.LuaCSFunction))]
  private static int get_AccountInfo(System.IntPtr L)
  {
    object obj = (object) null;
    int num;
    try
    {
      obj = LuaInterface.ToLua.ToObject(L, 1);
      // AccountInfo is handed to Lua through ToLua's general object marshalling rather than a
      // typed push.
      LuaInterface.ToLua.PushObject(L, (object) ((TalkingDataManager) obj).AccountInfo);
      num = 1;
    }
    catch (System.Exception ex)
    {
      num = LuaInterface.LuaDLL.toluaL_exception(L, ex, obj == null ? "attempt to index AccountInfo on a nil value" : ex.Message);
    }
    return num;
  }

  [LuaInterface.MonoPInvokeCallback(typeof (LuaInterface.LuaCSFunction))]
  private static int set_ChannelName(System.IntPtr L)
  {
    object obj = (object) null;
    int num;
    try
    {
      // If obj is set but index 2 is not a string, CheckString throws, and the error keeps that
      // exception's own message.
      obj = LuaInterface.ToLua.ToObject(L, 1);
      ((TalkingDataManager) obj).ChannelName = LuaInterface.ToLua.CheckString(L, 2);
      num = 0;
    }
    catch (System.Exception ex)
    {
      num = LuaInterface.LuaDLL.toluaL_exception(L, ex, obj == null ? "attempt to index ChannelName on a nil value" : ex.Message);
    }
    return num;
  }

  [LuaInterface.MonoPInvokeCallback(typeof (LuaInterface.LuaCSFunction))]
  private static int set_AccountInfo(System.IntPtr L)
  {
    object obj = (object) null;
    int num;
    try
    {
      // A value at index 2 that is not a TDGAAccount fails CheckObject. On success the setter
      // pushes nothing and returns zero.
      obj = LuaInterface.ToLua.ToObject(L, 1);
      ((TalkingDataManager) obj).AccountInfo = (TDGAAccount) LuaInterface.ToLua.CheckObject(L, 2, typeof (TDGAAccount));
      num = 0;
    }
    catch (System.Exception ex)
    {
      num = LuaInterface.LuaDLL.toluaL_exception(L, ex, obj == null ? "attempt to index AccountInfo on a nil value" : ex.Message);
    }
    return num;
  }
}
