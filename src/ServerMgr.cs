/*
 * Keeps server addresses by key; SocketMgr and LuaNet look entries up by the same key.
 */
using UnityEngine;
using System.Collections.Generic;

public class ServerMgr : Singleton<ServerMgr>
{
    private Dictionary<string, ServerIpPort> m_serverDic = new Dictionary<string, ServerIpPort>();

    public ServerIpPort GetServerInfo(string strKey)
    {
        if (m_serverDic.ContainsKey(strKey))
            return m_serverDic[strKey];
        return null;
    }

    /// <summary>
    /// The first entry for a key wins; to change a server's address, call RemoveServerInfo first.
    /// </summary>
    public void AddServerInfo(ServerIpPort info)
    {
        if (m_serverDic.ContainsKey(info.key))
        {
            return;
        }
        m_serverDic.Add(info.key, info);
    }

    /// <summary>
    /// Returns the newly built entry even when the key already existed and that entry was not
    /// stored.
    /// </summary>
    public ServerIpPort AddServerInfo(string strKey,string strDomain, string strIP, int nPort)
    {
        ServerIpPort info = new ServerIpPort(strDomain,strIP, nPort, strKey);
        AddServerInfo(info);
        return info;
    }

    public void RemoveServerInfo(string strKey)
    {
        if (m_serverDic.ContainsKey(strKey))
        {
            m_serverDic.Remove(strKey);
        }
    }
}

public class ServerIpPort
{
    public string key;      // ServerKey
    public int port;        //端口
    public string ip;       //ip
    public string strDomain;        //域名
    /// <summary>
    /// The domain is stored, but SocketMgr connects with ip and port.
    /// </summary>
    public ServerIpPort(string strDomain, string _ipa, int _port, string strKey)
    {
        ip = _ipa;
        port = _port;
        key = strKey;
        this.strDomain = strDomain;
    }

}
