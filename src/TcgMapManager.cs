/*
 * Manages a level's maps as additive scenes: one shown map and one preloaded hidden map, each a
 * TcgMapMono. m_start indexes the next entry in the level's map-ID list; LoadMap reads that entry
 * and advances. Init subscribes to SceneManager events, which are routed by scene name through
 * m_allMap to the matching map. A change of map runs HideCurMap, then onHideAnimEnd, then
 * ShowNextMap to promote the hidden map. LeaveScene and ClearAllScenes unload maps; online-scene
 * objects go through a separate manager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

/// <summary>
/// @brief 地图管理器
/// </summary>
public class TcgMapManager : Singleton<TcgMapManager>
{
	public uint m_player1Gid;
	public uint m_player2Gid;
    public uint m_player1Tid;

    public bool m_isBattleOver;
	protected uint m_curSceneID;
    protected List<uint> m_uiLMapID;
    /// <summary>
    /// Index into LevelTable.m_viMapID of the next map LoadMap will create.
    /// </summary>
    protected int m_start;

	public TcgMapMono m_showTcgMap;
	protected TcgMapMono m_hideTcgMap;

	/// <summary>
	/// Keyed by scene name, so scene events can find their map; entries are removed when the scene
	/// unloads.
	/// </summary>
	protected Dictionary<string, TcgMapMono> m_allMap = new Dictionary<string, TcgMapMono>();

	protected OnLineMapObjManager m_OnlineObjMgr = new OnLineMapObjManager();

    public uint CurrentSceneId
    {
        get { return m_curSceneID; }
    }

    public uint CurrentSceneMapId
    {
        get { return m_showTcgMap == null ? 0 : m_showTcgMap.m_MapID; }
    }

    public string CurrentSceneMapName
    {
        get { return m_showTcgMap == null ? string.Empty : m_showTcgMap.m_sName; }
    }

    /// <summary>
    /// Must run before any map loads, or load and unload events never reach the maps.
    /// </summary>
    public void Init()
	{
		SceneManager.sceneLoaded += _onLoadedFinished;
		SceneManager.sceneUnloaded += _onUnLoadFinished;

		InitOnLine();
	}

	public void InBattle(bool bVal)
	{
		// Toggles the first child of "sky1" and "sky2" in opposite directions: in battle, sky2's
		// child shows and sky1's hides.
		GameObject go1 = GameObject.Find("sky1");
		GameObject go2 = GameObject.Find("sky2");
		go1.transform.GetChild(0).gameObject.SetActive(!bVal);
		go2.transform.GetChild(0).gameObject.SetActive(bVal);
	}

	/// <summary>
	/// Starts from the level's first map and loads it synchronously and visible.
	/// </summary>
	public void InScene(int _Levelid, uint _player1Id, uint _player2Id, uint _player1Tid, LCCB _loadFinished)
	{
		m_curSceneID = (uint)_Levelid;
		m_player1Gid = _player1Id;
		m_player2Gid = _player2Id;
        m_player1Tid = _player1Tid;

        m_start = 0;
        m_isBattleOver = false;
        m_showTcgMap = LoadMap(_loadFinished, true, false);
    }

    /// <summary>
    /// Starts from map iIndex and loads it synchronously but hidden, as when rejoining mid-level.
    /// </summary>
    public void InScene_Hide(int _Levelid, int iIndex, uint _player1Id, uint _player2Id, uint _player1Tid, LCCB _loadFinished)
    {
        m_curSceneID = (uint)_Levelid;
        m_player1Gid = _player1Id;
        m_player2Gid = _player2Id;
        m_player1Tid = _player1Tid;

        m_start = iIndex;
        m_isBattleOver = false;
        m_showTcgMap = LoadMap(_loadFinished, false, false);
    }

    /// <summary>
    /// Returns null once m_start reaches the list end: with three maps and m_start 3, nothing
    /// loads. A new map with the same name replaces the dictionary entry.
    /// </summary>
    protected TcgMapMono LoadMap(LCCB _loadFinished, bool _bShow, bool _bAsync)
	{
		LevelTable stLevelData = LevelTable.Get(m_curSceneID);

        if (stLevelData.m_viMapID.Length <= m_start)
        {
            return null;
        }
        uint mapID = (uint)(stLevelData.m_viMapID[m_start]);
        TcgMapMono tcgMap = TcgMapMono.CreateAndLoad(mapID, _loadFinished, _bShow, _bAsync);
		m_allMap[tcgMap.m_sName] = tcgMap;

        m_start++;

        return tcgMap;
	}

	protected void UnLoadMap(TcgMapMono _map, LCCB _unLoadFinished)
	{
		_map.UnLoadMap(_unLoadFinished );
	}

	public void UnLoadMap(LCCB _unLoadFinished)
	{
		if (m_showTcgMap)
		{
			UnLoadMap(m_showTcgMap, _unLoadFinished);
			m_showTcgMap = null;
		}
	}

    /// <summary>
    /// Preloads the next map asynchronously and hidden. It returns false without advancing when the
    /// list is exhausted, or when that map ID already sits in either slot.
    /// </summary>
    public bool LoadNextMap(LCCB _loadFinished)
    {
        LevelTable stLevelData = LevelTable.Get(m_curSceneID);
        if (stLevelData.m_viMapID.Length <= m_start)
        {
            return false;
        }
        uint mapID = (uint)(stLevelData.m_viMapID[m_start]);

        if ((m_hideTcgMap != null) && (m_hideTcgMap.m_MapID == mapID))
        {
            return false ;
        }
        if ((m_showTcgMap != null) && (m_showTcgMap.m_MapID == mapID ))
        {
            return false;
        }

        m_hideTcgMap = LoadMap(_loadFinished, false, true);
        return true;
    }
    /// <summary>
    /// curMap is the index of the map now in play. With a hidden map and curMap above 4, the hidden
    /// map is unloaded. Otherwise, if the hidden map already holds map curMap+1, m_start skips past
    /// it: curMap 1 with the hidden map holding entry 2 gives 3. If it holds a different map, it is
    /// unloaded and m_start points at curMap+1 so it reloads.
    /// </summary>
    public void ReconnectRefreshMap(int curMap)
    {
        if(m_hideTcgMap!=null )
        {
            if (curMap > 4)
            {
                m_hideTcgMap.UnLoadMap(null);
                m_hideTcgMap = null;
                return;
            }
            int nextMap = curMap + 1;
            LevelTable stLevelData = LevelTable.Get(m_curSceneID);
            if (nextMap >= stLevelData.m_viMapID.Length )
            {
               m_start = nextMap + 1;
               return;
            }
            uint mapID = (uint)(stLevelData.m_viMapID[nextMap]);
            if (m_hideTcgMap.m_MapID == mapID)
            {
               m_start = nextMap + 1;
               return;
            }
            m_hideTcgMap.UnLoadMap(null);
            m_hideTcgMap = null;
            m_start = nextMap;
        }
        else
        {
            m_start = curMap;
        }
    }
    /// <summary>
    /// Forces the load index and always preloads, skipping the duplicate checks of the other
    /// overload.
    /// </summary>
    public bool LoadNextMap(LCCB _loadFinished, int CurMapIndex)
    {
        m_start = CurMapIndex;
        m_hideTcgMap = LoadMap(_loadFinished, false, true);
        return true;
    }

	/// <summary>
	/// The same callback goes to both unloads, so it can run once per unloaded map.
	/// </summary>
	public void LeaveScene(LCCB callBack)
	{
		// 把当前的场景卸载(需要游戏结束或断线重连时)
		if(m_showTcgMap != null)
		{
			UnLoadMap(m_showTcgMap, callBack);
			m_showTcgMap = null;
		}

		// (备用的)隐藏场景
		if(m_hideTcgMap != null)
		{
			UnLoadMap(m_hideTcgMap, callBack);
			m_hideTcgMap = null;
		}

        UIRoot.BlurDisabled();
		// 放在线场景下
		MoveToOnline(Chronicle.CameraMgr.Instance.OriginalSceneCamera.gameObject);
	}

	/// <summary>
	/// Promotes the hidden map. With none queued, the shown slot becomes null and no animation
	/// plays; the result is true either way.
	/// </summary>
	public bool ShowNextMap(LCCB _showAnimFinished)
	{
		// 显示备用的
		m_showTcgMap = m_hideTcgMap;
		m_hideTcgMap = null;

		if (m_showTcgMap)
		{
			m_showTcgMap.ShowAnim("Loading_ChangeScene", _showAnimFinished);
		}

		return true;
	}

	public bool HideCurMap(LCCB _hideAnimfinished)
	{
		TcgMapMono map = m_showTcgMap;
		LevelTable stLevelData = LevelTable.Get(m_curSceneID);
		if (map)
		{
            // m_isBattleOver picks the end-game unload animation over the change-scene one.
            map.HideAnim(_hideAnimfinished, m_isBattleOver);
		}

		return true;
	}

	private void _onLoadedFinished(Scene _scene, LoadSceneMode _mode)
	{
		// Scenes not registered here, such as "OnLine", are ignored.
		if (!m_allMap.ContainsKey(_scene.name))
			return;
		m_allMap[_scene.name].onLoadedFinished(ref _scene);
	}

	private void _onUnLoadFinished(Scene _scene)
	{
		if (!m_allMap.ContainsKey(_scene.name))
			return;
		m_allMap[_scene.name].onUnLoadFinished();
		// Removed only after the callback, so the callback can still reach the map.
		m_allMap.Remove(_scene.name);
	}

    public void onShowAnimEnd(string sScene)
    {
        // sScene must be a registered map name; the dictionary indexer throws otherwise.
        m_allMap[sScene].onShowEnd();
    }

    public List<GameObject> GetObjects(string _objName)
    {
        return m_showTcgMap.GetGameObject(_objName);
    }

	public void onHideAnimEnd(string sScene)
	{
		TcgMapMono tcgMap = m_allMap[sScene];
		// While fewer than five maps have been consumed and none is preloaded, the hidden map goes
		// to the hidden slot so ShowNextMap can bring it back.
		if (m_start < 5 && m_hideTcgMap == null)
		{
			m_hideTcgMap = m_showTcgMap;
			m_showTcgMap = null;
		}
		tcgMap.onHideEnd();
	}

	public bool RoundStart()
	{
		if (m_showTcgMap)
		{
			m_showTcgMap.RoundAnim();
		}
		return true;
	}

	public void PlaySceneProcessAnim(string _stateName)
	{
		GameObject state = GameObject.Find("SceneAnimationState");
		Animator animator = state.GetComponent<Animator>();

		// play anim manually
		animator.Play(_stateName, 0, 0.0f);
	}

	public void ShowAnim(string animName, LCCB showAnimFinished)
	{
		if (m_showTcgMap)
		{
            m_showTcgMap.ShowAnim(animName, showAnimFinished);
        }
	}

	public void MoveToOnline(GameObject _go)
	{
		Scene dstScene = SceneManager.GetSceneByName("OnLine");
		SceneManager.MoveGameObjectToScene(_go, dstScene);
	}

	#region ActiveScene

	public void HideActiveSceneObj(string file)
	{
		m_showTcgMap.HideObj(file);
	}

	public void ShowActiceSceneObj(string file)
	{
		m_showTcgMap.ShowObj(file);
	}

	#endregion

	#region OnLine

	public void InitOnLine()
	{
		m_OnlineObjMgr.Init();
	}

	public void HideOnlineSceneObj(string file)
	{
		m_OnlineObjMgr.HideSceneObj(file);
	}

	public void ShowOnlineSceneObj(string file)
	{
		m_OnlineObjMgr.ShowSceneObj(file);
	}

	private void HideAllOnlineSceneObjs()
	{
		m_OnlineObjMgr.HideAllSceneObjs();
	}

	/// <summary>
	/// Searches root objects of all registered maps and returns the first name match, or null.
	/// </summary>
	public GameObject GetPlayerRoot(string name)
	{
		foreach (var map in m_allMap.Values)
		{
			GameObject goRoot = map.GetObjByName(name);
			if (goRoot != null)
			{
				return goRoot;
			}
		}
		return null;
	}

	/// <summary>
	/// The dictionary is emptied at once, so later unload events find no map and no unload
	/// callbacks run.
	/// </summary>
	public void ClearAllScenes()
	{
		foreach (var map in m_allMap.Values)
		{
            map.UnLoadMap(null);
		}
		m_allMap.Clear();
    }

    #endregion
}
