using System;
using System.Collections.Generic;
using LuaInterface;

/// <summary>
/// Turns a Lua function into the C# delegate types that the Wraps and callers convert.
/// </summary>
public static class DelegateFactory
{
    static Dictionary<Type, Func<LuaFunction, Delegate>> m_dicCreate = new Dictionary<Type, Func<LuaFunction, Delegate>>
    {
        { typeof(Action), func => new Action(() => func.Call()) },
        { typeof(Action<int>), func => new Action<int>(param0 => func.Call(param0)) },
    };

    public static Delegate CreateDelegate(Type t, LuaFunction func)
    {
        Func<LuaFunction, Delegate> create;
        if (!m_dicCreate.TryGetValue(t, out create))
        {
            throw new LuaException(string.Format("Delegate {0} not register", t.FullName));
        }
        return create(func);
    }
}
