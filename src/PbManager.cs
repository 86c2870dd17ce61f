/*
 * Routes messages whose IDs Lua declared to the Lua function Network.ProcessMsg. Init must run
 * first: it calls the Lua InitPbs with the proto path and records the numeric keys of the global
 * table pbsMsg, and until then LuaProcessMessage claims no ID. LuaProcessMessage runs on the
 * receive thread and queues claimed messages. Update, on the calling thread, drains that queue
 * into Lua.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using UnityEngine;
using LuaInterface;

public class PbManager : Singleton<PbManager>
{
    LuaFunction ProcessMsglua;

    private List<MsgInfo> msgList = new List<MsgInfo>();
    public List<MsgInfo> m_listMsgInfo = new List<MsgInfo>();

    protected static HashSet<int> s_setLuaPb = new HashSet<int>();
    public class MsgInfo
    {
        public int m_iID;
        public LuaByteBuffer m_kbuff;
        public MsgInfo(int id, byte[] buf)
        {
            m_iID = id;
            if (buf != null)
            {
                m_kbuff = new LuaByteBuffer(buf);
            }
        }
    }
    public void Init()
    {
        LuaManager luaMgr = LuaManager.GetInstance();
        string protoDir = UtilityFun.GetPbPath();
        luaMgr.CallFunction("InitPbs", protoDir);

        LuaTable pbsMsg = LuaManager.GetInstance().GetLuaState().GetTable("pbsMsg",true);
        LuaDictTable pbs = pbsMsg.ToDictTable();
        foreach (System.Collections.DictionaryEntry de in pbs)
        {
            // Keys must be numeric; int.Parse throws on any other key.
            s_setLuaPb.Add(int.Parse(de.Key.ToString()));
        }
        pbsMsg.Dispose();
    }


    public bool LuaProcessMessage(int command,byte[] buf)
    {
        lock (m_listMsgInfo)
        {
            if (s_setLuaPb.Contains(command))
            {
                m_listMsgInfo.Add(new MsgInfo(command, buf));
                return true;
            }
        }
        return false;
    }

    public void Update()
    {
        msgList.Clear();
        lock (m_listMsgInfo)
        {
            if (m_listMsgInfo.Count > 0)
            {
                // The queue is copied and cleared under the lock so Lua is called without holding
                // it.
                msgList = new List<MsgInfo>(m_listMsgInfo);
                m_listMsgInfo.Clear();
            }
        }
        for (int i = 0; i < msgList.Count; i++)
        {
            MsgInfo info = msgList[i];
            if (ProcessMsglua == null)
                ProcessMsglua = LuaManager.GetInstance().GetFunction("Network.ProcessMsg");
            try
            {
                ProcessMsglua.BeginPCall();
                // The ID is passed as a string, and the buffer is pushed only when the message had
                // a body.
                ProcessMsglua.Push(info.m_iID.ToString());
                if (info.m_kbuff != null)
                {
                    ProcessMsglua.Push(info.m_kbuff);
                }
                ProcessMsglua.PCall();
                ProcessMsglua.EndPCall();

            }
            catch (LuaException e)
            {
                // A Lua error is logged and the remaining messages still run.
                Debug.Log("recv message from C# CallLua : " + info.m_iID);
                Debug.LogException(e);
            }
        }
    }

}
