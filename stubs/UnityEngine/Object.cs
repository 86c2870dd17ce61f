// Stand-in for the Unity engine's UnityEngine.Object (no engine runs here): names, instance ids, destruction,
// Instantiate (copies a GameObject tree with its components) and the "== null" of a destroyed object.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        private static int s_nextId = 1;
        private int m_id = s_nextId++;
        internal string m_name = "";
        internal bool m_destroyed;

        public string name
        {
            get { return this is Component c && (object)c.gameObject != null ? c.gameObject.m_name : m_name; }
            set
            {
                if (this is Component c && (object)c.gameObject != null) c.gameObject.m_name = value;
                else m_name = value;
            }
        }
        public HideFlags hideFlags { get; set; }

        public int GetInstanceID() { return m_id; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.m_destroyed;
            bool bNull = ReferenceEquals(b, null) || b.m_destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object other) { return other is Object o ? this == o : (other == null && this == null); }
        public override int GetHashCode() { return m_id; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        // Destroy happens at the end of the current frame (or once t seconds of game time have passed).
        public static void Destroy(Object obj, float t = 0f)
        {
            if ((object)obj != null && !obj.m_destroyed) PlayerLoop.s_destroys.Add(new KeyValuePair<Object, double>(obj, Time.s_time + t));
        }
        public static void DestroyObject(Object obj) { Destroy(obj); }
        public static void DestroyImmediate(Object obj) { DestroyNow(obj); }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.m_destroyed) return;
            if (obj is GameObject go) go.DestroyTree();
            else if (obj is Transform) Debug.LogError("Can't destroy Transform component of '" + obj.name + "'.");
            else if (obj is Component c && (object)c.gameObject != null) c.gameObject.RemoveComponent(c);
            else obj.m_destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if ((object)go == null) return;
            if ((object)go.transform.m_parent != null) Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
            else go.m_scene = SceneManager.s_ddol;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original); }

        // Like Unity, a copied component gets a fresh instance (its constructor runs) and then the fields Unity
        // would serialize: public or [SerializeField] ones of game types, all fields of engine (stand-in) types.
        // References to objects inside the copied tree are rebound to their copies; arrays and lists are copied.
        private static Object Clone(Object original)
        {
            if ((object)original == null || original.m_destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>();
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = GameObject.CloneTree(src, null, map, pairs);
            root.m_name = src.m_name + "(Clone)";
            foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
            root.transform.m_pos = src.transform.position;
            root.transform.m_rot = src.transform.rotation;
            root.RefreshActive();
            return map[original];
        }

        private static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || !Copyable(f.FieldType)) continue;
                    if (!engine && (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)))) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map));
                }
            }
        }

        private static bool Copyable(Type t)
        {
            return t.IsValueType || t == typeof(string) || t.IsArray || typeof(Object).IsAssignableFrom(t)
                || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                || (t.IsClass && !typeof(Delegate).IsAssignableFrom(t) && t.Namespace != "UnityEngine.Events"
                    && (t.Assembly == typeof(Object).Assembly || (t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly)));
        }

        private static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
            if (v is Array a)
            {
                Array b = (Array)a.Clone();
                if (!a.GetType().GetElementType().IsValueType && a.Rank == 1)
                    for (int i = 0; i < b.Length; i++) b.SetValue(CopyValue(b.GetValue(i), map), i);
                return b;
            }
            if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var n = (IList)Activator.CreateInstance(v.GetType());
                foreach (object x in l) n.Add(CopyValue(x, map));
                return n;
            }
            // Instances of [Serializable] classes and of engine-type classes, such as an
            // AnimationCurve field, reach this line and are shared by reference between the
            // original and the copy; Unity copies such plain serialized class objects by value on
            // Instantiate.
            return v;
        }
    }

    /// <summary>
    /// Only HideAndDontSave is declared here; Unity's HideFlags also has members such as None,
    /// HideInHierarchy and DontSave.
    /// </summary>
    public enum HideFlags { HideAndDontSave = 61 }
}
