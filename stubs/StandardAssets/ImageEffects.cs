// Stand-in for Unity Standard Assets' image effects BlurOptimized and BloomOptimized (settings only, no rendering).
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class BlurOptimized : MonoBehaviour
    {
        public float blurSize = 3.0f;
    }

    public class BloomOptimized : MonoBehaviour
    {
        public float threshold = 0.25f;
        public float intensity = 0.75f;
        public float blurSize = 1.0f;
        public Shader fastBloomShader;
        public Texture m_Tex;
    }
}
