/*
 * Login game state. Entry and exit call the Lua login hooks, and exit then clears unused cached
 * resources after the Lua hook runs.
 */
using UnityEngine;

public class ProjectLoginState : LoginState
{
    public ProjectLoginState()
    {
        m_iKey = EGameState.eLoginState;
    }

    public override void In()
    {
        Singleton<LuaManager>.GetInstance().CallFunction("StateManager.InLoginState");
    }

    public override void Out()
    {
        Singleton<LuaManager>.GetInstance().CallFunction("StateManager.OutLoginState");
        Singleton<ResourceManager>.GetInstance().ClearUnuseCache();
    }
}
