// Stand-in for the Unity engine's Transform and RectTransform (no engine runs here): hierarchy and
// local/world position, rotation and scale computed with the real math.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        /// <summary>
        /// Roots of every scene share this one list, so a root's GetSiblingIndex and
        /// SetSiblingIndex count across all scenes; Unity keeps the order of the roots of each
        /// scene separately.
        /// </summary>
        internal static readonly List<Transform> s_roots = new List<Transform>();
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        internal Vector3 m_pos = Vector3.zero;
        internal Quaternion m_rot = Quaternion.identity;
        internal Vector3 m_scale = Vector3.one;

        internal virtual void CopyFrom(Transform t)
        {
            m_pos = t.m_pos;
            m_rot = t.m_rot;
            m_scale = t.m_scale;
        }

        internal List<Transform> Siblings() { return (object)m_parent != null ? m_parent.m_children : s_roots; }

        public Vector3 localPosition { get { return m_pos; } set { m_pos = value; } }
        public Quaternion localRotation { get { return m_rot; } set { m_rot = value; } }
        public Vector3 localScale { get { return m_scale; } set { m_scale = value; } }
        public Vector3 localEulerAngles { get { return m_rot.eulerAngles; } set { m_rot = Quaternion.Euler(value); } }

        public Vector3 position
        {
            get { return (object)m_parent == null ? m_pos : m_parent.TransformPoint(m_pos); }
            set { m_pos = (object)m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return (object)m_parent == null ? m_rot : m_parent.rotation * m_rot; }
            set { m_rot = (object)m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        /// <summary>
        /// The scales along the chain are multiplied component by component, leaving out rotation;
        /// Unity derives lossyScale from the world matrix, so the two can differ under a rotated
        /// parent that is not scaled evenly.
        /// </summary>
        public Vector3 lossyScale { get { return (object)m_parent == null ? m_scale : Vector3.Scale(m_parent.lossyScale, m_scale); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = m_pos + m_rot * Vector3.Scale(m_scale, p);
            return (object)m_parent == null ? v : m_parent.TransformPoint(v);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(m_rot) * (((object)m_parent == null ? p : m_parent.InverseTransformPoint(p)) - m_pos);
            return Div(v, m_scale);
        }

        private static Vector3 Div(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
        }

        public void LookAt(Transform target) { LookAt(target.position); }
        public void LookAt(Vector3 worldPosition, Vector3 worldUp) { Vector3 d = worldPosition - position; if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d, worldUp); }
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d, Vector3.up);
        }

        public Transform parent { get { return m_parent; } set { SetParent(value, true); } }
        public Transform root { get { Transform t = this; while ((object)t.m_parent != null) t = t.m_parent; return t; } }
        public int childCount { get { return m_children.Count; } }
        public Transform GetChild(int index) { return m_children[index]; }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, m_parent)) return;
            for (Transform t = p; (object)t != null; t = t.m_parent)
                if (ReferenceEquals(t, this))
                {
                    Debug.LogError("Can't set '" + name + "' as a child of itself or of its own child.");
                    return;
                }
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            var scene = root.gameObject.m_scene;
            Siblings().Remove(this);
            m_parent = p;
            Siblings().Add(this);
            if ((object)p == null) gameObject.m_scene = scene;
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                m_scale = (object)p == null ? ws : Div(ws, p.lossyScale);
            }
            gameObject.RefreshActive();
        }

        public int GetSiblingIndex() { return Siblings().IndexOf(this); }
        public void SetSiblingIndex(int index)
        {
            List<Transform> s = Siblings();
            s.Remove(this);
            s.Insert(Math.Max(0, Math.Min(index, s.Count)), this);
        }
        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        // A name, or a path "a/b" of names of descendants; inactive children are found too.
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (Transform c in t.m_children) if (c.name == part) { next = c; break; }
                if ((object)next == null) return null;
                t = next;
            }
            return t;
        }
    }

    // localPosition stays the stored value; anchoredPosition is the pivot's offset from the anchor reference
    // point in the parent's rect (the pivot is the centre). Changing anchors keeps anchoredPosition, as Unity does.
    public sealed class RectTransform : Transform
    {
        private readonly Vector2 m_pivot = new Vector2(0.5f, 0.5f);
        private Vector2 m_anchorMin = new Vector2(0.5f, 0.5f), m_anchorMax = new Vector2(0.5f, 0.5f);

        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
        public Vector2 anchorMin { get { return m_anchorMin; } set { Vector2 a = anchoredPosition; m_anchorMin = value; anchoredPosition = a; } }
        public Vector2 anchorMax { get { return m_anchorMax; } set { Vector2 a = anchoredPosition; m_anchorMax = value; anchoredPosition = a; } }

        internal override void CopyFrom(Transform t)
        {
            base.CopyFrom(t);
            if (t is RectTransform r)
            {
                m_anchorMin = r.m_anchorMin;
                m_anchorMax = r.m_anchorMax;
                sizeDelta = r.sizeDelta;
            }
        }

        public Rect rect
        {
            get
            {
                Vector2 ps = m_parent is RectTransform r ? r.rect.size : Vector2.zero;
                float w = ps.x * (m_anchorMax.x - m_anchorMin.x) + sizeDelta.x;
                float h = ps.y * (m_anchorMax.y - m_anchorMin.y) + sizeDelta.y;
                return new Rect(-m_pivot.x * w, -m_pivot.y * h, w, h);
            }
        }

        private Vector2 AnchorRef()
        {
            if (!(m_parent is RectTransform r)) return Vector2.zero;
            Rect pr = r.rect;
            return new Vector2(pr.x + pr.width * (m_anchorMin.x + (m_anchorMax.x - m_anchorMin.x) * m_pivot.x),
                pr.y + pr.height * (m_anchorMin.y + (m_anchorMax.y - m_anchorMin.y) * m_pivot.y));
        }

        public Vector2 anchoredPosition
        {
            get { Vector2 a = AnchorRef(); return new Vector2(m_pos.x - a.x, m_pos.y - a.y); }
            set { Vector2 a = AnchorRef(); m_pos = new Vector3(value.x + a.x, value.y + a.y, m_pos.z); }
        }
        public Vector3 anchoredPosition3D
        {
            get { Vector2 a = anchoredPosition; return new Vector3(a.x, a.y, m_pos.z); }
            set { anchoredPosition = new Vector2(value.x, value.y); m_pos = new Vector3(m_pos.x, m_pos.y, value.z); }
        }
    }
}
