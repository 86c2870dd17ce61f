// Stand-in for the Unity engine's AudioSource and AudioClip (no engine runs here, no sound is made): a
// source plays for its clip's length in game time.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public class AudioSource : Behaviour
    {
        private bool m_playing;
        private float m_startTime;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }

        public bool isPlaying
        {
            get
            {
                if (!m_playing || clip == null) return false;
                if (!loop && Time.time - m_startTime >= clip.length / Mathf.Max(Mathf.Abs(pitch), 0.01f)) m_playing = false;
                return m_playing;
            }
        }

        public void Play()
        {
            m_playing = clip != null;
            m_startTime = Time.time;
        }

        public void Stop() { m_playing = false; }
    }
}
