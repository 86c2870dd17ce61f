// Stand-in for the Unity engine's GameObject (no engine runs here): components, activation, Find, scene.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        internal bool m_activeH = true;
        internal SceneData m_scene;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            m_name = name;
            m_scene = SceneManager.s_active;
            transform = new Transform();
            transform.gameObject = this;
            m_components.Add(transform);
            Transform.s_roots.Add(transform);
        }

        public Transform transform { get; internal set; }
        public int layer { get; set; }
        public bool isStatic { get; set; }
        public bool activeSelf { get { return m_activeSelf; } }
        public GameObject gameObject { get { return this; } }
        public Scene scene { get { return new Scene(transform.root.gameObject.m_scene); } }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value || m_destroyed) return;
            m_activeSelf = value;
            RefreshActive();
        }

        // Recomputes activeInHierarchy below this object, then sends Awake/OnEnable or OnDisable on the changes, so
        // that a message sees the whole hierarchy's new state.
        internal void RefreshActive()
        {
            List<GameObject> changed = new List<GameObject>();
            ComputeActive(changed);
            foreach (GameObject go in changed)
                foreach (Component c in go.m_components.ToArray())
                    if (c is MonoBehaviour mb)
                    {
                        if (go.m_activeH) PlayerLoop.Activate(mb);
                        else PlayerLoop.Deactivate(mb, true);
                    }
        }

        private void ComputeActive(List<GameObject> changed)
        {
            Transform p = transform.m_parent;
            bool now = m_activeSelf && !m_destroyed && ((object)p == null || p.gameObject.m_activeH);
            if (now == m_activeH) return;
            m_activeH = now;
            changed.Add(this);
            foreach (Transform child in transform.m_children) child.gameObject.ComputeActive(changed);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform)) return transform;
            if (componentType == typeof(RectTransform)) return transform as RectTransform ?? ReplaceTransform();
            foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if ((object)GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.gameObject = this;
            m_components.Add(c);
            if (c is MonoBehaviour mb)
            {
                PlayerLoop.s_behaviours.Add(mb);
                if (m_activeH) PlayerLoop.Activate(mb);
            }
            return c;
        }

        private RectTransform ReplaceTransform()
        {
            Transform old = transform;
            var rt = new RectTransform();
            rt.gameObject = this;
            rt.CopyFrom(old);
            rt.m_parent = old.m_parent;
            rt.m_children.AddRange(old.m_children);
            foreach (Transform c in rt.m_children) c.m_parent = rt;
            List<Transform> sibs = old.Siblings();
            sibs[sibs.IndexOf(old)] = rt;
            old.m_destroyed = true;
            m_components[m_components.IndexOf(old)] = rt;
            transform = rt;
            return rt;
        }

        internal void RemoveComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                PlayerLoop.Deactivate(mb, true);
                if (mb.m_awoken) PlayerLoop.Send(mb, "OnDestroy");
            }
            c.m_destroyed = true;
            m_components.Remove(c);
        }

        internal void DestroyTree()
        {
            var all = new List<GameObject>();
            Collect(all);
            foreach (GameObject go in all)
            {
                go.m_activeH = false;
                foreach (Component c in go.m_components.ToArray())
                    if (c is MonoBehaviour mb) PlayerLoop.Deactivate(mb, true);
            }
            foreach (GameObject go in all)
                foreach (Component c in go.m_components.ToArray())
                    if (c is MonoBehaviour mb && mb.m_awoken && !mb.m_destroyed) PlayerLoop.Send(mb, "OnDestroy");
            transform.Siblings().Remove(transform);
            foreach (GameObject go in all)
            {
                go.m_destroyed = true;
                foreach (Component c in go.m_components) c.m_destroyed = true;
            }
        }

        private void Collect(List<GameObject> into)
        {
            into.Add(this);
            foreach (Transform t in transform.m_children) t.gameObject.Collect(into);
        }

        // Builds an inactive copy of src's tree; Object.Instantiate copies the fields and activates it.
        internal static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var go = new GameObject(src.m_name);
            go.m_activeH = false;
            go.m_activeSelf = src.m_activeSelf;
            go.layer = src.layer;
            go.isStatic = src.isStatic;
            go.hideFlags = src.hideFlags;
            if (src.transform is RectTransform) go.ReplaceTransform();
            go.transform.CopyFrom(src.transform);
            map[src] = go;
            map[src.transform] = go.transform;
            if ((object)parent != null)
            {
                Transform.s_roots.Remove(go.transform);
                go.transform.m_parent = parent;
                parent.m_children.Add(go.transform);
            }
            foreach (Component c in src.m_components)
            {
                if (c is Transform) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = go;
                if (c is Behaviour b) ((Behaviour)n).m_enabled = b.m_enabled;
                go.m_components.Add(n);
                if (n is MonoBehaviour mb) PlayerLoop.s_behaviours.Add(mb);
                map[c] = n;
                pairs.Add(new KeyValuePair<Component, Component>(c, n));
            }
            foreach (Transform ch in src.transform.m_children) CloneTree(ch.gameObject, go.transform, map, pairs);
            return go;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>()
        {
            foreach (Component c in m_components) if (c is T t) return t;
            return default(T);
        }
        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            var all = new List<GameObject>();
            Collect(all);
            foreach (GameObject go in all)
                if (includeInactive || go.m_activeH)
                    foreach (Component c in go.m_components) if (c is T t) list.Add(t);
            return list.ToArray();
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; (object)t != null; t = t.m_parent)
                if (t.gameObject.m_activeH)
                    foreach (Component c in t.gameObject.m_components) if (c is T r) return r;
            return default(T);
        }

        // Only active objects; "a/b" finds an object b whose parent is a ("/a/b": a is a root).
        public static GameObject Find(string name)
        {
            string[] parts = name.Split('/');
            bool rooted = name.StartsWith("/");
            foreach (Transform r in Transform.s_roots.ToArray())
            {
                Transform hit = FindIn(r, parts, rooted);
                if ((object)hit != null) return hit.gameObject;
            }
            return null;
        }

        private static Transform FindIn(Transform t, string[] parts, bool rooted)
        {
            if (!t.gameObject.m_activeH || t.m_destroyed) return null;
            if (t.gameObject.m_name == parts[parts.Length - 1])
            {
                Transform p = t;
                int i = parts.Length - 1;
                for (; i >= (rooted ? 1 : 0) && (object)p != null && p.gameObject.m_name == parts[i]; i--) p = p.m_parent;
                if (i < (rooted ? 1 : 0) && (!rooted || (object)p == null)) return t;
            }
            foreach (Transform c in t.m_children)
            {
                Transform hit = FindIn(c, parts, rooted);
                if ((object)hit != null) return hit;
            }
            return null;
        }
    }
}
