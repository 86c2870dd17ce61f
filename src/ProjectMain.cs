/*
 * Project entry component built on GameMain. On Awake it sets up expression loading and single
 * touch. It extends manager setup with preload, map and analytics initialisation, and registers
 * every project game state with StateManager. Pause and quit are forwarded to Lua when a Lua state
 * exists, and OnDestroy tears down sockets and Lua only for the active instance. The update and
 * channel-login hooks are left empty.
 */
using UnityEngine;
using System;
using Chronicle;
using DormeTix.AssetMgr;

public class ProjectMain : GameMain
{
    public ProjectMain()
    {
    }
    private void Awake()
    {
        // 内建加载器
        SingletonComponent<ExpressionManager>.GetInstance().m_isEditor = false;
        SingletonComponent<ExpressionManager>.GetInstance().onLoad();
        // With multitouch off, Input reports only one touch at a time, so click handlers such as
        // ScreenClickAnim see a single pointer.
        Input.multiTouchEnabled = false;
    }

    public override void InitNet()
    {
        base.InitNet();
    }

    public override void InitManager()
    {
        // The preload manager is initialised before the base managers; the map manager, analytics
        // and the Lua genre call follow after them.
        SingletonComponent<FkPreLoadManager>.GetInstance().Init();
        base.InitManager();
        Singleton<TcgMapManager>.GetInstance().Init();
        InitTalkingData();
        // Tells Lua whether this is single play. The same flag picks the next state in
        // ProjectLogin._changeGameState.
        Singleton<LuaManager>.GetInstance().CallFunction("OnSetGameGenre", m_SinglePlay);
    }

    public void InitTalkingData()
    {
        // An analytics startup failure is logged and swallowed, so InitManager still reaches the
        // Lua genre call.
        try
        {
            SingletonComponent<TalkingDataManager>.GetInstance().OnStart();
        }
        catch (Exception e)
        {
            Debug.LogError(e.ToString());
        }
    }

    protected override void OnDestroy()
    {
        // a later GameMain destroys itself in Start: the running client's sockets and Lua state stay
        if (g_instance != this)
            return;
        Singleton<SocketMgr>.GetInstance().DisconnectAll();
        // The Lua state is disposed only if one was created.
        if (Singleton<LuaManager>.GetInstance().GetLuaState() != null)
            Singleton<LuaManager>.GetInstance().GetLuaState().Dispose();
    }

    public override void InitGameState()
    {
        // Ten states are registered. Each constructor sets the EGameState key that
        // StateManager.ChangeToState looks up.
        Singleton<StateManager>.GetInstance().RegistState(new ProjectLoginState());
        Singleton<StateManager>.GetInstance().RegistState(new ProjectLobbyState());
        Singleton<StateManager>.GetInstance().RegistState(new ProjectSelectState());
        Singleton<StateManager>.GetInstance().RegistState(new ProjectPlayState());
        Singleton<StateManager>.GetInstance().RegistState(new ProjectCreateRoleState());
        Singleton<StateManager>.GetInstance().RegistState(new ProjectMatchingState());
        Singleton<StateManager>.GetInstance().RegistState(new ProjectCampaignState());
        Singleton<StateManager>.GetInstance().RegistState(new ProjectGuide1State());
        Singleton<StateManager>.GetInstance().RegistState(new ProjectGuide2State());
        Singleton<StateManager>.GetInstance().RegistState(new ProjectGuide3State());
    }

    public override void DisConnection()
    {
        Debug.Log("DisConnection");
    }

    /// <summary>
    /// 不用处理
    /// </summary>
    public override void DoNoUpdate()
    {
    }

    /// <summary>
    /// 不用处理
    /// </summary>
    public override void DoHotUpdate()
    {
    }

    /// <summary>
    /// 不用处理
    /// </summary>
    public override void DoBigUpdate(string downLoad)
    {
    }

    public override void InitSDK()
    {
        ServiceProvide serviceProvider = SingletonComponent<ServiceProvide>.GetInstance();
        // Replaces the provider's base info with a fresh instance each time this runs.
        serviceProvider.baseInfo = new BaseInfo();
    }

    public override void ChannelLoginUI()
    {
    }

    public override void Update()
    {
        base.Update();
    }

    public void OnApplicationPause()
    {
        // Guarded so that a pause before any Lua state exists does not call into Lua.
        if (Singleton<LuaManager>.GetInstance().GetLuaState() != null)
        {
            Singleton<LuaManager>.GetInstance().CallFunction("StateManager.ApplicationPause");
        }
    }

    public void OnApplicationFocus()
    {
    }

    public void OnApplicationQuit()
    {
        if (Singleton<LuaManager>.GetInstance().GetLuaState() != null)
        {
            Singleton<LuaManager>.GetInstance().CallFunction("StateManager.OnApplicationQuit");
        }
        // Analytics is ended on quit whether or not Lua was available.
        SingletonComponent<TalkingDataManager>.GetInstance().OnEnd();
    }
}
