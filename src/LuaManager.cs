using System;
using LuaInterface;

/// <summary>
/// Owns the one Lua state. Init binds the C# classes and runs the entry script "Main"; scripts and
/// require are read from the bytes bundle through ResourceManager.
/// </summary>
public class LuaManager : Singleton<LuaManager>
{
    private LuaState m_kLuaState;

    public LuaState GetLuaState()
    {
        return m_kLuaState;
    }

    public void Init()
    {
        m_kLuaState = new LuaState();
        // The state adds ".lua" to a script name; the resource loader takes the bare module name.
        m_kLuaState.loader = file => ResourceManager.GetInstance().LoadLuaByteImmediate(file.Substring(0, file.Length - 4));
        m_kLuaState.Start();
        LuaBinder.Bind(m_kLuaState);
        DoFile("Main");
    }

    public LuaFunction GetLuaFunction(string name, bool need)
    {
        return m_kLuaState.GetFunction(name, need);
    }

    public LuaTable GetLuaTable(string name, bool need = true)
    {
        return m_kLuaState.GetTable(name, need);
    }

    public int GetIntValue(string name)
    {
        return Convert.ToInt32(m_kLuaState[name]);
    }

    public ulong GetUInt64Value(string name)
    {
        return Convert.ToUInt64(m_kLuaState[name]);
    }

    public object[] DoFile(string fileName)
    {
        return m_kLuaState.DoFile(fileName);
    }

    /// <summary>
    /// Calls a Lua function by its dotted name ("GameShowMode.DestroyCardGo"). A missing function
    /// is logged and gives null.
    /// </summary>
    public object[] CallFunction(string name, params object[] args)
    {
        LuaFunction func = m_kLuaState.GetFunction(name, false);
        if (func == null)
        {
            Debugger.LogError("Lua function " + name + " not exists");
            return null;
        }
        object[] ret = func.Call(args);
        func.Dispose();
        return ret;
    }

    public LuaFunction GetFunction(string name)
    {
        return m_kLuaState.GetFunction(name);
    }

    public void LuaGC()
    {
        m_kLuaState.LuaGC();
    }

    public void Close()
    {
        m_kLuaState.Dispose();
        m_kLuaState = null;
    }

    /// <summary>
    /// Frees on the main thread the Lua references that C# let go of.
    /// </summary>
    public void Update()
    {
        if (m_kLuaState != null)
        {
            m_kLuaState.Collect();
        }
    }
}
