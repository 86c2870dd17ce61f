/*
 * Matching game state. It calls the Lua matching hooks on entry and exit, and on exit frees unused
 * cached resources after the Lua hook.
 */
using UnityEngine;
using LuaInterface;

public class ProjectMatchingState : BaseState
{
    public ProjectMatchingState()
    {
        m_iKey = EGameState.eMatchingState;
    }

    public override void In()
    {
        Singleton<LuaManager>.GetInstance().CallFunction("StateManager.InMatchingState");
    }

    public override void Out()
    {
        Singleton<LuaManager>.GetInstance().CallFunction("StateManager.OutMatchingState");
        // 释放对局中的大量内存
        Singleton<ResourceManager>.GetInstance().ClearUnuseCache();
    }
}
