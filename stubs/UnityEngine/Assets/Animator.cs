// Stand-in for the Unity engine's Animator, AnimatorStateInfo and RuntimeAnimatorController (no engine runs
// here): the animator records the state it was told to play and how far game time has moved it on.
namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
    }

    public struct AnimatorStateInfo
    {
        private readonly string m_name;

        internal AnimatorStateInfo(string name, float normalizedTime, float length)
        {
            m_name = name;
            this.normalizedTime = normalizedTime;
            this.length = length;
        }

        public float normalizedTime { get; }
        public float length { get; }

        // The state's own name or its "Layer.State" path.
        public bool IsName(string name)
        {
            return m_name != null && (name == m_name || name.EndsWith("." + m_name));
        }
    }

    public class Animator : Behaviour
    {
        private string m_state;
        private float m_time;
        private float m_clock;

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1f;

        public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }
        public void Play(string stateName, int layer) { Play(stateName, layer, float.NegativeInfinity); }

        // Without a time the state starts from 0, unless it is already playing.
        public void Play(string stateName, int layer, float normalizedTime)
        {
            Advance(0f);
            if (float.IsNegativeInfinity(normalizedTime) && stateName == m_state) return;
            m_state = stateName;
            m_time = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
        }

        public void Update(float deltaTime) { Advance(deltaTime); }

        // No clips are read, so each state has length 0: it counts as finished as soon as time passes.
        private void Advance(float deltaTime)
        {
            float now = Time.time;
            if (enabled && speed > 0f && (now > m_clock || deltaTime > 0f) && m_time < 1f) m_time = 1f;
            m_clock = now;
        }

        public int GetLayerIndex(string layerName) { return layerName == "Base Layer" ? 0 : -1; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            Advance(0f);
            return new AnimatorStateInfo(m_state, m_time, 0f);
        }

        // No parameters drive the states here.
        public void SetBool(string name, bool value) { }
    }
}
