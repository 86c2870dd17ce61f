/*
 * On Awake, sets every material of the object's SkinnedMeshRenderer and MeshRenderer, whichever
 * are present, to m_renderQueue.
 */
using UnityEngine;

public class ChangeRenderQueue : MonoBehaviour
{
    public int m_renderQueue = 3000;
	// Use this for initialization
	void Awake () {
        var meshRender = gameObject.GetComponent<SkinnedMeshRenderer>();
        if (meshRender)
        {
            // materials returns this renderer's instanced materials, so other objects sharing the
            // originals keep their queue.
            for (int i = 0; i < meshRender.materials.Length; i++)
            {
                meshRender.materials[i].renderQueue = m_renderQueue;
            }
        }

        var meshR = gameObject.GetComponent<MeshRenderer>();
        if (meshR)
        {
            for (int i = 0; i < meshR.materials.Length; i++)
            {
                meshR.materials[i].renderQueue = m_renderQueue;
            }
        }
	}
}
