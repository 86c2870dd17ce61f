/*
 * Lets Lua scripts open UI panels and fill them with prefabs, sprites and downloaded textures.
 * LuaUIManager creates one stretched root object per panel name, keeps it in a name map, and adds
 * a LuaUILoadCompent that issues each load either immediately or asynchronously according to the
 * shared sync flag. The component caches loaded sprites, collapses repeated requests for one name
 * into a single load, and when a load finishes calls every queued Lua callback once and then
 * disposes it. LuaHelper hands out lazily created shared instances for Lua to reach.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using LuaInterface;

/// <summary>
/// Each getter creates its instance on the first call and returns that same instance afterwards.
/// </summary>
public static class LuaHelper
{
    static LuaUIManager luaUIManager = null;
    static FKLuaUIManager m_fxLuaUIManager = null;
    static UnityEngine.PlayerPrefs playerPrefs = null;
    public static UnityEngine.PlayerPrefs GetPlayerPrefs()
    {
        if (playerPrefs == null)
        {
            playerPrefs = new UnityEngine.PlayerPrefs();
        }
        return playerPrefs;
    }
    public static LuaUIManager GetLuaUIManager()
    {
        if (luaUIManager == null)
        {
            luaUIManager = new LuaUIManager();
        }
        return luaUIManager;
    }
    public static FKLuaUIManager GetFxLuaUIManager()
    {
        if (m_fxLuaUIManager == null)
        {
            m_fxLuaUIManager = new FKLuaUIManager();
        }
        return m_fxLuaUIManager;
    }
}
/// <summary>
/// Loader attached to each panel root. funcMap holds pending Lua callbacks keyed by panel name for
/// prefabs and by resource name for sprites, imageMap holds Images waiting for a sprite,
/// loadedSprite caches every sprite this panel has received, and loadingRes lists names whose load
/// is in flight so a second request only queues instead of loading again.
/// </summary>
class LuaUILoadCompent : LoadComponent
{
    Dictionary<string, List<LuaFunction>> funcMap = new Dictionary<string, List<LuaFunction>>();
    Dictionary<string, List<UnityEngine.UI.Image>> imageMap = new Dictionary<string, List<UnityEngine.UI.Image>>();
    Dictionary<string, UnityEngine.Sprite> loadedSprite = new Dictionary<string, UnityEngine.Sprite>();
    List<string> loadingRes = new List<string>();
    public void loadPrefab( string resName, string panelName, LuaFunction func)
    {
        // Replaces rather than extends any callback list for this panel, so callbacks still queued
        // by an earlier loadPrefab with the same panel name are dropped without being called.
        funcMap[panelName] = new List<LuaFunction>();
        if(func != null)
        {
            funcMap[panelName].Add(func);
        }
        
        // The panel name, not the resource name, is passed as the load's name, which is how
        // OnLoadedGameObject finds these callbacks; for example resName "Shop" loads
        // "UI/prefab/Shop.prefab".
        if (LuaHelper.GetLuaUIManager().GetSyncFlag())
        {
            LoadImm("UI/prefab/"+resName+".prefab", typeof(UnityEngine.GameObject), panelName);
        }
        else
        {
            Load("UI/prefab/" + resName + ".prefab", typeof(UnityEngine.GameObject), panelName);
        }        
    }
    public override void OnDestroy()
    {
        // Clears only the sprite cache; pending callback and Image lists are left as they are.
        loadedSprite.Clear();
        base.OnDestroy();
    }

    public void loadSprite(string resName, LuaFunction func)
    {
        if (loadedSprite.ContainsKey(resName))
        {
            // Cached sprite: the callback runs at once with the sprite and the LuaTable read back
            // from func, the table LuaUIManager attached with PushObject, and func is then
            // disposed since it is used once.
            LuaTable lt = func.CheckObject(typeof(LuaTable)) as LuaTable;
            func.Call(loadedSprite[resName], lt);
            func.Dispose();
        }
        else
        {
            if (!funcMap.ContainsKey(resName))
            {
                funcMap[resName] = new List<LuaFunction>();
            }
            funcMap[resName].Add(func);
            // Only the first request for a name starts a load; later ones join the queue and are
            // served by the same OnLoadedSprite call. Example: two requests for one name before it
            // arrives give one load and two callbacks.
            if (!loadingRes.Contains(resName))
            {
                loadingRes.Add(resName);
                // Atlas sprites are loaded from "UI/Atlas/" plus resName, but the bare resName is
                // the load name, so this method and loadResSprite share one cache and one queue
                // for equal strings.
                if (LuaHelper.GetLuaUIManager().GetSyncFlag())
                {
                    LoadImm("UI/Atlas/" + resName, typeof(UnityEngine.Sprite), resName);
                }
                else
                {
                    Load("UI/Atlas/" + resName, typeof(UnityEngine.Sprite), resName);
                }   
            }
        }
    }
    /// <summary>
    /// Same as the callback form of loadSprite, except resName is used as the full resource path
    /// with no folder prefix.
    /// </summary>
    public void loadResSprite(string resName, LuaFunction func)
    {
        if (loadedSprite.ContainsKey(resName))
        {
            LuaTable lt = func.CheckObject(typeof(LuaTable)) as LuaTable;
            func.Call(loadedSprite[resName],lt);
            func.Dispose();
        }
        else
        {
            if (!funcMap.ContainsKey(resName))
            {
                funcMap[resName] = new List<LuaFunction>();
            }
            funcMap[resName].Add(func);
            if (!loadingRes.Contains(resName))
            {
                loadingRes.Add(resName);
                if (LuaHelper.GetLuaUIManager().GetSyncFlag())
                {
                    LoadImm(resName, typeof(UnityEngine.Sprite), resName);
                }
                else
                {
                    Load(resName, typeof(UnityEngine.Sprite), resName);
                }
            }
        }
    }
    public override void OnLoadedGameObject(UnityEngine.GameObject obj, string file, string name)
    {
        base.OnLoadedGameObject(obj, file, name);
        // Switches the loaded object off and on so its components receive a disable and an enable
        // before the Lua callbacks see it.
        obj.SetActive(false);
        obj.SetActive(true);
        // Each queued callback receives the object once and is disposed; the list is emptied but
        // its key stays in funcMap.
        if (funcMap.ContainsKey(name))
        {
            foreach (var func in funcMap[name])
            {
                func.Call(obj);
                func.Dispose();
            }
            funcMap[name].Clear();
        }
    }
    public override void OnLoadedSprite(UnityEngine.Sprite sp, string file, string name)
    {
        base.OnLoadedSprite(sp, file, name);
        // Caching before the callbacks run means a request made from inside a callback is answered
        // from the cache instead of starting a new load.
        loadedSprite[name] = sp;
        loadingRes.Remove(name);
        if (funcMap.ContainsKey(name))
        {
            foreach (var func in funcMap[name])
            {
                LuaTable lt = func.CheckObject(typeof(LuaTable)) as LuaTable;
                func.Call(sp, lt);
                func.Dispose();
            }
            funcMap[name].Clear();
        }    
        // Images queued by the Image overloads are filled next; the null check skips Images
        // destroyed while the sprite was loading, since Unity's null comparison also matches
        // destroyed objects.
        if(imageMap.ContainsKey(name))
        {
            foreach (var iamge in imageMap[name])
            {
                if (null != iamge)
                {
                    iamge.sprite = sp;
                }
            }
            imageMap[name].Clear();
        }

    }
    /// <summary>
    /// Image form: a cached sprite is assigned at once, otherwise the Image waits in imageMap and
    /// receives the sprite in OnLoadedSprite; the load is shared with callback requests for the
    /// same name.
    /// </summary>
    public void loadSprite(string resName, UnityEngine.UI.Image image)
    {
        if (loadedSprite.ContainsKey(resName))
        {
            image.sprite = loadedSprite[resName];
        }
        else
        {
            if (!imageMap.ContainsKey(resName))
            {
                imageMap[resName] = new List<UnityEngine.UI.Image>();
            }
            imageMap[resName].Add(image);
            if (!loadingRes.Contains(resName))
            {
                loadingRes.Add(resName);
                if (LuaHelper.GetLuaUIManager().GetSyncFlag())
                {
                    LoadImm("UI/Atlas/" + resName, typeof(UnityEngine.Sprite), resName);
                }
                else
                {
                    Load("UI/Atlas/" + resName, typeof(UnityEngine.Sprite), resName);
                }
            }
        }
    }
    /// <summary>
    /// Like the Image form of loadSprite, but resName is the full resource path.
    /// </summary>
    public void loadResSprite(string resName, UnityEngine.UI.Image image)
    {
        if (loadedSprite.ContainsKey(resName))
        {
            image.sprite = loadedSprite[resName];
        }
        else
        {
            if (!imageMap.ContainsKey(resName))
            {
                imageMap[resName] = new List<UnityEngine.UI.Image>();
            }
            imageMap[resName].Add(image);
            if (!loadingRes.Contains(resName))
            {
                loadingRes.Add(resName);
                if (LuaHelper.GetLuaUIManager().GetSyncFlag())
                {
                    LoadImm(resName, typeof(UnityEngine.Sprite), resName);
                }
                else
                {
                    Load(resName, typeof(UnityEngine.Sprite), resName);
                }
            }
        }
    }
    public void DownloadTexture( string url , UnityEngine.UI.Image comp)
    {
        // Runs as a coroutine on this panel's component, so destroying the panel root stops a
        // download that has not finished.
        StartCoroutine(DoDownloadText1(url, comp));
    }
    IEnumerator DoDownloadText1(string url, UnityEngine.UI.Image comp)
    {
        WWW www = new WWW(url);
        yield return www;
        try
        {
            // The sprite is set only for a finished, error-free download whose target Image still
            // exists; Sprite.Create uses the whole texture with a bottom-left pivot. Exceptions
            // are logged, and the WWW is disposed in finally either way.
            if (www.isDone && www.error == null && comp!=null)
            {
                comp.sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height),Vector2.zero);
            }
        }
        catch (System.Exception e)
        {
            Debugger.LogError(e.Message);
        }
        finally
        {
            www.Dispose();
        }
        yield return null;
    }
}
/// <summary>
/// Tracks panel roots by name for Lua. m_isUseSync starts true, so loads are immediate until Lua
/// calls SetSyncFlag(false); the flag is read at each load request, so a change affects only later
/// requests.
/// </summary>
public class LuaUIManager
{
    Dictionary<string, GameObject> panelRootMap = new Dictionary<string, GameObject>();
    bool m_isUseSync = true;
    public LuaUIManager()
    {

    }
    public void SetSyncFlag(bool isSync)
    {
        m_isUseSync = isSync;
    }
    public bool GetSyncFlag()
    {
        return m_isUseSync;
    }
    public GameObject openPanel(string resName, string panelName, LuaFunction func, UnityEngine.GameObject parentGameObj)
    {
        // Without a parent the root goes under the object at "UI_Root/depth1"; GameObject.Find
        // returns only active objects, so that path must exist and be active.
        GameObject panelRoot = new GameObject();
        if (null == parentGameObj)
        {
            panelRoot.transform.SetParent(GameObject.Find("UI_Root/depth1").transform);
        }
        else
        {
            panelRoot.transform.SetParent(parentGameObj.transform);
        }        
        panelRoot.transform.localScale = Vector3.one;
        panelRoot.transform.localPosition = Vector3.zero;
        // Adding a RectTransform turns the plain Transform into one; anchors 0..1 with zero size
        // delta stretch the root to fill its parent exactly.
        RectTransform re = panelRoot.AddComponent<RectTransform>();
        re.anchorMin = new Vector2(0, 0);
        re.anchorMax = new Vector2(1, 1);
        re.sizeDelta = new Vector2(0, 0);

        // Reusing a panel name overwrites the entry, so the earlier root stays in the scene but is
        // no longer tracked here.
        panelRootMap[panelName] = panelRoot;

        panelRoot.name = panelName;

        // The root is returned before the prefab arrives; func receives the prefab later through
        // the component's OnLoadedGameObject.
        LuaUILoadCompent compent = panelRoot.AddComponent<LuaUILoadCompent>();
        compent.loadPrefab(resName, panelName, func);
        return panelRoot;
    }
    public void setPanelDepth(string panelName, string rootName)
    {
        // Moves a tracked panel under UI_Root/rootName and re-stretches it to fill that parent;
        // unknown panel names are ignored.
        if (panelRootMap.ContainsKey(panelName))
        {
            UnityEngine.GameObject panelRoot = panelRootMap[panelName];
            panelRoot.transform.SetParent(GameObject.Find("UI_Root/"+rootName).transform);
            panelRoot.transform.localScale = Vector3.one;
            panelRoot.transform.localPosition = Vector3.zero;
            UnityEngine.RectTransform re = panelRoot.GetComponent<UnityEngine.RectTransform>();
            if (re == null)
            {
                re = panelRoot.AddComponent<UnityEngine.RectTransform>();
            }
            
            re.anchorMin = new Vector2(0, 0);
            re.anchorMax = new Vector2(1, 1);
            re.sizeDelta = new Vector2(0, 0);
        }
    }
    public void loadPanelSprite(string resName, string panelName, LuaFunction func, LuaTable param)
    {
        // The Lua table param travels with func via PushObject and is handed back to the callback
        // together with the sprite. Unknown panel names do nothing: func is neither called nor
        // disposed.
        if (panelRootMap.ContainsKey(panelName))
        {
            func.PushObject(param);            
            LuaUILoadCompent compent = panelRootMap[panelName].GetComponent<LuaUILoadCompent>();
            compent.loadSprite(resName, func);
        }
    }
    public void setSpriteInPanel(string resName, string panelName, UnityEngine.UI.Image image)
    {
        if (panelRootMap.ContainsKey(panelName))
        {
            LuaUILoadCompent compent = panelRootMap[panelName].GetComponent<LuaUILoadCompent>();
            compent.loadSprite(resName, image);
        }
    }
    public void setResSpriteInPanel(string resName, string panelName, UnityEngine.UI.Image image)
    {
        if (panelRootMap.ContainsKey(panelName))
        {
            LuaUILoadCompent compent = panelRootMap[panelName].GetComponent<LuaUILoadCompent>();
            compent.loadResSprite(resName, image);
        }
    }
    public void loadResSprite(string resName, string panelName, LuaFunction func, LuaTable param)
    {
        if (panelRootMap.ContainsKey(panelName))
        {
            func.PushObject(param);
            LuaUILoadCompent compent = panelRootMap[panelName].GetComponent<LuaUILoadCompent>();
            compent.loadResSprite(resName, func);
        }
    }

    public void changeBlurState(bool state)
    {
        // Toggles the RadialBlur effect on the object named UICamera; both the object and the
        // component must exist.
        GameObject go = GameObject.Find("UICamera");
        go.GetComponent<RadialBlur>().enabled = state;
    }

    public void DownloadTexture( string url, string panelName, UnityEngine.UI.Image comp)
    {
        if (panelRootMap.ContainsKey(panelName))
        {
            LuaUILoadCompent compent = panelRootMap[panelName].GetComponent<LuaUILoadCompent>();
            compent.DownloadTexture(url,comp);
        }
    }
    /// <summary>
    /// The map entry is removed even when nothing is found. The tracked root is used;
    /// GameObject.Find, which returns only an active object with that name, serves untracked
    /// names. Destroy is deferred to the end of the frame.
    /// </summary>
    public void closePanel(string panelName)
    {
        GameObject panelRoot;
        if (!panelRootMap.TryGetValue(panelName, out panelRoot))
        {
            panelRoot = GameObject.Find(panelName);
        }
        panelRootMap.Remove(panelName);
        if (panelRoot != null)
        {
            UnityEngine.Object.Destroy(panelRoot);
        }
    }
    public void destroyPanel(string panelName)
    {
        // Same lookup and map removal as closePanel, but DestroyImmediate removes the root at once
        // instead of at the end of the frame.
        GameObject panelRoot;
        if (!panelRootMap.TryGetValue(panelName, out panelRoot))
        {
            panelRoot = GameObject.Find(panelName);
        }
        panelRootMap.Remove(panelName);
        if (panelRoot != null)
        {
            UnityEngine.Object.DestroyImmediate(panelRoot);
        }
    }
    public void onPrint(LuaFunction func)
    {

        // Calls the Lua function in protected mode with no arguments; the overload below first
        // pushes one table argument.
        func.BeginPCall();
        func.PCall();
        func.EndPCall();
    }
    public void onPrint(LuaTable lt, LuaFunction func)
    {

        func.BeginPCall();
        func.Push(lt);
        func.PCall();
        func.EndPCall();
    }
}
