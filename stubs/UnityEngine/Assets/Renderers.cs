// Stand-in for the Unity engine's renderer components: Renderer, MeshRenderer, SkinnedMeshRenderer,
// MeshFilter, TextMesh and ParticleSystem (no engine runs here, nothing is drawn).
namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material[] m_materials = new Material[0];

        public Material sharedMaterial
        {
            get { return m_materials.Length > 0 ? m_materials[0] : null; }
            set { m_materials = new Material[] { value }; }
        }

        // Reading gives this renderer its own copy of each shared material, made once.
        public Material material
        {
            get { return Instance(0); }
            set { sharedMaterial = value; }
        }

        public Material[] materials
        {
            get
            {
                for (int i = 0; i < m_materials.Length; i++) Instance(i);
                return (Material[])m_materials.Clone();
            }
        }

        private Material Instance(int i)
        {
            Material m = i < m_materials.Length ? m_materials[i] : null;
            if (m != null && m.m_owner == this) return m;
            m = m == null ? new Material((Shader)null) : new Material(m) { name = m.name + " (Instance)" };
            m.m_owner = this;
            Material[] copy = new Material[m_materials.Length > i ? m_materials.Length : i + 1];
            m_materials.CopyTo(copy, 0);
            copy[i] = m;
            m_materials = copy;
            return m;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
    }

    public class ParticleSystem : Component
    {
    }
}
