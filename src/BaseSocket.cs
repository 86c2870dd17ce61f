/*
 * Keeps one TCP connection: Send queues outgoing messages and Update writes them one at a time,
 * while a chain of asynchronous receives gathers incoming bytes and splits them into frames. Each
 * frame starts with a two-byte little-endian length that counts the whole frame, prefix included.
 * The rest is decrypted with RC4Crypto and read as type byte, ID byte, two-byte little-endian body
 * length, then body. Decoded frames reach the virtual ProcessResponse on the receive callback
 * thread. ConnectByIP has to succeed before Update or RecMsg do anything, and Close stops dispatch
 * and drops the socket.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Net.Sockets;
using System;
using System.Net;
using System.IO;
using ProtoBuf;
using LuaInterface;

public class BaseSocket
{
    protected string mOutLogPath;

    protected Queue<MsgInfo> m_QueMsg = new Queue<MsgInfo>();
    private static int HEAD_LENGTH = 0;

    public class MsgInfo
    {
        public byte[] m_data;
        public int m_msgID;
        public int m_msgSize;
    }

    const int BUFSIZE = 1024;

    private byte[] s_RecvBuffer = new byte[8196];

    private string domainIp = string.Empty;
    private int port;
    private IPAddress ipAddress;

    private Socket m_Socket;

    protected string strKey;

    private byte[] m_RecvBuffer;
    private int m_RecvPtr;
    /// <summary>
    /// Set by Close and cleared by ConnectByIP; while set, received frames are still consumed from
    /// the buffer but not passed to ProcessResponse.
    /// </summary>
    private bool m_bClose;

    /// <summary>
    /// True from BeginSend until OnSendComp runs, so at most one send is outstanding and queued
    /// messages go out in order.
    /// </summary>
    private bool m_bSendState;

    public BaseSocket()
    {
        HEAD_LENGTH = (int)MessageHeader.GetHeaderLen();
        // m_RecvPtr counts the buffered bytes and is also the offset where the next receive
        // writes.
        m_RecvBuffer = new byte[1024 * 1024];
        m_RecvPtr = 0;
    }

    public virtual void OnConnectComp(bool is_success)
    {
    }
    public void WriteLog(string str)
    {
        Debug.Log(str);
    }

    public void DestroyLog()
    {
        if (File.Exists(mOutLogPath))
        {
            Debug.Log("-----------------------------");
            File.Delete(mOutLogPath);
        }
    }
    /// <summary>
    /// Resolves strIP through DNS and uses the first address returned, closing any existing socket
    /// first. The connect is synchronous and blocks the caller. On success OnConnectComp(true) runs
    /// before the first receive is posted; any exception, including an empty DNS result, leads to
    /// OnConnectComp(false) and a false return.
    /// </summary>
    public bool ConnectByIP(string strKey, string strIP, int nPort)
    {
        port = nPort;
        domainIp = string.Empty;

        this.strKey = strKey;
        mOutLogPath = Application.temporaryCachePath + "/outlog_" + this.strKey + ".txt";
        lock (this)
        {
            try
            {
                IPAddress[] _IPAddrs = System.Net.Dns.GetHostAddresses(strIP);
                ipAddress = _IPAddrs[0];

                if (m_Socket != null)
                    Close();
                m_bClose = false;

                if (ipAddress.AddressFamily == AddressFamily.InterNetworkV6)
                {
                    WriteLog("Connect InterNetworkV6");
                    m_Socket = new Socket(AddressFamily.InterNetworkV6, SocketType.Stream, ProtocolType.Tcp);
                }
                else
                {
                    WriteLog("Connect InterNetwork");
                    m_Socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                }
                IPEndPoint _ipEndPoint = new IPEndPoint(ipAddress, nPort);

                m_Socket.Connect(ipAddress, nPort);

                OnConnectComp(true);
                RecMsg();
            }
            catch (Exception)
            {
                OnConnectComp(false);
                return false;
            }
            return true;
        }
    }
    
    /// <summary>
    /// Copies the first message_size bytes, so the caller may reuse its buffer as soon as this
    /// returns; nothing reaches the socket until Update.
    /// </summary>
    public void Send(byte[] data, int message_size, int msgID)
    {
        MsgInfo info = new MsgInfo();
        info.m_data = new byte[message_size];
        Array.Copy(data, 0, info.m_data, 0, message_size);
        info.m_msgID = msgID;
        info.m_msgSize = message_size;
        lock (m_QueMsg)
        {
            m_QueMsg.Enqueue(info);
        }

    }

    /// <summary>
    /// Runs on a callback thread; m_bSendState is cleared first so the next Update can start a send
    /// even if EndSend throws.
    /// </summary>
    void OnSendComp(IAsyncResult result)
    {
        m_bSendState = false;
        try
        {
            m_Socket.EndSend(result);
            WriteLog("--send msg ok ");
        }
        catch (Exception ex)
        {
            WriteLog("--send msg failed " + ex.ToString());
        }
    }

    /// <summary>
    /// Sends at most one queued message per call, and none while an earlier send is pending; if
    /// BeginSend throws, the dequeued message is logged and not requeued.
    /// </summary>
    public void Update()
    {
        if (m_bSendState)
            return;
        if (m_QueMsg.Count < 1)
            return;

        MsgInfo info;
        lock (m_QueMsg)
        {
            info = m_QueMsg.Dequeue();
        }
        try
        {
            m_bSendState = true;
            WriteLog("--begin send message ing... : " + info.m_msgID + " message size :" + info.m_msgSize);
            AsyncCallback SendCallback = new AsyncCallback(OnSendComp);
            m_Socket.BeginSend(info.m_data, 0, info.m_msgSize, SocketFlags.None, SendCallback, m_Socket);
        }
        catch (Exception)
        {
            WriteLog("--begin send message failed : " + info.m_msgID);
            m_bSendState = false;
        }
    }
    /// <summary>
    /// Posts a receive into the free tail of m_RecvBuffer, and posts none when the buffer is full;
    /// a synchronous failure is reported to SocketMgr as a socket exception for strKey.
    /// </summary>
    public void RecMsg()
    {
        if (m_Socket == null)
            return;
        
        try
        {
            if (m_RecvBuffer.Length - m_RecvPtr > 0)
                m_Socket.BeginReceive(m_RecvBuffer, m_RecvPtr, m_RecvBuffer.Length - m_RecvPtr, SocketFlags.None, OnSocketRecvData, m_Socket);
        }
        catch
        {
            SocketMgr.GetInstance().OnSendMsgFailed(strKey, 0);
        }
    }
    private byte[] step = new byte[8196];
    private void OnSocketRecvData(IAsyncResult ar)
    {
        var asyncState = ar.AsyncState as Socket;

        try
        {
            // Ignores completions for a socket that Close dropped or ConnectByIP replaced, so a
            // late callback cannot touch the current connection's buffer.
            if (m_Socket == null || m_Socket != asyncState)
                return;

            int len = asyncState.EndReceive(ar);
            m_RecvPtr += len;

            while (m_RecvPtr >= 2)
            {
                // Little-endian: bytes 0x0A, 0x00 give a 10-byte frame, which is handled once
                // m_RecvPtr reaches 10.
                ushort messageLen = (ushort)((m_RecvBuffer[1] << 8) + m_RecvBuffer[0]);

                if (m_RecvPtr >= messageLen)
                {
                    // The decrypted frame in step is read as type, ID, little-endian body length,
                    // and body starting at offset 4.
                    RC4Crypto.DecryptEx(m_RecvBuffer, messageLen - 2, ref step, 0, 2);
                    byte msgType = step[0];
                    byte msgId = step[1];
                    int msgID = Protocol.TypeID2MsgID(msgType, msgId);
                    int packageLen = (step[3] << 8) + step[2];
                    try
                    {
                        if (!m_bClose)
                        {
                            if (packageLen > 0)
                            {
                                byte[] m_message = new byte[packageLen];
                                Array.Copy(step, 4, m_message, 0, packageLen);
                                ProcessResponse(msgID, m_message, 0, packageLen);
                            }
                            else
                            {
                                ProcessResponse(msgID, null, 0, 0);
                            }
                        }
                        
                    }
                    catch
                    {
                        // A handler exception drops only this frame: its bytes are shifted out and
                        // the loop continues with the next one.
                        Array.Copy(m_RecvBuffer, messageLen, m_RecvBuffer, 0, m_RecvPtr - messageLen);
                        m_RecvPtr -= messageLen;
                        WriteLog("MsgError:" + msgType + msgId);
                        continue;
                    }
                    // Moves the unread bytes to the front; with a 10-byte frame and 25 bytes
                    // buffered, 15 bytes move to offset 0 and m_RecvPtr becomes 15.
                    Array.Copy(m_RecvBuffer, messageLen, m_RecvBuffer, 0, m_RecvPtr - messageLen);
                    m_RecvPtr -= messageLen;
                }
                else
                {
                    break;
                }
            }

            // A zero-byte receive means the peer closed; it is reported only after frames already
            // buffered have been dispatched, and no further receive is posted.
            if (len == 0)
            {
                SocketMgr.GetInstance().OnSendMsgFailed(strKey, 0);
                return;
            }
            else
            {
                WriteLog("m_bBegin = false; m_RecvPtr len is:" + m_RecvPtr + "  RecvLen" + len);
                RecMsg();
                return;
            }
        }
        catch (Exception ex)
        {
            WriteLog("NetRec:" + ex.Message);
            SocketMgr.GetInstance().OnSendMsgFailed(strKey, 0);
        }
    }
    /// <summary>
    /// Works when no socket exists; errors from Shutdown or Close are swallowed, and m_Socket is
    /// cleared in every case, which makes IsConnect false and pending receive callbacks return
    /// early.
    /// </summary>
    public void Close()
    {
        m_bClose = true;
        if (m_Socket != null)
        {
            try
            {
                if (m_Socket.Connected)
                {
                    m_Socket.Shutdown(SocketShutdown.Both);
                    WriteLog("断开连接1:" + strKey);
                }
                m_Socket.Close();
                WriteLog("断开连接2:" + strKey);
            }
            catch (Exception)
            {
            }
            finally
            {
                m_Socket = null;
            }
        }
    }

    /// <summary>
    /// Copies length bytes into target_bytes from target_start_index and returns that same array; a
    /// null target gives null, and a null or empty source leaves the target unchanged. Indices
    /// outside either array throw IndexOutOfRangeException.
    /// </summary>
    public byte[] WriteBytes(byte[] source_bytes, int source_start_index, int length, byte[] target_bytes, int target_start_index)
    {
        if (target_bytes == null)
            return null;
        if (source_bytes == null || source_bytes.Length == 0)
            return target_bytes;
        for (int Index = 0; Index < length; Index++)
        {
            target_bytes[target_start_index + Index] = source_bytes[source_start_index + Index];
        }
        return target_bytes;
    }

    /// <summary>
    /// Reports only whether a socket object exists, not whether the peer is still connected.
    /// </summary>
    public bool IsConnect()
    {
        if (m_Socket == null)
            return false;
        return true;
    }
    public virtual void ProcessResponse(int msgID, byte[] data, int offest,int len)
    {
    }
}
