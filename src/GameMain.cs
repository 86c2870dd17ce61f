/*
 * Persistent root component that boots the client and then drives its managers every frame. Start
 * keeps only the first instance, makes it survive scene loads, registers the game states,
 * initializes networking unless m_SinglePlay is set, then initializes the managers, caps the frame
 * rate at 30 and disables screen sleep. Update ticks the message, Lua, resource, socket, protobuf
 * and state managers in a fixed order. Many hooks are virtual and can be overridden by a subclass,
 * and exceptions reported through Unity's log are collected into parallel lists.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ProtoBuf;
using LuaInterface;

public class GameMain : MonoBehaviour
{
    public bool m_SinglePlay;

    /// <summary>
    /// Set by the first instance's Start and cleared in OnDestroy; null before that Start runs.
    /// </summary>
    public static GameMain g_instance = null;

    /// <summary>
    /// Static, so it outlives the instance and scene loads: any later GameMain sees it set and
    /// destroys itself in Start.
    /// </summary>
    protected static bool m_bInit = false;
    private int designWidth = 1280;
    private int designHeight = 960;
	public GameMain()
    {
        
    }

    /// <summary>
    /// Hooked to Application.lowMemory in Start; asks ResourceManager to drop cache entries it no
    /// longer uses.
    /// </summary>
    public void LowMCallback()
    {
        ResourceManager.GetInstance().ClearUnuseCache();
    }

    void Start()
    {
        Application.lowMemory += LowMCallback;
        DebugInit();
		// A second GameMain destroys its whole GameObject and stops here, leaving the first one as
		// g_instance.
		if(m_bInit)
		{
			Destroy(this.gameObject);
			return;
		}
		g_instance = this;
		m_bInit = true;
		DontDestroyOnLoad(this.gameObject);
        InitGameState();
        // In networked mode the socket is initialized before the managers; PbManager is
        // initialized inside InitManager only in that mode.
        if (!m_SinglePlay)
        {
            InitNet();

            InitManager();
        }
        else
        {
            InitManager();
        }

		//设置30帧率
		Application.targetFrameRate = 30;

		//设置最大休眠时间
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
     }
    public virtual void DisConnection()
    {
        Debug.LogError("DisConnection");
    }

    public virtual void ShareSuccess()
    {
    }
    public virtual void SwitchAccount()
    {
    }

    public static GameMain GetInstance()
    {
        return g_instance;
    }

    protected virtual void OnDestroy()
    {
        // Only the live instance clears the static pointer, so a destroyed duplicate leaves it
        // intact; m_bInit stays true, so a GameMain created afterwards still destroys itself.
        if (g_instance == this)
            g_instance = null;
    }

    public virtual void ChannelLoginUI()
    {
    }

    /// <summary>
    /// Order: audio, resources, Lua, protobuf (networked only), configuration, then a
    /// ScreenClickAnim added to this persistent object.
    /// </summary>
    public virtual void InitManager()
    {
        SingletonComponent<AudioManager>.GetInstance().Init();
        ResourceManager.GetInstance().Init();
        LuaManager.GetInstance().Init();
        if (!m_SinglePlay)
        {
            PbManager.GetInstance().Init();
        }
        ConfigInit.Init();
		
        gameObject.AddComponent<ScreenClickAnim>();
    }

    public virtual void DoNoUpdate()
    {

    }
    public virtual void DoHotUpdate()
    {
        
    }
    public virtual void DoBigUpdate(string downLoad)
    {
    
    }


    public virtual void Update()
    {
        // Ticks the managers in this fixed order once per frame.
        MsgMgr.GetInstance().Update();
        LuaManager.GetInstance().Update();
        ResourceManager.GetInstance().Update();
        SocketMgr.GetInstance().Update();
        PbManager.GetInstance().Update();
        StateManager.GetInstance().Update();
    }

    [NoToLuaAttribute]
    public virtual void InitNet()
    {
        SocketMgr.GetInstance().Init();
    }
	
    public virtual void InitGameState()
    {
        // Registers one instance of each state with StateManager, which looks them up by the key
        // each state sets in its constructor.
        StateManager.GetInstance().RegistState(new VersionState());
        StateManager.GetInstance().RegistState(new VersionLoginState());
        StateManager.GetInstance().RegistState(new LoginState());
        StateManager.GetInstance().RegistState(new LobbyState());
        StateManager.GetInstance().RegistState(new BasePlayState());
        StateManager.GetInstance().RegistState(new ReConnectionState());
    }

    public virtual void InitSDK()
    {
        // Gives the ServiceProvide singleton a fresh BaseInfo, whose channel, app and device
        // fields LoginState reads.
        ServiceProvide provide = SingletonComponent<ServiceProvide>.GetInstance();

        provide.baseInfo = new BaseInfo();

    }

    public void setDesignContentScale()
    {
    }

    private void OnApplicationPause(bool paused)
    {
        // On resume (paused false) calls setDesignContentScale, which has an empty body.
        if (paused)
        {
        }
        else
        {
            setDesignContentScale();
        }
    }

    List<string> m_ListCon = new List<string>();
    List<string> m_ListStack = new List<string>();
    public void LogCallback(string condition, string stackTrace, LogType type)
    {
        // Only LogType.Exception messages are kept: condition and stack trace go into parallel
        // lists at the same index and m_ErrorCount counts them; other log types are ignored.
        if (type == LogType.Exception)
        {
            m_ListCon.Add(condition);
            m_ListStack.Add(stackTrace);
            ++m_ErrorCount;
        }
    }

    bool m_bShowError = false;
    int m_ErrorCount = 0;
    int m_CurShowCount = 0;
    int scaleWidth;
    int scaleHeight;
    void DebugInit()
    {
        Application.logMessageReceived += LogCallback; //捕获日志函数
    }

    void OnGUI()
    {
    }

    private UnityEngine.Vector3 point;
    private GameObject effectGo;
}
