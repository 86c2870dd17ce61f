// Stand-in for TextMesh Pro's TextMeshPro component (no rendering here).
using UnityEngine;

namespace TMPro
{
    public class TextMeshPro : MonoBehaviour
    {
        private string m_text = "";

        public string text
        {
            get { return m_text; }
            set { m_text = value ?? ""; }
        }
    }
}
