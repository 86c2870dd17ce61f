// Stand-in for the Unity engine's coroutines and yield instructions (no engine runs here). PlayerLoop resumes
// them: null or any other value waits one frame, WaitForSeconds waits game time, WaitForEndOfFrame resumes after
// LateUpdate, WaitForFixedUpdate after FixedUpdate, a CustomYieldInstruction (WWW) while keepWaiting, an
// AsyncOperation until isDone, a nested IEnumerator or Coroutine until it ends (an exception ends the waiters too).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;
        public WaitForSeconds(float seconds) { m_seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    // Done once its producer (scene loading, unloading assets) has finished.
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal static readonly List<Coroutine> s_all = new List<Coroutine>();
        internal MonoBehaviour m_owner;
        internal IEnumerator m_routine;
        internal bool m_done;
        internal object m_wait;
        internal int m_frame;
        internal double m_until;
        internal Coroutine m_waiter;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, Coroutine waiter)
        {
            var co = new Coroutine { m_owner = owner, m_routine = routine, m_waiter = waiter };
            s_all.Add(co);
            co.Step();
            return co;
        }

        internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine c in s_all) if (ReferenceEquals(c.m_owner, owner) && match(c)) c.m_done = true;
        }

        // phase: 0 after FixedUpdate, 1 after Update, 2 at the end of the frame.
        internal bool Ready(int phase)
        {
            object w = m_wait;
            if (w is WaitForEndOfFrame) return phase == 2;
            if (w is WaitForFixedUpdate) return phase == 0 && m_frame < Time.frameCount;
            if (phase != 1 || m_frame >= Time.frameCount) return false;
            if (w is WaitForSeconds) return Time.s_time >= m_until;
            if (w is CustomYieldInstruction c) return !c.keepWaiting;
            if (w is AsyncOperation a) return a.isDone;
            if (w is Coroutine r) return r.m_done;
            return true;
        }

        // Runs the routine up to its next yield that has to wait.
        internal void Step()
        {
            while (!m_done)
            {
                if (m_owner.m_destroyed) { m_done = true; return; }
                bool more;
                try { more = m_routine.MoveNext(); }
                catch (Exception e)
                {
                    for (Coroutine w = this; w != null; w = w.m_waiter) w.m_done = true;
                    Debug.LogException(e, m_owner);
                    return;
                }
                if (!more)
                {
                    m_done = true;
                    Coroutine w = m_waiter;
                    m_waiter = null;
                    if (w != null && w.m_wait == this) w.Step();
                    return;
                }
                object y = m_routine.Current;
                m_frame = Time.frameCount;
                if (y is CustomYieldInstruction c)
                {
                    if (!c.keepWaiting) continue;
                }
                else if (y is IEnumerator e)
                {
                    m_wait = null;
                    Coroutine child = Start(m_owner, e, this);
                    if (child.m_done) continue;
                    y = child;
                }
                else if (y is Coroutine r)
                {
                    if (r.m_done) continue;
                    r.m_waiter = this;
                }
                else if (y is WaitForSeconds s) m_until = Time.s_time + s.m_seconds;
                m_wait = y;
                return;
            }
        }
    }
}
