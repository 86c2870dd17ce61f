using System;
using LuaInterface;

/// <summary>
/// Lua bindings of the singleton bases that the Wraps name, so that Lua reaches the one instance
/// (LuaNet.GetInstance()).
/// </summary>
public class SingletonWrap<T> where T : class, new()
{
    public static void Register(LuaState L)
    {
        L.BeginClass(typeof(Singleton<T>), typeof(object));
        L.RegFunction("GetInstance", GetInstance);
        L.EndClass();
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetInstance(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 0);
            ToLua.PushObject(L, Singleton<T>.GetInstance());
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }
}

public class SingletonComponentWrap<T> where T : UnityEngine.Component
{
    public static void Register(LuaState L)
    {
        L.BeginClass(typeof(SingletonComponent<T>), typeof(UnityEngine.MonoBehaviour));
        L.RegFunction("GetInstance", GetInstance);
        L.EndClass();
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetInstance(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 0);
            ToLua.Push(L, SingletonComponent<T>.GetInstance());
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }
}
