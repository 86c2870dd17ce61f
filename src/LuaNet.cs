/*
 * Exposes server registration, connection, disconnection and sending to Lua by forwarding each
 * call to ServerMgr or SocketMgr, with servers named by key.
 */
using UnityEngine;
using System;

using LuaInterface;

public class LuaNet : Singleton<LuaNet>
{
    public void SaveServerInfo(string strKey, string strDomain, string strIP, int nPort)
    {
        ServerMgr.GetInstance().AddServerInfo(strKey, strDomain, strIP, nPort);
    }

    public void RemoveServerInfo(string strKey)
    {
        ServerMgr.GetInstance().RemoveServerInfo(strKey);
    }

    /// <summary>
    /// Connects without the key handshake; returns false when the key has no registered server or
    /// the connect fails.
    /// </summary>
    public bool Connect(string strKey)
    {
        ServerIpPort tmpInfo = ServerMgr.GetInstance().GetServerInfo(strKey);
        if (tmpInfo != null)
        {
            bool b = SocketMgr.GetInstance().ConnectSocketImm(tmpInfo);
            return b;
        }
        return false;
    }

    /// <summary>
    /// Connects and starts the key handshake. The cipher is set to a fixed key, then an empty
    /// message 1 is sent to the server registered as Gate, whatever strKey is. When the reply is
    /// processed, MsgMgr.Update installs the server's key and calls ConnectOk, which runs
    /// connectOkHandler.
    /// </summary>
    public bool ConnectServer(string strKey,Action connectOkHandler)
    {
        ServerIpPort tmpInfo = ServerMgr.GetInstance().GetServerInfo(strKey);
        m_ConnectOkHandler = connectOkHandler;
        if (tmpInfo != null)
        {
            bool b = SocketMgr.GetInstance().ConnectSocketImm(tmpInfo);
            byte[] key = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
            // The key is replaced even when the connection failed.
            RC4Crypto.UpdatePass(key);
            if (b) {//发送一个空协议 命令为1给服务器 获得Key
                common.NullReq req = new common.NullReq();
                SocketMgr.GetInstance().RequestT<common.NullReq>(req, 1, "Gate");
            }
            return b;
        }
        return false;
    }

    private Action m_ConnectOkHandler;
    /// <summary>
    /// The handler is kept, so each later message 1 runs it again.
    /// </summary>
    public void ConnectOk()
    {
        if (m_ConnectOkHandler != null)
        {
            m_ConnectOkHandler();
        }
    }

    public void DisConnection(string strKey)
    {
        ServerIpPort tmpInfo = ServerMgr.GetInstance().GetServerInfo(strKey);
        if (tmpInfo != null)
        {
            SocketMgr.GetInstance().DisconnectSocket(tmpInfo);
        }
    }




    public void NotifyDisconnect(string strKey)
    {

    }


    public void NotifyDisconnectAll()
    {
        SocketMgr.GetInstance().DisconnectAll();
    }

    public void Request4Lua(string serverKey, LuaByteBuffer buff, int msgID)
    {
        SocketMgr.GetInstance().RequestLua(serverKey, buff, msgID);
    }


    public void SetCanSendMsg()
    {

    }

    /// <summary>
    /// Returns ip and port joined by a colon, or an empty string for an unknown key.
    /// </summary>
    public string GetIPAndPort(string _key)
    {
        ServerIpPort tmpInfo = ServerMgr.GetInstance().GetServerInfo(_key);
        if (tmpInfo == null)
            return string.Empty;
        return tmpInfo.ip + ":" + tmpInfo.port;
    }

    public class LuaNetEvent : UnityEngine.Events.UnityEvent<string>
    {
    }
}
