/*
 * Wraps a PreLoadMgr component on this singleton GameObject. Files are queued with onAddLoadFile,
 * loaded by DoLoad with an LCCB callback, and read back by TryGetObject, which passes the object
 * to the LoadComponent handler for its type. Init, onAddLoadFile and DoLoad each create the
 * PreLoadMgr if it is missing.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;

public class FkPreLoadManager : SingletonComponent<FkPreLoadManager>
{
    private PreLoadMgr m_preLoadMgr= null; //预加载资源

    public FkPreLoadManager()
    {

    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        // Adds the PreLoadMgr at most once and keeps this object alive across scene loads, so
        // preloaded assets survive a scene change.
        if (null == m_preLoadMgr)
        {
            m_preLoadMgr = gameObject.AddComponent<PreLoadMgr>();
        }
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// 添加要新加载的文件
    /// </summary>
    /// <param name="_name"></param>
    /// <param name="_file"></param>
    /// <param name="_type"></param>
    public void onAddLoadFile(string _name, string _file, Type _type)
    {
        if (null == m_preLoadMgr)
        {
            m_preLoadMgr = gameObject.AddComponent<PreLoadMgr>();
        }
        // Renames the object and resets its local transform on every call, not only the first.
        gameObject.name = "_FkPreLoadManager";
        gameObject.transform.localPosition = Vector3.zero;
        gameObject.transform.localRotation = Quaternion.identity;
        gameObject.transform.localScale = Vector3.one;

        m_preLoadMgr.AddPreLoadFile(_file,_type);

    }


    /// <summary>
    /// 执行加载
    /// </summary>
    /// <param name="_func"></param>
    public void DoLoad(LCCB _func)
    {
        if (null == m_preLoadMgr)
        {
            m_preLoadMgr = gameObject.AddComponent<PreLoadMgr>();
        }
        m_preLoadMgr.DoLoad(_func);
    }

    /// <summary>
    /// Returns true after emptying the PreLoadMgr, which stays attached.
    /// </summary>
    public bool onClear()
    {
        if (null != m_preLoadMgr)
        {
            m_preLoadMgr.Clear();
            return true;
        }
        Destroy(m_preLoadMgr);
        m_preLoadMgr = null;
        return false;
    }

    /// <summary>
    /// 获取数据
    /// </summary>
    /// <param name="comp"></param>
    /// <param name="file"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    public bool TryGetObject(LoadComponent comp, string file, string name)
    {
        // Needs the PreLoadMgr to exist already, so Init, onAddLoadFile or DoLoad must run first;
        // otherwise this throws a NullReferenceException. It returns true whenever an object is
        // found, even if its type matches no branch below and no handler is called.
        Object obj = m_preLoadMgr.GetObject(file);
        if (obj == null)
        {
            return false;
        }

        if (null != obj)
        {
            if (obj is GameObject)
                comp.OnLoadedGameObject(obj as GameObject, file, name);
            else if (obj is Sprite)
                comp.OnLoadedSprite(obj as Sprite, file, name);
            else if (obj is AudioClip)
                comp.OnLoadedAudioClip(obj as AudioClip, file, name);
            else if (obj is Texture)
                comp.OnLoadedTexture(obj as Texture, file, name);
            else if (obj is Material)
                comp.OnLoadedMaterial(obj as Material, file, name);
            else if (obj is Shader)
                comp.OnLoadedShader(obj as Shader, file, name);
        }

        return true;
    }


}
