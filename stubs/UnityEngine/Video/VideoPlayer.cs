// Stand-in for the Unity engine's VideoPlayer (no video is decoded: the clip is frameCount frames at 30 per
// second of game time, prepared at once on the first Play).
namespace UnityEngine.Video
{
    public sealed class VideoPlayer : Behaviour
    {
        private const float FrameRate = 30f;
        private bool m_prepared;
        private bool m_playing;
        private float m_time;
        private float m_since;

        public delegate void EventHandler(VideoPlayer source);

        public event EventHandler prepareCompleted;

        public RenderTexture targetTexture { get; set; }

        /// <summary>
        /// The value is fixed at 60 here, whereas in Unity frameCount comes from the clip that is
        /// loaded.
        /// </summary>
        public ulong frameCount { get; } = 60;

        public bool isPlaying
        {
            get
            {
                if (m_playing && CurrentTime() >= frameCount / FrameRate)
                {
                    Pause();
                }
                return m_playing;
            }
        }

        public long frame
        {
            get { return m_prepared ? (long)(CurrentTime() * FrameRate) : -1; }
        }

        public void Play()
        {
            if (!m_prepared)
            {
                m_prepared = true;
                if (prepareCompleted != null)
                {
                    prepareCompleted(this);
                }
            }
            if (!isPlaying)
            {
                if (m_time >= frameCount / FrameRate)
                {
                    m_time = 0f;
                }
                m_since = Time.time;
                m_playing = true;
            }
        }

        public void Pause()
        {
            m_time = CurrentTime();
            m_playing = false;
        }

        public void Stop()
        {
            m_time = 0f;
            m_playing = false;
            m_prepared = false;
        }

        private float CurrentTime()
        {
            return m_playing ? System.Math.Min(m_time + Time.time - m_since, frameCount / FrameRate) : m_time;
        }
    }
}
