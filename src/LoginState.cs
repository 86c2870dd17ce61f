/*
 * Login state: entry initializes a TTSWork, and each update polls it. When a poll returns true
 * with a false result, the state assembles version, app, channel and device fields, starting from
 * fixed defaults and taking most of them from ServiceProvide's base info when a BaseVersionManager
 * instance exists.
 */
using LuaInterface;
using UnityEngine;

public class LoginState : BaseState 
{
	public LoginState()
	{
		m_iKey = EGameState.eLoginState;
	}

	public override void In()
	{
        // Reinitializes m_work on every entry into the state, so each visit polls a freshly set up
        // work.
        m_work.Init(8000, 8);
    }


    /// <summary>
    /// 当状态为当前状态时会被循环调用，除非切换状态。
    /// </summary>
    /// <param name="time">Time.</param>
    protected TTSWork m_work = new TTSWork();
    public override void Update(float time)
    {
        bool result;
        // Nothing happens until m_work.Update returns true; the block below runs only when its out
        // result is false.
        if (m_work.Update(out result))
        {
            if (!result)
            {
                string version = "VERSION_KEY_PLACEHOLDER";
                string appid = "APP_ID_PLACEHOLDER";
                int channel = 100000;
                string machineid = string.Empty;
                int area = 0;
                string device = string.Empty;
                string deviceuuid = string.Empty;
                string os = string.Empty;
                string osvers = string.Empty;
                string cpscid = string.Empty;

                // The defaults above hold unless a BaseVersionManager singleton exists; then every
                // field except version and machineid comes from ServiceProvide's baseInfo, which
                // GameMain.InitSDK assigns.
                if(null != SingletonComponent<BaseVersionManager>.GetInstance())
                {
                    channel = SingletonComponent<ServiceProvide>.GetInstance().baseInfo.channel;
                    appid = SingletonComponent<ServiceProvide>.GetInstance().baseInfo.appid;
                    area = SingletonComponent<ServiceProvide>.GetInstance().baseInfo.area;
                    device = SingletonComponent<ServiceProvide>.GetInstance().baseInfo.device;
                    deviceuuid = SingletonComponent<ServiceProvide>.GetInstance().baseInfo.deviceuuid;
                    os = SingletonComponent<ServiceProvide>.GetInstance().baseInfo.os;
                    osvers = SingletonComponent<ServiceProvide>.GetInstance().baseInfo.osvers;
                    cpscid = SingletonComponent<ServiceProvide>.GetInstance().baseInfo.cpscid;
                }

                string[] retstring = new string[2];
                retstring[0] = "192.168.1.31";
                retstring[1] = "10016";
            }
        }
    }

    public override void Out()
    {
    }
}
