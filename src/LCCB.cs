/*
 * LCCB wraps one callback, either a C# Action or a Lua function with an optional table.
 * BaseMapObjManager hides scene objects by name and caches them so they can be shown again.
 */
using UnityEngine;

public class LCCB
{
    protected System.Action m_csCallBack;
    private LuaInterface.LuaTable m_lt;
    private LuaInterface.LuaFunction m_lc;

    public LCCB(System.Action callBack)
    {
        m_csCallBack = callBack;
        m_lt = null;
        m_lc = null;
    }

    public LCCB(LuaInterface.LuaTable table, LuaInterface.LuaFunction lcb)
    {
        m_lt = table;
        m_lc = lcb;
        m_csCallBack = null;
    }

    /// <summary>
    /// The C# callback ignores args. The Lua function gets the table first, then args, and both are
    /// disposed afterward, so a Lua-backed instance is meant to be called once.
    /// </summary>
    public void CallBack(params object[] args)
    {
        if (m_csCallBack != null)
        {
            m_csCallBack();
        }

        if (m_lc != null)
        {
            m_lc.BeginPCall();
            if (m_lt != null)
            {
                m_lc.Push(m_lt);
            }
            m_lc.PushArgs(args);
            m_lc.PCall();
            m_lc.EndPCall();
            m_lc.Dispose();

            if (m_lt != null)
            {
                m_lt.Dispose();
            }
        }
    }

}

public class BaseMapObjManager
{
	protected System.Collections.Generic.Dictionary<string, GameObject> m_Dic = new System.Collections.Generic.Dictionary<string, GameObject>();

	public BaseMapObjManager()
	{ 
	}

	public virtual void Init()
	{
	}

	/// <summary>
	/// GameObject.Find only finds active objects, so an object already hidden is not found again,
	/// and ShowSceneObj relies on the cache.
	/// </summary>
	public virtual void HideSceneObj(string file)
	{
        GameObject skyGo = GameObject.Find(file);
		if ( skyGo != null )
		{
			m_Dic[file] = skyGo;
			skyGo.SetActive(false);
		}
	}

    public virtual void ShowSceneObj(string file)
	{
		GameObject skyGo;
		if (m_Dic.TryGetValue(file, out skyGo))
		{
			skyGo.SetActive(true);
		}
	}

    public virtual void HideAllSceneObjs()
    {
        foreach (GameObject go in m_Dic.Values)
        {
            go.SetActive(false);
        }
    }
}

public class OnLineMapObjManager : BaseMapObjManager
{
	public OnLineMapObjManager() : base()
	{
	}
	
	/// <summary>
	/// Hides "SceneMask" at setup.
	/// </summary>
	public override void Init()
	{
        HideSceneObj("SceneMask");
	}
	
}
