/*
 * Loads an object through the inherited LoadComponent; when it arrives, parents it under this
 * holder with an identity local transform, then passes it to LoadedFinished.
 */
using System;
using UnityEngine;

public class Effect : LoadComponent
{
    Action<GameObject> m_loadedFinished;
    public Action<GameObject> LoadedFinished
    {
        get { return m_loadedFinished; }
        set { m_loadedFinished = value; }
    }

    public override void OnLoadedGameObject(GameObject obj, String file,string name)
    {
        obj.transform.SetParent(transform);
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localRotation = Quaternion.identity;
        obj.transform.localScale = Vector3.one;
        if (LoadedFinished != null)
        {
            LoadedFinished(obj);
        }
    }
}
