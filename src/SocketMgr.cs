/*
 * Owns the connected GameSocket for each server key and drives them from Update, which also raises
 * OnReachabilityChange when Unity's reachability changes. Outgoing requests go through Request:
 * Protocol encodes the body, and RequestMsg prefixes the frame length and encrypts the rest into a
 * shared buffer. The owning socket then copies the frame and queues it for its next Update. Socket
 * failures surface through OnSocketException.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using ProtoBuf;
using LuaInterface;

public class SocketMgr : Singleton<SocketMgr>
{
    public static string s_DefaultIP = "203.0.113.10";
    public static string s_DefaultPort = "51001";
    public Action<string> OnConnectSuccess { get; set; }
    public Action<string> OnConnectFail { get; set; }
    public Action<string> OnSocketException { get; set; }
    public Action<NetworkReachability> OnReachabilityChange { get; set; }

    [NoToLua]
    public void Init()
    {

    }

    NetworkReachability m_CurrenyReachability;


    [NoToLua]
    public void Update()
    {
        if (Application.internetReachability != m_CurrenyReachability)
        {
            m_CurrenyReachability = Application.internetReachability;
            if (OnReachabilityChange != null)
                OnReachabilityChange(m_CurrenyReachability);
        }

        // Each socket sends at most one queued message per call.
        foreach (var k in m_SocketList.Values)
        {
            k.Update();
        }
    }

    void OnDestroy()
    {
        DisconnectAll();
    }

    readonly object m_LockObj = new object();
    readonly Dictionary<string,GameSocket> m_SocketList = new Dictionary<string,GameSocket>();
    private byte[] bf = new byte[8196];

    /// <summary>
    /// Only keys known to ServerMgr are registered; a later socket for the same key replaces the
    /// earlier entry.
    /// </summary>
    public void AddToSocketList(string strKey,GameSocket gc)
    {
        ServerIpPort tmpInfo = ServerMgr.GetInstance().GetServerInfo(strKey);
        if (tmpInfo != null)
        {
            lock (m_LockObj)
            {
                if(m_SocketList.ContainsKey(strKey))
                {
                    m_SocketList.Remove(strKey);
                }
                m_SocketList.Add(strKey,gc);
            }
        }
    }

    GameSocket getGameSocket(string strKey)
    {
        lock (m_LockObj)
        {
            if (m_SocketList.ContainsKey(strKey))
            {
                return m_SocketList[strKey];
            }
        }
        return null;
    }

    /// <summary>
    /// Creates a new socket per call and connects synchronously; the socket enters the list through
    /// its own OnConnectComp.
    /// </summary>
    public bool ConnectSocketImm(ServerIpPort info)
    {
        GameSocket gs = new GameSocket();
        bool bval = gs.ConnectByIP(info.key, info.ip, info.port);
        return bval;
    }

    public void DisconnectSocket(ServerIpPort connectServer)
    {
        lock (m_LockObj)
        {
            if (m_SocketList.ContainsKey(connectServer.key))
            {
                GameSocket gs = m_SocketList[connectServer.key];
                gs.Disconnect();
                m_SocketList.Remove(connectServer.key);
            }
        }
    }
    public void DisconnectAll()
    {
        lock (m_LockObj)
        {
            foreach (var k in m_SocketList)
            {
                k.Value.Disconnect();
            }
            m_SocketList.Clear();
        }
    }
    public void DestroyLog()
    {
        lock (m_LockObj)
        {
            foreach (var k in m_SocketList)
            {
                k.Value.DestroyLog();
            }
        }
    }

    #region     

    public void OnSendMsgFailed(string Key,int msgID)
    {
        if(OnSocketException != null)
            OnSocketException(Key);
    }

    #endregion
    public void OnSendMsgSuccess(string Key, int msgID)
    {
        if (msgID == 0)
        {
        }
    }

    public void RequestT<T>(T req, int msgID, string strKey = "Gate")
    {
        MemoryStream ms = new MemoryStream();
        Serializer.Serialize(ms, req);
        // GetBuffer returns the stream's internal array, which can be longer than the data, so the
        // written length is passed separately.
        Request(strKey, ms.GetBuffer(), msgID, (ushort)ms.Length);
    }
    public void RequestLua(string strKey, LuaByteBuffer buff,int msgID)
    {
        // A null Lua buffer sends the message with an empty body.
        if(null == buff)
        {
            Request(strKey, null, msgID, 0);
        }
        else
        {
            Request(strKey, buff.buffer, msgID, (ushort)buff.buffer.Length);
        }
    }

    /// <summary>
    /// Logs and drops the request when strKey has no registered server; the value returned by
    /// MessageBytes becomes message_size for RequestMsg.
    /// </summary>
    public void Request(string strKey, byte[] buff, int msgID, ushort uiLenth)
    {
        ServerIpPort tmpInfo = ServerMgr.GetInstance().GetServerInfo(strKey);
        if (tmpInfo == null)
        {
            Debug.Log("Connect Setver is null!!!!!!!!!!!");
            return;
        }
        int offset = 0;
 

        // pak body
        Protocol pro = Protocol.GetProtocol();
        offset = (int)pro.MessageBytes(buff, msgID, uiLenth);

        RequestMsg(tmpInfo, pro, offset, msgID);

    }

    // 外部请求服务器
    private void RequestMsg(ServerIpPort connectServer,Protocol pro,int message_size,int msgID)
    {
        // The frame length counts the two length bytes plus the message_size + 4 bytes handed to
        // EncryptEx, matching the receiver, which treats the prefix as the whole frame's length.
        ushort msgLen = (ushort)(message_size + 6);
        bf[1] = (byte)(msgLen >> 8);//高位
        // Shifting left then right by 8 keeps the low byte: a length of 0x0123 gives bf[1] = 0x01
        // and bf[0] = 0x23.
        ushort tmpMsgLen = (ushort)(msgLen << 8);
        bf[0] = (byte)(tmpMsgLen >> 8);//低位
        RC4Crypto.EncryptEx(pro.Buffer, message_size + 4, ref bf, 2, 0);

        if (connectServer == null)
            return;

        GameSocket gc = getGameSocket(connectServer.key);

        if (gc != null)
        {
            // Requests for a key without a live socket are dropped; bf can be reused because Send
            // copies the bytes.
            if (!gc.IsConnect()) return;
            gc.Request(bf, msgLen, msgID);
        }
    }
}
