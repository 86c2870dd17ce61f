// Stand-in for TextMesh Pro's TextMeshPro component (no rendering here).
using UnityEngine;

namespace TMPro
{
    public class TextMeshPro : MonoBehaviour
    {
        public string text;
    }
}
