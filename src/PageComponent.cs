/*
 * Puts its GameObject into one of PageManager's four page slots according to m_id and swaps the
 * page material by file name. The material goes on the MeshRenderer for ids 0 and 1, and on the
 * SkinnedMeshRenderer for the animated pages. A render queue override can be applied as well.
 */
using com.tencent.pandora;
using UnityEngine;


public class PageComponent : LoadComponent
{
    public int m_id;
    bool m_editorRenderQueue = false;
    int m_renderQueue = 3000;
    private void Awake()
    {
        InitPage();
        // The animated pages, ids 2 and 3, start hidden. Only the static left and right pages
        // begin visible.
        if (m_id>1)
            gameObject.SetActive(false);
    }
    /// <summary>
    /// Ids 0–3 map to left, right, animated left and animated right. Any other id registers
    /// nothing.
    /// </summary>
    protected void InitPage()
    {
        if (m_id == 0)
        {
            PageManager.GetInstance().m_goLeft = gameObject;
        }
        else if (m_id == 1)
        {
            PageManager.GetInstance().m_goRight = gameObject;
        }
        else if (m_id == 2)
        {
            PageManager.GetInstance().m_goAnimLeft = gameObject;
        }
        else if (m_id == 3)
        {
            PageManager.GetInstance().m_goAnimRight = gameObject;
        }

    }

    public void ChangeMaterial(string fileName)
    {
        // Clears any render queue override left from the other overload.
        m_editorRenderQueue = false;
        m_renderQueue = 3000;
        UnloadAll();
        Load("Scene/Online/PageMaterials/" + fileName + ".mat", typeof(Material),fileName);
    }
    /// <summary>
    /// Sets the flag and value here so OnLoadedMaterial can apply the queue once the material
    /// arrives.
    /// </summary>
    public void ChangeMaterial(string fileName,int renderQueue)
    {
        m_editorRenderQueue = true;
        m_renderQueue = renderQueue;
        UnloadAll();
        Load("Scene/Online/PageMaterials/" + fileName + ".mat", typeof(Material), fileName);
    }
    public override void OnLoadedMaterial(Material mat, string file, string name)
    {
        base.OnLoadedMaterial(mat, file, name);
        // Ids 0 and 1 are static pages with a MeshRenderer. Higher ids expect a
        // SkinnedMeshRenderer, and the renderer is used without a null check.
        if (m_id < 2)
        {
            MeshRenderer mr = gameObject.GetComponent<MeshRenderer>();
            mr.material = mat;
            if (m_editorRenderQueue)
            {
                mr.material.renderQueue = m_renderQueue;
            }
        }
        else
        {
            SkinnedMeshRenderer smr = gameObject.GetComponent<SkinnedMeshRenderer>();
            smr.material = mat;
            if (m_editorRenderQueue)
            {
                smr.material.renderQueue = m_renderQueue;
            }
        }
    }
}
