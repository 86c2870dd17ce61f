// Stand-in for the Unity engine's Material, Shader and Mesh (no engine runs here): property bags that keep
// the values they are given.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();

        private Shader() { }

        public bool isSupported { get { return true; } }

        public static Shader Find(string name)
        {
            Shader shader;
            if (!s_shaders.TryGetValue(name, out shader) || shader == null)
            {
                shader = new Shader { name = name };
                s_shaders[name] = shader;
            }
            return shader;
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, object> m_values;
        private int m_renderQueue = -1;
        internal Renderer m_owner;

        private Material() : this((Shader)null) { }

        public Material(Shader shader)
        {
            this.shader = shader;
            m_values = new Dictionary<string, object>();
        }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            m_renderQueue = source.m_renderQueue;
            m_values = new Dictionary<string, object>(source.m_values);
        }

        public Shader shader { get; set; }

        // -1 means the shader's queue, which is the geometry queue here.
        public int renderQueue
        {
            get { return m_renderQueue >= 0 ? m_renderQueue : 2000; }
            set { m_renderQueue = value; }
        }

        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        private T Get<T>(string key)
        {
            object v;
            return m_values.TryGetValue(key, out v) && v is T ? (T)v : default(T);
        }

        public void SetFloat(string name, float value) { m_values[name] = value; }
        public void SetInt(string name, int value) { m_values[name] = (float)value; }
        public void SetColor(string name, Color value) { m_values[name] = value; }
        public void SetVector(string name, Vector4 value) { m_values[name] = value; }
        public void SetTexture(string name, Texture value) { m_values[name] = value; }
        public void SetTextureOffset(string name, Vector2 value) { m_values[name + "_Offset"] = value; }
        public float GetFloat(string name) { return Get<float>(name); }
        public Color GetColor(string name) { return Get<Color>(name); }
        public Texture GetTexture(string name) { return Get<Texture>(name); }

        // Copies the values set on the other material; the shader stays.
        public void CopyPropertiesFromMaterial(Material mat)
        {
            foreach (KeyValuePair<string, object> kv in mat.m_values) m_values[kv.Key] = kv.Value;
        }
    }

    public class Mesh : Object
    {
        private Vector3[] m_vertices = new Vector3[0];
        private Vector2[] m_uv = new Vector2[0];
        private Vector2[] m_uv2 = new Vector2[0];
        private int[] m_triangles = new int[0];
        private Color[] m_colors = new Color[0];

        public Vector3[] vertices { get { return (Vector3[])m_vertices.Clone(); } set { m_vertices = (Vector3[])value.Clone(); } }
        public Vector2[] uv { get { return (Vector2[])m_uv.Clone(); } set { m_uv = (Vector2[])value.Clone(); } }
        public Vector2[] uv2 { get { return (Vector2[])m_uv2.Clone(); } set { m_uv2 = (Vector2[])value.Clone(); } }
        public int[] triangles { get { return (int[])m_triangles.Clone(); } set { m_triangles = (int[])value.Clone(); } }
        public Color[] colors { get { return (Color[])m_colors.Clone(); } set { m_colors = (Color[])value.Clone(); } }

        public void MarkDynamic() { }

        public void Clear(bool keepVertexLayout)
        {
            m_vertices = new Vector3[0];
            m_uv = new Vector2[0];
            m_uv2 = new Vector2[0];
            m_triangles = new int[0];
            m_colors = new Color[0];
        }

        // The corners of the box around the vertices, in the mesh's own space; false for an empty mesh.
        internal bool GetBounds(out Vector3 min, out Vector3 max)
        {
            min = max = Vector3.zero;
            if (m_vertices.Length == 0) return false;
            min = max = m_vertices[0];
            foreach (Vector3 v in m_vertices)
            {
                min = new Vector3(Mathf.Min(min.x, v.x), Mathf.Min(min.y, v.y), Mathf.Min(min.z, v.z));
                max = new Vector3(Mathf.Max(max.x, v.x), Mathf.Max(max.y, v.y), Mathf.Max(max.z, v.z));
            }
            return true;
        }
    }
}
