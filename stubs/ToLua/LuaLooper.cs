// Stand-in for ToLua's LuaLooper (calls the Lua UpdateBeat/LateUpdateBeat/FixedUpdateBeat) and LuaCoroutine.
using LuaInterface;
using UnityEngine;

public class LuaLooper : MonoBehaviour
{
    public LuaState luaState;

    void Beat(string name)
    {
        if (luaState.L == System.IntPtr.Zero)
        {
            return;
        }
        LuaTable t = luaState.GetTable(name, false);
        LuaFunction f = t != null ? t["Call"] as LuaFunction : null;
        if (f != null)
        {
            f.Call(t);
            f.Dispose();
        }
        if (t != null)
        {
            t.Dispose();
        }
    }

    void Update()
    {
        Beat("UpdateBeat");
    }

    void LateUpdate()
    {
        Beat("LateUpdateBeat");
    }

    void FixedUpdate()
    {
        Beat("FixedUpdateBeat");
    }
}

public static class LuaCoroutine
{
    /// <summary>
    /// This is empty in the stub, so Lua gets no coroutine helpers. In ToLua it registers them so
    /// that they run on the behaviour.
    /// </summary>
    public static void Register(LuaState state, MonoBehaviour behaviour)
    {
    }
}
