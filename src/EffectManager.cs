/*
 * Creates an empty holder under _parent, attaches an Effect carrying the caller's callback and
 * starts its load, then returns the holder at once; the loaded prefab appears later as the
 * holder's child.
 */
using System;
using UnityEngine;

public class EffectManager : SingletonComponent<EffectManager>
{
    public GameObject Load(Transform _parent, String _path, String _name, Action<GameObject> _finished)
    {
        Log.LogXy("effect prefab = " + _path);
        GameObject parent = new GameObject();
        // SetParent keeps the world position, so position, rotation and scale are reset locally.
        parent.transform.SetParent(_parent);
        parent.transform.localPosition = Vector3.zero;
        parent.transform.localRotation = Quaternion.identity;
        parent.transform.localScale = Vector3.one;
        Effect effect = parent.AddComponent<Effect>();
        // Set before Load so the callback is already in place however soon the load completes.
        effect.LoadedFinished = _finished;
        effect.Load(_path, typeof(GameObject), _name);
        return parent;
    }
}
