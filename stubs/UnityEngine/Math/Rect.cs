// Stand-in for the Unity engine's Rect (no engine runs here).
namespace UnityEngine
{
    public struct Rect
    {
        private float m_x, m_y, m_width, m_height;

        public Rect(float x, float y, float width, float height) { m_x = x; m_y = y; m_width = width; m_height = height; }

        /// <summary>
        /// Getters only here; Unity's Rect properties are settable.
        /// </summary>
        public float x { get { return m_x; } }
        public float y { get { return m_y; } }
        public float width { get { return m_width; } }
        public float height { get { return m_height; } }
        public Vector2 size { get { return new Vector2(m_width, m_height); } }
    }
}
