/*
 * Queues messages that C# handles on the receive thread and dispatches them on the thread that
 * calls Update. ProcMsg first offers each message to PbManager for Lua. The rest are kept only if
 * a handler is registered for the ID or the ID is 1, the key handshake reply.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

public class MsgMgr : Singleton<MsgMgr>
{
    public Dictionary<int, DelegateMethod> m_dicCprocessMsg = new Dictionary<int, DelegateMethod>();
    public List<MsgCS> m_listMsgCS = new List<MsgCS>();
    private List<MsgCS> msgList = new List<MsgCS>();
    public void ProcMsg(int msgID, byte[] srcbuf, int offest,int len)
    {
        if(PbManager.GetInstance().LuaProcessMessage(msgID,srcbuf))
        {
            return;
        }
        if (m_dicCprocessMsg.ContainsKey(msgID) || msgID == 1)
        {
            lock (m_listMsgCS)
            {
                m_listMsgCS.Add(new MsgCS(msgID, srcbuf));
            }
        }
    }
    public void RegMsgCall(int command, DelegateMethod fun)
    {
        m_dicCprocessMsg[command] = fun;
    }

    public void Update()
    {
        msgList.Clear();
        lock (m_listMsgCS)
        {
                if (m_listMsgCS.Count > 0)
                {
                    msgList = new List<MsgCS>(m_listMsgCS);
                    m_listMsgCS.Clear();
                }
        }
        for (int i = 0; i < msgList.Count; i++)
        {
            MsgCS it = msgList[i];
            // Message 1 carries the cipher key: k takes the values 8, 40, 72 up to 232, so
            // key[k/32] gets every 32nd byte starting at 8, for example key[1] = loginobj.key[40].
            if (it.m_id == 1)
            {       
                var loginobj= ProtoBuf.Serializer.Deserialize<Login.loginKeyRet>(it.m_Stream);
                byte[] key = new byte[8];
                for(int k=0;k<256;k++)
                {
                    if (k % 32 == 8)
                    {
                        key[k/32] = (byte)loginobj.key[k];
                    }
                }
                RC4Crypto.UpdatePass(key);
                LuaNet.GetInstance().ConnectOk();
            }
            else
            {
                // Handlers get a null stream when the message body was empty.
                m_dicCprocessMsg[it.m_id](it.m_id, it.m_Stream);
            }
        }
    }
    public delegate void DelegateMethod(int command,MemoryStream buf);

}
