/*
 * Loads an audio prefab through LoadComponent and hands the loaded object to the caller's
 * callback. Stop halts the first AudioSource under this object and then removes it. Removal tells
 * AudioManager the sound finished and destroys the object. IsStop reports whether Stop has run
 * since the last onLoad.
 */
using UnityEngine;
using System;

public class AudioLoadComponent : LoadComponent {

    System.Action<GameObject> m_loadedFinished;

    bool m_isStop = false;
	
	[LuaInterface.NoToLuaAttribute]
    public void onLoad(string _path, string _fileName, System.Action<GameObject> _loadedFinished)
    {
        // Clearing the flag lets a reused component report playing again.
        m_isStop = false;
        m_loadedFinished = _loadedFinished;
        Load(_path, typeof(GameObject), _fileName);
    }
    
	[LuaInterface.NoToLuaAttribute]
	public override void OnLoadedGameObject(GameObject obj, string file, string name)
    {
        base.OnLoadedGameObject(obj, file, name);
        if(null != m_loadedFinished)
        {
            m_loadedFinished(obj);
        }
    }
    
    public void Stop()
    {
        if (null != gameObject)
        {
            AudioSource source = GetComponentInChildren<AudioSource>();
            if(source)
            {
                source.Stop();
            }
        }
        onRemove();
        // The flag is set only after onRemove has notified AudioManager.
        m_isStop = true;
    }

    public bool IsStop
    {
        get { return m_isStop; }
    }
	
	[LuaInterface.NoToLuaAttribute]
    public void onRemove()
    {
        AudioManager.GetInstance().onSoundPlayFinished(this);
             
        if (null != gameObject)
        {
            DestroyObject(gameObject);
        }
    }
}
