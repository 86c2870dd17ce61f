/// <summary>
/// Preloads a list of files as one batch and hands each loaded object out once. Files are queued
/// with AddPreLoadFile, and DoLoad requests them all, using each file path as its slot name. Each
/// OnLoaded override stores the object in m_DicObj and calls CheckLoaded, which runs the callback
/// when the count runs out. Clear unloads everything and allows another DoLoad.
/// </summary>
public class PreLoadMgr : LoadComponent {
    protected LCCB m_CallBack;
    private int m_LoadCount;
    protected System.Collections.Generic.Dictionary<string, System.Type> m_NeedLoadList = new System.Collections.Generic.Dictionary<string, System.Type>();
    protected System.Collections.Generic.Dictionary<string, UnityEngine.Object> m_DicObj = new System.Collections.Generic.Dictionary<string, UnityEngine.Object>();
    private bool m_CanUse = true;
    public PreLoadMgr() {
    }
    public void AddPreLoadFile(string @file, System.Type type) {
        // A file queued twice is kept once, so m_LoadCount matches the number of requests DoLoad
        // makes.
        if (!m_NeedLoadList.ContainsKey(@file)) {
            m_NeedLoadList.Add(@file, type);
        }
    }
    public void DoLoad(LCCB callBack) {
        // DoLoad runs once until Clear resets m_CanUse; calls in between are ignored and keep the
        // earlier callback.
        if (!m_CanUse) {
            return;
        }
        m_CanUse = false;
        m_CallBack = callBack;
        m_LoadCount = m_NeedLoadList.Count;
        if (m_LoadCount != 0) {
            foreach (string key in m_NeedLoadList.Keys) {
                Load(key, m_NeedLoadList[key], key);
            }
        } else {
            // With nothing queued, CheckLoaded drops the count from 0 to -1 and the callback runs
            // at once.
            CheckLoaded();
        }
    }
    public UnityEngine.Object GetObject(string @file) {
        UnityEngine.Object obj = null;
        if (m_DicObj.TryGetValue(@file, out obj)) {
            // Removing the name from both load maps hands the object to the caller, so UnloadAll
            // will neither destroy it nor release it through ResourceManager.
            m_DicObj.Remove(@file);
            m_dicLoadMap.Remove(@file);
            m_dicLoadedMap.Remove(@file);
            if (obj is UnityEngine.GameObject) {
                UnityEngine.GameObject go = (UnityEngine.GameObject)obj;
                go.SetActive(true);
            }
        }
        return obj;
    }
    public void Clear() {
        UnloadAll();
        m_NeedLoadList.Clear();
        m_DicObj.Clear();
        m_CanUse = true;
    }
    public override void OnLoadedGameObject(UnityEngine.GameObject obj, string @file, string name) {
        m_dicLoadedMap[name] = obj;
        m_DicObj[name] = obj;
        // Loaded GameObjects stay inactive, parented under this object, until GetObject activates
        // them.
        obj.SetActive(false);
        base.OnLoadedGameObject(obj, @file, name);
        CheckLoaded();
    }
    public override void OnLoadedSprite(UnityEngine.Sprite sp, string @file, string name) {
        m_dicLoadedMap[name] = sp;
        m_DicObj[name] = sp;
        base.OnLoadedSprite(sp, @file, name);
        CheckLoaded();
    }
    public override void OnLoadedAudioClip(UnityEngine.AudioClip sp, string @file, string name) {
        m_dicLoadedMap[name] = sp;
        m_DicObj[name] = sp;
        base.OnLoadedAudioClip(sp, @file, name);
        CheckLoaded();
    }
    public override void OnLoadedTexture(UnityEngine.Texture sp, string @file, string name) {
        m_dicLoadedMap[name] = sp;
        m_DicObj[name] = sp;
        base.OnLoadedTexture(sp, @file, name);
        CheckLoaded();
    }
    public override void OnLoadedMaterial(UnityEngine.Material sp, string @file, string name) {
        m_dicLoadedMap[name] = sp;
        m_DicObj[name] = sp;
        base.OnLoadedMaterial(sp, @file, name);
        CheckLoaded();
    }
    public override void OnLoadedShader(UnityEngine.Shader s, string @file, string name) {
        m_dicLoadedMap[name] = s;
        m_DicObj[name] = s;
        base.OnLoadedShader(s, @file, name);
        CheckLoaded();
    }
    protected void CheckLoaded() {
        m_LoadCount--;
        if (m_LoadCount < 1) {
            m_CallBack.CallBack(new object[0]);
        }
    }
}
