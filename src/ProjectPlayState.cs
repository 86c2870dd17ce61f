/*
 * Play game state plus static teardown helpers. In and Out only call the Lua play hooks. ClearAll
 * destroys map scenes and characters. RealClear closes Lua views, destroys the battle mode and
 * card managers, turns the page back and then signals Lua to exit through a callback. DoLua runs a
 * Lua function with an optional self table and disposes both.
 */
using LuaInterface;
using UnityEngine;
using System;
using Chronicle;

public class ProjectPlayState : BasePlayState
{
    public ProjectPlayState()
    {
        m_iKey = EGameState.ePlayState;
    }

    public override void In()
    {
        Singleton<LuaManager>.GetInstance().CallFunction("StateManager.InPlayState");
    }

    public override void Out()
    {
        Singleton<LuaManager>.GetInstance().CallFunction("StateManager.OutPlayState");
    }

    private static Action fvr;
    public static void ClearAll()
    {
        Debugger.Log("<color=blue>Clear All</color>");
        // 销毁所有场景
        Singleton<TcgMapManager>.GetInstance().ClearAllScenes();
        // 清除 characterMgr 的对象
        Singleton<CharacterMgr>.GetInstance().ClearAll();
    }

    /// <summary>
    /// 通关后退出
    /// </summary>
    public static void RealClear()
    {
        Debugger.Log("<color=blue>Real Clear</color>");
        Singleton<LuaManager>.GetInstance().CallFunction("ModuleContext.closeAllView", Singleton<LuaManager>.GetInstance().GetLuaTable("ModuleContext"));
        LuaTable BattleLogicObj = Singleton<LuaManager>.GetInstance().GetLuaTable("GameBattleMode");
        LuaFunction m1 = BattleLogicObj.GetLuaFunction("Destroy");
        // DoLua disposes both the table and the function, so neither may be used after this call.
        ProjectPlayState.DoLua(BattleLogicObj, m1);
        Chronicle.BanPickMgr.Instance.Destroy();
        Chronicle.HandMgr.Instance.Destroy();
        Chronicle.CheckPoint.Instance.Destroy();

        SingletonComponent<SkyBoxManager>.GetInstance().ShowSky1();

        // Runs when the page turn finishes: it removes the front blur and sends Exit_Logic to Lua.
        LCCB lccb = new LCCB(delegate ()
        {
            UIRoot.HideFrontBlur();
            Singleton<LuaManager>.GetInstance().CallFunction("ModuleContext.dispatchEvent", Singleton<LuaManager>.GetInstance().GetLuaTable("ModuleContext"), "Exit_Logic");
        });

        // Guide states turn the page with id 1001, the material those states set on entry; any
        // other state uses 1011.
        if (Singleton<StateManager>.GetInstance().GetCurState().m_iKey == EGameState.e_Guide1State || Singleton<StateManager>.GetInstance().GetCurState().m_iKey == EGameState.e_Guide2State || Singleton<StateManager>.GetInstance().GetCurState().m_iKey == EGameState.e_Guide3State)
        {
            Singleton<PageManager>.GetInstance().R2L(1001, lccb);
        }
        else
        {
            Singleton<PageManager>.GetInstance().R2L(1011, lccb);
        }
        // Runs right after the page turn starts, not after its callback.
        Singleton<ResourceManager>.GetInstance().ClearUnuseCache();
    }

    public static void DoLua(LuaTable m_lt, LuaFunction m_lc)
    {
        // A null function does nothing, and in that case the table is not disposed either.
        if (m_lc != null)
        {
            m_lc.BeginPCall();
            if (m_lt != null)
            {
                // The table is pushed as the first argument, so a method such as Destroy receives
                // it as self.
                m_lc.Push(m_lt);
            }
            m_lc.PCall();
            m_lc.EndPCall();
            m_lc.Dispose();
            if (m_lt != null)
                m_lt.Dispose();
        }
    }
}
