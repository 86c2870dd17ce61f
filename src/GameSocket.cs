/*
 * Adapts BaseSocket for SocketMgr: a successful connect registers the socket under its server key,
 * a failed one raises OnConnectFail, and decoded frames go to MsgMgr.ProcMsg on the receive
 * callback thread.
 */
using UnityEngine;
using System;

public class GameSocket : BaseSocket
{
    public override void OnConnectComp(bool is_success)
    {
        if (is_success)
        {
            WriteLog("连接成功" + strKey);
            SocketMgr.GetInstance().AddToSocketList(strKey, this);
        }
        else
        {
            WriteLog("连接失败" + strKey);
            if(SocketMgr.GetInstance().OnConnectFail != null)
                SocketMgr.GetInstance().OnConnectFail.Invoke(strKey);
        }
    }

    public void Request(byte[] message, int message_size, int msgID)
    {
        Send(message, message_size, msgID);
    }

    public static MsgMgr s_msgPro = null;
    /// <summary>
    /// Frames reach MsgMgr only while s_msgPro is null; otherwise they stop here.
    /// </summary>
    public override void ProcessResponse(int msgID, byte[] data, int offest,int len)
    {
        if (s_msgPro == null)
        {
            MsgMgr.GetInstance().ProcMsg(msgID, data, offest,len);
        }
    }

    public void Disconnect()
    {
        Dispose();
    }

    public void Dispose()
    {
        try
        {
            Close();
            GC.SuppressFinalize(this);
        }
        catch (Exception ex)
        {
            WriteLog(ex.ToString());
        }
    }
}
