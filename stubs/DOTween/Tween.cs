// Stand-in for DOTween (DG.Tweening): tweens of a Transform run by a hidden MonoBehaviour in the player loop,
// eased on each frame, then call back.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Unset,
        Linear,
        InSine,
        OutSine,
        InOutSine,
        InQuad,
        OutQuad,
        InOutQuad,
        InCubic,
        OutCubic,
        InOutCubic
    }

    public abstract class Tween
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

        internal Tween(Transform target, float duration, Action begin, Action<float> apply)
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
            Apply(k);
            if (k >= 1f)
            {
                Finish();
            }
        }

        internal void Apply(float k)
        {
            if (!m_started)
            {
                m_started = true;
                m_begin();
            }
            m_apply(Evaluate(m_ease, k));
        }

        internal void Finish()
        {
            m_killed = true;
            if (onComplete != null)
            {
                onComplete();
            }
        }

        private static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutSine: return (1f - (float)Math.Cos(t * Math.PI)) / 2f;
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return 1f - (1f - t) * (1f - t) * (1f - t);
                case Ease.InOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - 4f * (1f - t) * (1f - t) * (1f - t);
                default: return t * (2f - t);
            }
        }
    }

    public class Tweener : Tween
    {
        internal Tweener(Transform target, float duration, Action begin, Action<float> apply)
            : base(target, duration, begin, apply)
        {
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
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
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.m_ease = ease == Ease.Unset ? Ease.OutQuad : ease;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || t.m_killed)
            {
                return;
            }
            if (complete)
            {
                t.Apply(1f);
                t.Finish();
            }
            t.m_killed = true;
        }
    }

    internal static class TweenManager
    {
        private static readonly List<Tween> s_tweens = new List<Tween>();
        private static TweenRunner s_runner;

        internal static void Add(Tween t)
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
            foreach (Tween t in s_tweens.ToArray())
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
