/*
 * After the base loader handles a loaded object, clones its first child, names the clone s_Depth
 * and attaches it to the object. The clone goes on the DepthLay layer, and its material gets the
 * Tcg/TcgCDepth shader.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class CampaignLC : LoadComponent
{
    public static string s_Depth = "depth";
    public CampaignLC()
    {

    }
    public override void OnLoadedGameObject(GameObject obj, string file, string name)
    {
        base.OnLoadedGameObject(obj, file, name);
        GameObject go = obj.transform.GetChild(0).gameObject;
        GameObject depth = GameObject.Instantiate(go);
        depth.transform.parent = obj.transform;
        depth.name = s_Depth;
        depth.layer = LayerMask.NameToLayer("DepthLay");
        MeshRenderer mr = depth.GetComponent<MeshRenderer>();
        mr.material.shader = Shader.Find("Tcg/TcgCDepth");
    }
}
