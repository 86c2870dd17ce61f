/*
 * Represents one map scene. CreateAndLoad builds a holder GameObject and starts a coroutine that
 * loads the scene additively. The scene comes from a downloaded asset bundle, cached in the static
 * m_sceneMap by scene name. TcgMapManager forwards the scene-loaded event to onLoadedFinished.
 * That method records root objects, sets their visibility, fires the load callback and marks the
 * map loaded. Show, hide and unload coroutines wait for that flag. Each stored callback runs once
 * and is then cleared.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


public class TcgMapMono : MonoBehaviour
{
    public string m_sName;

	public uint m_MapID;
	public bool m_bSHow;
	public Dictionary<string, GameObject> m_rootGameObjects = new Dictionary<string, GameObject>();
    protected List<GameObject> m_listChildObjects = new List<GameObject>();

	protected LCCB m_LoadedCallBack;
	protected LCCB m_unLoadCallBack;
	protected LCCB m_ShowAnimCallBack;
	protected LCCB m_HideAnimCallBack;

	protected bool m_Loaded;
	protected BaseMapObjManager m_ObjMgr = new BaseMapObjManager();

	public static TcgMapMono CreateAndLoad(uint MapID, LCCB _loadedFinished, bool bShow, bool bAsync)
	{
		// The map's model name is also its scene name and dictionary key.
		string sMapName = MapTable.Get(MapID).m_sModelName;

		GameObject go = new GameObject();
		go.name = sMapName+"Map";
		TcgMapMono map = go.AddComponent<TcgMapMono>();
        map.m_sName = sMapName;
		map.LoadScene(_loadedFinished, bShow, bAsync);
		map.m_MapID = MapID;
		return map;
	}

	public void UnLoadMap(LCCB _unLoadFinished)
	{
        m_unLoadCallBack = _unLoadFinished;
        StartCoroutine(yUnLoadMap());
	}

	/// <summary>
	/// Polls each frame until loaded so the unload never overlaps the load. The unload callback
	/// fires later, when the manager forwards the unloaded event.
	/// </summary>
	protected IEnumerator yUnLoadMap()
	{
        while (m_Loaded == false)
        {
            yield return 1;
        }

        SceneManager.UnloadSceneAsync(m_sName);
        Destroy(gameObject);
		yield return 0;
	}

	protected void LoadScene(LCCB _loadedFinished, bool bShow, bool bAsync)
	{
		m_LoadedCallBack = _loadedFinished;
		m_bSHow = bShow;

        // bAsync is inverted: false loads with SceneManager.LoadScene, true with LoadSceneAsync.
        WWWLoadScene(m_sName, !bAsync, LoadSceneMode.Additive);
    }

    private IEnumerator _WWWLoadScene(string sceneName, bool isSync, LoadSceneMode mode)
    {
        Debug.LogError("WWW Load Scene :" + sceneName + " map Count :" + m_sceneMap.Count);
        // A cached bundle means the scene can load without downloading again.
        if (m_sceneMap.ContainsKey(sceneName))
        {
             Debug.LogError("exist scene :" + sceneName);
            if (isSync)
            {
                SceneManager.LoadScene(sceneName, mode);
            }
            else
            {
                SceneManager.LoadSceneAsync(sceneName, mode);
            }
        }
        else
        {
            // The bundle file is the lowercased scene name plus ".bundle": "Forest" becomes
            // "forest.bundle".
            string path = UtilityFun.GetBundleLoadPathWWW(sceneName.ToLower() + ".bundle");

            sceneWWW = new WWW(path);
            yield return sceneWWW;
            // On a download error, a non-scene bundle or an exception, the failure is only logged.
            // The load callback never fires and m_Loaded stays false, so waiting coroutines keep
            // polling.
            try
            {
                if (string.IsNullOrEmpty(sceneWWW.error))
                {
                    Debug.Log("Load " + sceneName + " success bytes :" + sceneWWW.bytesDownloaded);
                    if (sceneWWW.assetBundle.isStreamedSceneAssetBundle)
                    {
                        Debug.LogError("isStreamedSceneAssetBundle SCENE :" + sceneName);
                        m_sceneMap[sceneName] = sceneWWW.assetBundle;
                        if (isSync)
                        {
                            SceneManager.LoadScene(sceneName, mode);
                        }
                        else
                        {
                            SceneManager.LoadSceneAsync(sceneName, mode);
                        }
                    }
                    else
                    {
                        Debug.LogError("Bundle Is Not Streamed Scene");
                    }
                }
                else
                {
                    Debug.LogError("path :" + path);
                    Debug.LogError("load www failed :" + sceneWWW.error);
                }
            }
            catch (System.Exception ex)
            {
                Debug.LogError("load exception :" + ex.ToString());
            }
        }
    }
    /// <summary>
    /// Static, so every map shares one bundle cache; it empties only through DestroySceneBundles.
    /// </summary>
    private static Dictionary<string, AssetBundle> m_sceneMap = new Dictionary<string, AssetBundle>();
    public void WWWLoadScene(string sceneName, bool isSync, LoadSceneMode sceneMode)
    {
        StartCoroutine(_WWWLoadScene(sceneName, isSync, sceneMode));
    }

    /// <summary>
    /// Touches only roots that were active when the scene loaded.
    /// </summary>
    public void SetActive(bool bVal)
	{
		foreach (var obj in m_rootGameObjects.Values)
		{
			obj.SetActive(bVal);
		}
	}

    public void ShowAnim(string animName, LCCB showAnimFinished)
	{
		m_ShowAnimCallBack = showAnimFinished;
		StartCoroutine(yShowAnim(animName));
		// 加载完 地图 再把 ZTest 参数发送给脚本
		MapTable data = MapTable.Get(m_MapID);
		// The table scale is in hundredths: 150 becomes 1.5.
		CardHandle.SetZTest((float)(data.m_iZTestScale) / 100.0f, (int)data.m_iMaxZTest, (int)data.m_iMinZTest);
	}

	protected IEnumerator yShowAnim(string animName)
	{
		while (m_Loaded == false)
		{
			// Checks once a second until the scene has loaded.
			yield return new WaitForSeconds(1);
		}

		SetActive(true);
        Singleton<TcgMapManager>.GetInstance().PlaySceneProcessAnim(animName);

        yield return 0;
	}

	public void HideAnim(LCCB _hideAnimfinished, bool _isEnd)
	{
		m_HideAnimCallBack = _hideAnimfinished;

		StartCoroutine(yHideAnim(_isEnd));
	}

	protected IEnumerator yHideAnim(bool _isEnd)
	{
		while (m_Loaded == false)
		{
			yield return new WaitForSeconds(1);
		}

        Singleton<TcgMapManager>.GetInstance().PlaySceneProcessAnim(_isEnd ? "Unloading_EndGame" : "Unloading_ChangeScene");
		yield return 0;
	}


	public void RoundAnim()
	{
        Singleton<TcgMapManager>.GetInstance().PlaySceneProcessAnim( "CardDeployPhaseStart"  );
	}

    WWW sceneWWW;
	/// <summary>
	/// Every root goes into m_listChildObjects; only active roots are recorded in m_rootGameObjects
	/// and set to m_bSHow. Roots that start inactive stay inactive. The load callback runs before
	/// m_ObjMgr.Init and m_Loaded is set.
	/// </summary>
	public void onLoadedFinished(ref Scene s)
	{
        if (sceneWWW != null)
            sceneWWW.Dispose();

        m_listChildObjects.Clear();
        GameObject[] gos = s.GetRootGameObjects();
        for (int i = 0; i < gos.Length; i++)
        {
            if (gos[i].activeSelf)
            {
                m_rootGameObjects[gos[i].name] = gos[i];

                gos[i].SetActive(m_bSHow);
            }

            m_listChildObjects.Add(gos[i]);
        }

        if (m_LoadedCallBack != null)
		{
			Debug.Log("<color=yellow> " + s.name + " loaded finished </color>");
			m_LoadedCallBack.CallBack();
			m_LoadedCallBack = null ;
		}

		m_ObjMgr.Init();

		m_Loaded = true;
	}

	public void onUnLoadFinished()
	{
        if (m_unLoadCallBack != null)
		{
			m_unLoadCallBack.CallBack();
			m_unLoadCallBack = null;
		}
	}

	public void onShowEnd()
	{
		if (m_ShowAnimCallBack != null)
		{
			m_ShowAnimCallBack.CallBack();
			m_ShowAnimCallBack = null;
		}
	}

	public void onHideEnd()
	{
		if (m_HideAnimCallBack != null)
		{
			m_HideAnimCallBack.CallBack();
			m_HideAnimCallBack = null ;
		}
	}

	#region code logic
	public Scene GetScene()
    {
		Scene scene = SceneManager.GetSceneByName(m_sName);
		return scene;
     }

    /// <summary>
    /// Matches root objects, inactive ones too, by exact case-sensitive name; an empty list means
    /// none.
    /// </summary>
    public List<GameObject> GetGameObject(string _name)
    {
        List<GameObject> objs = new List<GameObject>();

        foreach (GameObject go in m_listChildObjects)
        {
            if (_name.Equals(go.gameObject.name))
            {
                objs.Add(go);
            }
        }

        return objs;
    }

    public void HideObj(string file)
    {
        m_ObjMgr.HideSceneObj(file);
    }

    public void ShowObj(string file)
    {
        m_ObjMgr.ShowSceneObj(file);
    }

    public GameObject GetObjByName(string name)
    {
        foreach (GameObject go in m_listChildObjects )
        {
            if (go.name.Equals(name))
            {
                return go;
            }
        }
        return null;
    }

    /// <summary>
    /// Unload(true) also destroys objects loaded from each bundle, and it empties the cache for
    /// every map.
    /// </summary>
    public void DestroySceneBundles()
    {
        foreach (var item in m_sceneMap.Values )
        {
            item.Unload(true);
        }
        m_sceneMap.Clear();
    }
    #endregion
}
