using UnityEngine;

/// <summary>
/// Death fade of a character part: once enabled (DeadComponent.DoDead) it raises "_Dead" on its
/// renderer's materials from 0 to 1 over m_Time seconds.
/// </summary>
public class CharDeadExp : MonoBehaviour
{
    public float m_Time = 1f;
    private float m_Passed;

    void Update()
    {
        m_Passed += Time.deltaTime;
        Renderer render = GetComponent<Renderer>();
        if (render != null)
        {
            foreach (Material mat in render.materials)
            {
                mat.SetFloat("_Dead", Mathf.Clamp01(m_Passed / m_Time));
            }
        }
        if (m_Passed >= m_Time)
        {
            enabled = false;
        }
    }
}
