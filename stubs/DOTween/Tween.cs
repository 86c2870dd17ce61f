// Stand-in for DOTween (DG.Tweening): tweens of a Transform run by a hidden MonoBehaviour in the player loop,
// eased on each frame, then call back.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// This stub has only two eases, while DOTween's Ease has many more; Step eases anything other
    /// than OutCubic as OutQuad.
    /// </summary>
    public enum Ease
    {
        OutQuad,
        OutCubic
    }

    public class Tweener
    {
        public TweenCallback onComplete;
        internal Ease m_ease = Ease.OutQuad;
        internal bool m_killed;
        private readonly Transform m_target;
        private readonly float m_duration;
        private readonly Action m_begin;
        private readonly Action<float> m_apply;
        private bool m_started;
        private float m_elapsed;

        internal Tweener(Transform target, float duration, Action begin, Action<float> apply)
        {
            m_target = target;
            m_duration = duration;
            m_begin = begin;
            m_apply = apply;
            TweenManager.Add(this);
        }

        internal void Step(float deltaTime)
        {
            if (m_target == null)
            {
                m_killed = true;
                return;
            }
            m_elapsed += deltaTime;
            float k = m_duration <= 0f ? 1f : Math.Min(m_elapsed / m_duration, 1f);
            if (!m_started)
            {
                m_started = true;
                m_begin();
            }
            m_apply(m_ease == Ease.OutCubic ? 1f - (1f - k) * (1f - k) * (1f - k) : k * (2f - k));
            if (k >= 1f)
            {
                m_killed = true;
                if (onComplete != null)
                {
                    onComplete();
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return new Tweener(target, duration, () => from = target.position,
                k => target.position = from + (endValue - from) * k);
        }

        public static Tweener DORotateQuaternion(this Transform target, Quaternion endValue, float duration)
        {
            Quaternion from = Quaternion.identity;
            return new Tweener(target, duration, () => from = target.rotation,
                k => target.rotation = Quaternion.Slerp(from, endValue, k));
        }
    }

    public static class TweenSettingsExtensions
    {
        public static Tweener SetEase(this Tweener t, Ease ease)
        {
            t.m_ease = ease;
            return t;
        }

        public static Tweener OnComplete(this Tweener t, TweenCallback action)
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>
        /// Kill takes no complete argument here, unlike DOTween's Kill(bool complete = false), so a
        /// tween can't be jumped to its end value. It is only marked, and the runner drops it on
        /// its next update without calling onComplete.
        /// </summary>
        public static void Kill(this Tweener t)
        {
            t.m_killed = true;
        }
    }

    internal static class TweenManager
    {
        private static readonly List<Tweener> s_tweens = new List<Tweener>();
        private static TweenRunner s_runner;

        internal static void Add(Tweener t)
        {
            if (s_runner == null)
            {
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                s_runner = go.AddComponent<TweenRunner>();
            }
            s_tweens.Add(t);
        }

        internal static void Update(float deltaTime)
        {
            foreach (Tweener t in s_tweens.ToArray())
            {
                if (!t.m_killed)
                {
                    t.Step(deltaTime);
                }
            }
            s_tweens.RemoveAll(t => t.m_killed);
        }
    }

    internal sealed class TweenRunner : MonoBehaviour
    {
        private void Update()
        {
            TweenManager.Update(Time.deltaTime);
        }
    }
}
