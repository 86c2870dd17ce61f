/// <summary>
/// Lets a GameObject request assets under slot names and keeps what arrives until it is unloaded.
/// Load and LoadImm record the file under the name. They then either take the object from
/// FkPreLoadManager or pass the request, with this component and the name, to ResourceManager. The
/// OnLoaded methods store the delivered object under its name. Unload and UnloadAll, which
/// OnDestroy also runs, destroy delivered GameObjects and release each name through
/// ResourceManager.UnLoad.
/// </summary>
public class LoadComponent : UnityEngine.MonoBehaviour {
    [UnityEngine.HideInInspector]
    public int m_iId;
    protected static int s_iLoadID;
    protected System.Collections.Generic.Dictionary<string, string> m_dicLoadMap = new System.Collections.Generic.Dictionary<string, string>();
    protected System.Collections.Generic.Dictionary<string, UnityEngine.Object> m_dicLoadedMap = new System.Collections.Generic.Dictionary<string, UnityEngine.Object>();
    public LoadComponent() {
        // Ids come from a static counter in construction order, starting at zero for the first
        // component.
        m_iId = s_iLoadID;
        s_iLoadID++;
    }
    public virtual void OnDestroy() {
        UnloadAll();
    }
    public void Load(string @file, System.Type type = null, string name = "default") {
        // A name holds one file at a time: a repeated name logs an error and nothing loads until
        // Unload frees the slot. The name is recorded before the preload check, so both delivery
        // routes leave it in m_dicLoadMap.
        if (m_dicLoadMap.ContainsKey(name)) {
            LuaInterface.Debugger.LogError("Load obj name hased :" + name);
            return;
        }
        m_dicLoadMap[name] = @file;
        if (type == null) {
            type = typeof(UnityEngine.GameObject);
        }
        if (SingletonComponent<FkPreLoadManager>.GetInstance().TryGetObject(this, @file, name)) {
            return;
        }
        Singleton<ResourceManager>.GetInstance().LoadAsy(@file, type, this, name);
    }
    public void LoadImm(string @file, System.Type type = null, string name = "default") {
        if (m_dicLoadMap.ContainsKey(name)) {
            LuaInterface.Debugger.LogError("Load obj name hased :" + name);
            return;
        }
        m_dicLoadMap[name] = @file;
        if (type == null) {
            type = typeof(UnityEngine.GameObject);
        }
        if (SingletonComponent<FkPreLoadManager>.GetInstance().TryGetObject(this, @file, name)) {
            return;
        }
        Singleton<ResourceManager>.GetInstance().LoadImm(@file, type, this, name);
    }
    public void Load<T>(string @file, string name = "default") {
        Load(@file, typeof(T), name);
    }
    public void LoadImm<T>(string @file, string name = "default") {
        LoadImm(@file, typeof(T), name);
    }
    public virtual void OnLoadedGameObject(UnityEngine.GameObject obj, string @file, string name) {
        m_dicLoadedMap[name] = obj;
        // With worldPositionStays false, the object keeps its local position, rotation and scale
        // under this object; it is then renamed to its slot name.
        obj.transform.SetParent(base.gameObject.transform, false);
        obj.name = name;
    }
    public virtual void OnLoadedSprite(UnityEngine.Sprite sp, string @file, string name) {
        m_dicLoadedMap[name] = sp;
    }
    public virtual void OnLoadedAudioClip(UnityEngine.AudioClip sp, string @file, string name) {
        m_dicLoadedMap[name] = sp;
    }
    public virtual void OnLoadedTexture(UnityEngine.Texture sp, string @file, string name) {
        m_dicLoadedMap[name] = sp;
    }
    public virtual void OnLoadedMaterial(UnityEngine.Material sp, string @file, string name) {
        m_dicLoadedMap[name] = sp;
    }
    public virtual void OnLoadedShader(UnityEngine.Shader s, string @file, string name) {
        m_dicLoadedMap[name] = s;
    }
    public virtual void OnLoadedScriptableObj(UnityEngine.ScriptableObject so, string @file, string name) {
        m_dicLoadedMap[name] = so;
    }
    public virtual void UnloadAll() {
        // The keys are copied first because Unload removes entries while the loop runs.
        foreach (string loadName in new System.Collections.Generic.List<string>(m_dicLoadMap.Keys)) {
            Unload(loadName);
        }
    }
    public virtual void Unload(string name = "default") {
        if (!m_dicLoadMap.ContainsKey(name)) {
            LuaInterface.Debugger.LogError("Unload obj name not hased :" + name);
            return;
        }
        // Only GameObjects are destroyed here; sprites, textures and other assets are released
        // only through ResourceManager.UnLoad.
        if (m_dicLoadedMap.ContainsKey(name) && m_dicLoadedMap[name] is UnityEngine.GameObject) {
            UnityEngine.Object.Destroy(m_dicLoadedMap[name]);
        }
        Singleton<ResourceManager>.GetInstance().UnLoad(m_dicLoadMap[name], this, name);
        m_dicLoadMap.Remove(name);
        m_dicLoadedMap.Remove(name);
    }
    /// <summary>
    /// True as soon as a name is requested, even before its object arrives.
    /// </summary>
    public bool IsLoadByName(string value) {
        return m_dicLoadMap.ContainsKey(value);
    }
    public static string DefaultLoadName = "default";
}
