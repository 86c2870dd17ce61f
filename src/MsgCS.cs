/*
 * Pairs a message ID with a stream over its body; a null body leaves m_Stream null.
 */
using System.IO;

public class MsgCS
{
    public int m_id;
    public MemoryStream m_Stream;

    public MsgCS(int id, byte[] buf)
    {
        m_id = id;
        if (buf != null)
        {
            m_Stream = new MemoryStream(buf);
        }
    }
}
