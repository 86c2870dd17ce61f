/*
 * On each enable, copies the shown map's "ReflectionMap" ambient color and cube map into this
 * object's material. It stops quietly if the map, the root object, the component or the renderer
 * is missing.
 */
using UnityEngine;

public class CubeComponent : MonoBehaviour
{
    void OnEnable()
    {
        TcgMapMono tcgMapMono = Singleton<TcgMapManager>.GetInstance().m_showTcgMap;
        if (null == tcgMapMono)
        {
            return;
        }

        GameObject rootObj;
        if (!tcgMapMono.m_rootGameObjects.TryGetValue("ReflectionMap", out rootObj))
        {
            return;
        }

        ReflectionMap reflectionMap = rootObj.GetComponent<ReflectionMap>();
        if (null == reflectionMap)
        {
            return;
        }

        MeshRenderer meshRenderer = gameObject.GetComponent<MeshRenderer>();
        if (null == meshRenderer)
        {
            return;
        }

        // Reading .material gives this renderer its own material instance, so other objects
        // sharing the material are not changed.
        Material mat = meshRenderer.material;
        mat.SetColor("_AmbColor", reflectionMap.m_Ambient);
        mat.SetTexture("_Cube", reflectionMap.m_CubMap);
    }
}
