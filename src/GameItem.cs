/*
 * On Start, loads a prefab by the path given in SetLoadInfo or, if no path was given, by the item
 * table's prefab for the tid. After loading, it hides this object and passes it to the LCCB
 * callback.
 */
using UnityEngine;

public class GameItem : LoadComponent
{
	public const string Front3dLayer = "Front3dLayer";
    private uint m_tid { get; set; }
    private LCCB m_lccb { get; set; }
    private string m_name { get; set; }
    private string m_path { get; set; }

    /// <summary>
    /// Must be called before Start runs, because Start reads these fields.
    /// </summary>
    public void SetLoadInfo(uint tid, string name,LCCB lccb)
    {
        m_tid = tid;
        m_name = name;
        m_lccb = lccb;
    }

    public void SetLoadInfo(string path, string name, LCCB lccb)
    {
        m_path = path;
        m_name = name;
        m_lccb = lccb;
    }
	// Use this for initialization
	void Start () {

        // If a path was set by either overload, it wins over the tid.
        if (string.IsNullOrEmpty(m_path))
            Load(Item.Get(m_tid).m_sPrefab, typeof(GameObject), m_name);
        else
            Load(m_path, typeof(GameObject), m_name);
	}

    public override void OnLoadedGameObject(GameObject obj, string file, string objName)
    {
        base.OnLoadedGameObject(obj, file, objName);
        // Hidden after loading, so the callback decides when to show it.
        gameObject.SetActive(false);
        if (m_lccb != null)
            m_lccb.CallBack(gameObject);
    }
}
