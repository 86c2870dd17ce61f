// Stand-in for the Unity engine's TextAsset (no engine runs here): the bytes of a file, and its text.
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] m_bytes;

        public TextAsset(string text) { m_bytes = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes) { m_bytes = bytes; }

        public byte[] bytes { get { return m_bytes; } }
        public string text { get { return WWW.DecodeText(m_bytes); } }
    }
}
