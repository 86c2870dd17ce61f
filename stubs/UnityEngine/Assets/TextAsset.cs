// Stand-in for the Unity engine's TextAsset (no engine runs here): the bytes of a file, and its text.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] m_bytes;

        internal TextAsset(byte[] bytes) { m_bytes = bytes; }

        public byte[] bytes { get { return m_bytes; } }
        public string text { get { return WWW.DecodeText(m_bytes); } }
    }
}
