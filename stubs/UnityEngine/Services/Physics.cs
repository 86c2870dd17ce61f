// Stand-in for the Unity engine's physics queries: LayerMask, Collider, BoxCollider, MeshCollider,
// RaycastHit and Physics.Raycast (no engine runs here): rays are tested against the boxes of the enabled
// colliders on active objects; no collider means no hit.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        // The built-in layers and the layers the game's code names.
        private static readonly string[] s_names =
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
            "Card", "Front3dLayer", "Character", "Invisible", "CheckPoint", "BanPick", "StartButton", "DepthLay",
        };

        public static int NameToLayer(string layerName)
        {
            return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(s_names, layerName);
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames)
            {
                int layer = NameToLayer(n);
                if (layer >= 0) mask |= 1 << layer;
            }
            return mask;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        // The box in the collider's own space; false when it has none.
        internal virtual bool LocalBox(out Vector3 min, out Vector3 max)
        {
            min = max = Vector3.zero;
            return false;
        }

        // Slab test in local space: the ray parameter is the same in both spaces, as the mapping is affine.
        internal bool Raycast(Ray ray, float maxDistance, out RaycastHit hit)
        {
            hit = default(RaycastHit);
            Vector3 min, max;
            if (!LocalBox(out min, out max)) return false;
            Vector3 o = transform.InverseTransformPoint(ray.origin);
            Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
            float tMin = 0f, tMax = maxDistance;
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < min[i] || o[i] > max[i]) return false;
                    continue;
                }
                float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                tMin = Mathf.Max(tMin, Mathf.Min(t1, t2));
                tMax = Mathf.Min(tMax, Mathf.Max(t1, t2));
                if (tMin > tMax) return false;
            }
            hit = new RaycastHit { collider = this, distance = tMin, point = ray.GetPoint(tMin) };
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override bool LocalBox(out Vector3 min, out Vector3 max)
        {
            min = center - size * 0.5f;
            max = center + size * 0.5f;
            return true;
        }
    }

    // Tested against the box around the vertices of the mesh of the object's MeshFilter.
    public class MeshCollider : Collider
    {
        internal override bool LocalBox(out Vector3 min, out Vector3 max)
        {
            MeshFilter filter = GetComponent<MeshFilter>();
            min = max = Vector3.zero;
            return filter != null && filter.mesh != null && filter.mesh.GetBounds(out min, out max);
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask);
            hitInfo = hits.Length > 0 ? hits[0] : default(RaycastHit);
            return hits.Length > 0;
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance) { return RaycastAll(ray, maxDistance, DefaultRaycastLayers); }

        // Nearest first.
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Transform root in Transform.s_roots)
            {
                foreach (Collider c in root.gameObject.GetComponentsInChildren<Collider>())
                {
                    RaycastHit hit;
                    if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && c.Raycast(ray, maxDistance, out hit))
                    {
                        hits.Add(hit);
                    }
                }
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }
    }
}
