/*
 * Loads guide prefabs by step name. As each object arrives, it runs any action and any one-shot
 * Lua callback registered under that name, stores the object in goMaps, optionally moves it to the
 * front UI layer and resets its local placement. A callback fires only if it was registered before
 * the load completes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FKGuideLoadComponent : LoadComponent
{
    private string TargetAssetPath = "GuideAssets/";

    private string AssetExtName = ".asset";

    private string TargetPrefabPath = "Guide/";

    private string PrefabExtName = ".prefab";

    /// <summary>
    /// Lua callbacks keyed by load name; each one fires once, after which its entry is set to null.
    /// </summary>
    private Dictionary<string, LCCB> luafunctions = new Dictionary<string, LCCB>();

    private Dictionary<string, Action<object>> actions = new Dictionary<string, Action<object>>();

    public Dictionary<string, GameObject> goMaps = new Dictionary<string, GameObject>();

    public bool NeedFront = true;

    public void SetLCCB(string name, LCCB lccb)
    {
        luafunctions[name] = lccb;
    }

    public void SetCallback(string name, Action<object> action)
    {
        actions[name] = action;
    }

    public void LoadGuide(string guideStep)
    {
        string guidePrefab = "Guide_" + guideStep;
        string url = TargetPrefabPath + guidePrefab + PrefabExtName;
        Load(url, typeof(GameObject), guideStep);
    }

    /// <summary>
    /// Loads the path as given under the name "default", so only callbacks registered as "default"
    /// run, and goMaps["default"] holds the latest such object.
    /// </summary>
    public void LoadComponent(string name)
    {
        string url = name;

        Load(url, typeof(GameObject), "default");
    }

    public override void OnLoadedGameObject(GameObject obj, string file, string name)
    {
        base.OnLoadedGameObject(obj, file, name);
        if (actions.ContainsKey(name))
        {
            actions[name](obj);
        }
        if (luafunctions.ContainsKey(name) && luafunctions[name] != null)
        {
            luafunctions[name].CallBack();
            luafunctions[name] = null;
        }

        // Replaces any earlier object stored under the same name.
        goMaps[name] = obj;
        if (NeedFront)
        {
            UIRoot.EnterFront(null, obj);

        }
        // Applied after the optional EnterFront call, so the object ends at its local origin, at
        // unit scale and last among its siblings.
        obj.transform.localPosition = new Vector3(0f, 0f, 0f);
        obj.transform.localScale = new Vector3(1f, 1f, 1f);
        obj.transform.SetAsLastSibling();
    }

    public override void OnLoadedScriptableObj(ScriptableObject so, string file, string name)
    {
        base.OnLoadedScriptableObj(so, file, name);


    }

}
