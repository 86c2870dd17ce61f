/*
 * Describes the four-byte message header: type byte, ID byte and a 16-bit length. Pack = 1 keeps
 * the struct at exactly the four bytes that GetHeaderLen reports, with no padding after the two
 * single bytes.
 */
using System;
using System.Net.Sockets;
using System.Runtime.InteropServices;

public class MessageHeader
{
    [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Header
    {
        public byte m_byType;
        public byte m_byID;
        public ushort m_uiLenth;
        public Header(byte byType, byte byID, ushort uiLenth)
        {
            m_byType = byType;
            m_byID = byID;
            m_uiLenth = uiLenth;
        }
        public override string ToString()
        {
            string str = string.Format("nLen = {0}, nMsgID = {1}, nUserID = {2}, nReVal", m_byType, m_byID, m_uiLenth);
            return str;
        }
    }
    public static uint GetHeaderLen()
    {
        return 4;
    }
}
