using System;
using LuaInterface;

/// <summary>
/// Lua bindings of the singleton bases that the Wraps name, so that Lua reaches the one instance
/// (LuaNet.GetInstance()).
/// </summary>
public static class SingletonWrap
{
    public static void Register(LuaState L, Type t, Type baseType, Func<object> getInstance)
    {
        L.BeginClass(t, baseType);
        L.RegFunction("GetInstance", (LuaCSFunction)(l =>
        {
            try
            {
                ToLua.CheckArgsCount(l, 0);
                ToLua.Push(l, getInstance());
                return 1;
            }
            catch (Exception e)
            {
                return LuaDLL.toluaL_exception(l, e);
            }
        }));
        L.EndClass();
    }
}
