// Stand-in for the Unity engine's player loop and Time (no engine runs here).
// UnityEngine.PlayerLoop is the engine's part that the Launcher and the tests drive:
//   PlayerLoop.RunFrame()  runs ONE frame: scene loads, Start (components not yet started), FixedUpdate, fixed
//                          coroutines, Update, coroutines, LateUpdate, due Destroy calls (OnDisable, OnDestroy),
//                          WaitForEndOfFrame coroutines; game time advances by FrameSeconds * Time.timeScale
//                          (unscaled time and Time.realtimeSinceStartup by FrameSeconds: time is simulated).
//   PlayerLoop.Quit()      (called by Application.Quit) sends OnApplicationQuit and sets IsQuitRequested.
//   PlayerLoop.Reset()     destroys every object and resets time, scenes and the flags (between tests).
//   PlayerLoop.ExceptionCount  counts the exceptions logged with Debug.LogException (callbacks, coroutines...).
// Lifecycle messages are found by name via reflection (public or not, inherited) and called as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        private const float FrameSeconds = 1f / 30f;
        public static bool IsQuitRequested { get; private set; }
        public static int ExceptionCount { get; internal set; }

        internal static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        internal static readonly List<KeyValuePair<Object, double>> s_destroys = new List<KeyValuePair<Object, double>>();
        private static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> s_methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
        private static bool s_inFrame, s_quitPending;

        public static void RunFrame()
        {
            s_inFrame = true;
            Time.Advance(FrameSeconds);
            SceneManager.Tick();
            for (int i = 0; i < s_behaviours.Count; i++)
            {
                MonoBehaviour mb = s_behaviours[i];
                if (mb.m_enableSent && !mb.m_started && !mb.m_destroyed)
                {
                    mb.m_started = true;
                    Send(mb, "Start");
                }
            }
            Each("FixedUpdate");
            Resume(0);
            Each("Update");
            Resume(1);
            Each("LateUpdate");
            for (List<KeyValuePair<Object, double>> due; (due = s_destroys.FindAll(d => d.Value <= Time.s_time)).Count > 0;)
            {
                s_destroys.RemoveAll(d => d.Value <= Time.s_time);
                foreach (var d in due) Object.DestroyNow(d.Key);
            }
            Resume(2);
            s_behaviours.RemoveAll(m => m.m_destroyed);
            Coroutine.s_all.RemoveAll(c => c.m_done);
            s_inFrame = false;
            if (s_quitPending) SendQuit();
        }

        public static void Quit()
        {
            if (IsQuitRequested) return;
            IsQuitRequested = true;
            if (s_inFrame) s_quitPending = true;
            else SendQuit();
        }

        public static void Reset()
        {
            foreach (Transform t in Transform.s_roots.ToArray()) Object.DestroyNow(t.gameObject);
            Transform.s_roots.Clear();
            s_behaviours.Clear();
            Coroutine.s_all.Clear();
            s_destroys.Clear();
            Time.Reset();
            SceneManager.Reset();
            IsQuitRequested = s_quitPending = s_inFrame = false;
            ExceptionCount = 0;
        }

        private static void SendQuit()
        {
            s_quitPending = false;
            foreach (MonoBehaviour mb in s_behaviours.ToArray())
                if (mb.m_awoken && !mb.m_destroyed && mb.gameObject.m_activeH) Send(mb, "OnApplicationQuit");
        }

        private static void Each(string message)
        {
            int n = s_behaviours.Count;
            for (int i = 0; i < n; i++)
            {
                MonoBehaviour mb = s_behaviours[i];
                if (mb.m_started && mb.m_enableSent && !mb.m_destroyed) Send(mb, message);
            }
        }

        private static void Resume(int phase)
        {
            List<Coroutine> all = Coroutine.s_all;
            int n = all.Count;
            for (int i = 0; i < n; i++)
            {
                Coroutine c = all[i];
                bool ready;
                try { ready = !c.m_done && c.Ready(phase); }
                catch (Exception e)
                {
                    c.m_done = true;
                    Debug.LogException(e, c.m_owner);
                    continue;
                }
                if (ready) c.Step();
            }
        }

        // Awake once the object is active, then OnEnable when the behaviour is enabled too.
        internal static void Activate(MonoBehaviour mb)
        {
            if (mb.m_destroyed || !mb.gameObject.m_activeH) return;
            if (!mb.m_awoken)
            {
                mb.m_awoken = true;
                Send(mb, "Awake");
            }
            if (mb.m_enabled && !mb.m_enableSent && !mb.m_destroyed && mb.gameObject.m_activeH)
            {
                mb.m_enableSent = true;
                Send(mb, "OnEnable");
            }
        }

        // Deactivating the object (not disabling the behaviour) also stops its coroutines.
        internal static void Deactivate(MonoBehaviour mb, bool stopCoroutines)
        {
            if (stopCoroutines) Coroutine.Stop(mb, c => true);
            if (!mb.m_enableSent) return;
            mb.m_enableSent = false;
            Send(mb, "OnDisable");
        }

        internal static void Send(Object target, string message)
        {
            var key = new KeyValuePair<Type, string>(target.GetType(), message);
            if (!s_methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = key.Key; m == null && t != null && t != typeof(Object); t = t.BaseType)
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                s_methods[key] = m;
            }
            if (m == null) return;
            try
            {
                object r = m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
                if (r is IEnumerator e && target is MonoBehaviour mb) mb.StartCoroutine(e);
            }
            catch (Exception e) { Debug.LogException(e, target); }
        }
    }

    public static class Time
    {
        internal static double s_time, s_unscaled, s_levelLoad;

        public static float deltaTime { get; private set; }
        public static float time { get { return (float)s_time; } }
        public static float realtimeSinceStartup { get { return (float)s_unscaled; } }
        public static float timeSinceLevelLoad { get { return (float)(s_time - s_levelLoad); } }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            frameCount++;
            deltaTime = dt * timeScale;
            s_time += deltaTime;
            s_unscaled += dt;
        }

        internal static void Reset()
        {
            s_time = s_unscaled = s_levelLoad = 0;
            deltaTime = 0f;
            timeScale = 1f;
            frameCount = 0;
        }
    }
}
