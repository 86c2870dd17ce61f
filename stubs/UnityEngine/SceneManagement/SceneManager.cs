// Stand-in for the Unity engine's SceneManager, Scene and LoadSceneMode (no engine runs here). Scenes are not
// written: loading makes an empty named scene, at the start of the next frame (PlayerLoop.RunFrame), firing
// sceneLoaded; Single mode unloads the other scenes (their objects are destroyed, except DontDestroyOnLoad ones).
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    internal sealed class SceneData
    {
        internal string name;
        internal bool loaded, unloading;
    }

    public struct Scene
    {
        internal readonly SceneData m_data;
        internal Scene(SceneData data) { m_data = data; }

        public string name { get { return m_data?.name; } }
        public bool isLoaded { get { return m_data != null && m_data.loaded; } }
        public bool IsValid() { return m_data != null; }

        public GameObject[] GetRootGameObjects()
        {
            if (m_data == null) throw new ArgumentException("The scene is invalid.");
            if (!m_data.loaded) throw new ArgumentException("The scene is not loaded.");
            var list = new List<GameObject>();
            foreach (Transform t in Transform.s_roots)
                if (t.gameObject.m_scene == m_data && !t.m_destroyed) list.Add(t.gameObject);
            return list.ToArray();
        }
    }

    public static class SceneManager
    {
        internal static readonly SceneData s_ddol = new SceneData { name = "DontDestroyOnLoad", loaded = true };
        internal static readonly List<SceneData> s_loaded = new List<SceneData>();
        internal static SceneData s_active;
        private static readonly List<KeyValuePair<AsyncOperation, Action>> s_pending = new List<KeyValuePair<AsyncOperation, Action>>();

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;

        static SceneManager() { Reset(); }

        internal static void Reset()
        {
            s_loaded.Clear();
            s_pending.Clear();
            s_active = new SceneData { name = "Main", loaded = true };
            s_loaded.Add(s_active);
        }

        public static Scene GetActiveScene() { return new Scene(s_active); }
        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded) return false;
            s_active = scene.m_data;
            return true;
        }
        public static Scene GetSceneByName(string name)
        {
            foreach (SceneData d in s_loaded) if (d.name == name) return new Scene(d);
            return new Scene(null);
        }

        /// <summary>
        /// Any scene name loads here as a new empty scene, unlike Unity, which logs an error and
        /// loads nothing for a scene that is not in the Build Settings.
        /// </summary>
        public static void LoadScene(string sceneName) { LoadSceneAsync(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { LoadSceneAsync(sceneName, mode); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            s_pending.Add(new KeyValuePair<AsyncOperation, Action>(op, () => Load(sceneName, mode)));
            return op;
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName) { return UnloadSceneAsync(GetSceneByName(sceneName)); }
        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            SceneData d = scene.m_data;
            if (d == null || !d.loaded || d.unloading || s_loaded.Count < 2) return null;
            d.unloading = true;
            var op = new AsyncOperation();
            s_pending.Add(new KeyValuePair<AsyncOperation, Action>(op, () => Unload(d)));
            return op;
        }

        public static void MoveGameObjectToScene(GameObject go, Scene scene)
        {
            if ((object)go.transform.m_parent != null) throw new ArgumentException("Gameobject is not a root in a scene");
            if (!scene.isLoaded) throw new ArgumentException("Scene is not loaded");
            go.m_scene = scene.m_data;
        }

        // Called by PlayerLoop at the start of a frame: performs the loads and unloads asked before it.
        internal static void Tick()
        {
            var work = s_pending.ToArray();
            s_pending.Clear();
            foreach (var p in work)
            {
                p.Value();
                p.Key.isDone = true;
            }
        }

        private static void Load(string name, LoadSceneMode mode)
        {
            var d = new SceneData { name = name, loaded = true };
            if (mode == LoadSceneMode.Single)
            {
                s_active = d;
                foreach (SceneData old in s_loaded.ToArray()) Unload(old);
                Time.s_levelLoad = Time.s_time;
            }
            s_loaded.Add(d);
            try { sceneLoaded?.Invoke(new Scene(d), mode); }
            catch (Exception e) { Debug.LogException(e); }
        }

        private static void Unload(SceneData d)
        {
            foreach (Transform t in Transform.s_roots.ToArray())
                if (t.gameObject.m_scene == d) Object.DestroyNow(t.gameObject);
            d.loaded = false;
            s_loaded.Remove(d);
            if (s_active == d) s_active = s_loaded.Count > 0 ? s_loaded[0] : null;
            try { sceneUnloaded?.Invoke(new Scene(d)); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }
}
