// Stand-in for the Unity engine's AnimationCurve and Keyframe (no engine runs here): Hermite interpolation
// between keys with their tangents, clamped to the first and last key.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Keyframe
    {
        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
            inTangent = 0f;
            outTangent = 0f;
        }

        public float time { get; set; }
        public float value { get; set; }
        public float inTangent { get; set; }
        public float outTangent { get; set; }
    }

    public class AnimationCurve
    {
        private readonly List<Keyframe> m_keys = new List<Keyframe>();

        public Keyframe[] keys
        {
            get { return m_keys.ToArray(); }
            set
            {
                m_keys.Clear();
                if (value != null) m_keys.AddRange(value);
                m_keys.Sort((a, b) => a.time.CompareTo(b.time));
            }
        }

        public int length { get { return m_keys.Count; } }

        public int AddKey(Keyframe key)
        {
            int i = 0;
            while (i < m_keys.Count && m_keys[i].time < key.time) i++;
            if (i < m_keys.Count && m_keys[i].time == key.time) return -1;
            m_keys.Insert(i, key);
            return i;
        }

        /// <summary>
        /// The weight argument is ignored in this stub, which always sets both tangents to the mean
        /// slope toward the neighbouring keys; Unity's SmoothTangents applies the weight.
        /// </summary>
        public void SmoothTangents(int index, float weight)
        {
            Keyframe k = m_keys[index];
            int n = 0;
            float sum = 0f;
            if (index > 0)
            {
                Keyframe p = m_keys[index - 1];
                sum += (k.value - p.value) / (k.time - p.time);
                n++;
            }
            if (index < m_keys.Count - 1)
            {
                Keyframe q = m_keys[index + 1];
                sum += (q.value - k.value) / (q.time - k.time);
                n++;
            }
            k.inTangent = k.outTangent = n == 0 ? 0f : sum / n;
            m_keys[index] = k;
        }

        public float Evaluate(float time)
        {
            int n = m_keys.Count;
            if (n == 0) return 0f;
            if (time <= m_keys[0].time) return m_keys[0].value;
            if (time >= m_keys[n - 1].time) return m_keys[n - 1].value;
            int i = 1;
            while (m_keys[i].time < time) i++;
            Keyframe k0 = m_keys[i - 1], k1 = m_keys[i];
            float dt = k1.time - k0.time;
            float s = (time - k0.time) / dt, s2 = s * s, s3 = s2 * s;
            return (2f * s3 - 3f * s2 + 1f) * k0.value + (s3 - 2f * s2 + s) * k0.outTangent * dt
                + (-2f * s3 + 3f * s2) * k1.value + (s3 - s2) * k1.inTangent * dt;
        }
    }
}
