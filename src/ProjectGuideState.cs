/*
 * Three guide game states with the same shape. On entry each moves the scene camera to index 4,
 * swaps the page material to 1001 and then calls its own Lua In hook. On exit each only calls its
 * Lua Out hook. They differ only in the EGameState key and the Lua function names, so a change to
 * the shared entry steps must be made in all three classes.
 */
using UnityEngine;


public class ProjectGuide1State : BaseState
{
    public ProjectGuide1State()
    {
        m_iKey = EGameState.e_Guide1State;
    }
    
    public override void In()
    {
        // 摄像机切换
        Chronicle.CameraMgr.Instance.MoveCamera(4, null);
        // ProjectPlayState.RealClear looks for these three keys and turns the page with the same
        // id 1001 when leaving them.
        Singleton<PageManager>.GetInstance().ChangeMaterial(1001);
        Singleton<LuaManager>.GetInstance().CallFunction("StateManager.InGuide1State");
    }
    
    public override void Out()
    {
        Singleton<LuaManager>.GetInstance().CallFunction("StateManager.OutGuide1State");
    }
}

public class ProjectGuide2State : BaseState
{
    public ProjectGuide2State()
    {
        m_iKey = EGameState.e_Guide2State;
    } 

    public override void In()
    {
        // 摄像机切换
        Chronicle.CameraMgr.Instance.MoveCamera(4, null);
        Singleton<PageManager>.GetInstance().ChangeMaterial(1001);
        Singleton<LuaManager>.GetInstance().CallFunction("StateManager.InGuide2State");
    }
    
    public override void Out()
    {
        Singleton<LuaManager>.GetInstance().CallFunction("StateManager.OutGuide2State");
    }
}

public class ProjectGuide3State : BaseState
{
    public ProjectGuide3State()
    {
        m_iKey = EGameState.e_Guide3State;
    }   

    public override void In()
    {
        // 摄像机切换
        Chronicle.CameraMgr.Instance.MoveCamera(4, null);
        Singleton<PageManager>.GetInstance().ChangeMaterial(1001);
        Singleton<LuaManager>.GetInstance().CallFunction("StateManager.InGuide3State");
    }
    
    public override void Out()
    {
        Singleton<LuaManager>.GetInstance().CallFunction("StateManager.OutGuide3State");
    }
}
