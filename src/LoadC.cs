/// <summary>
/// Loads asset bundles and assets for ResourceManager, and reads Lua, protobuf and binary text
/// assets synchronously. Awake runs InitPreLoad, which opens the Lua and protobuf bundles and reads
/// the manifest into static fields used by Loading and the static readers. Loading is a coroutine.
/// It maps a file to a bundle path and loads each dependency, then the bundle itself, through one
/// shared DependencyRef per path. If another coroutine is already loading a path, it waits instead.
/// It then reports the asset, or null, to ResourceManager.OnLoaded. ClearUnuseCache later drops the
/// DependencyRefs whose count has fallen below one.
/// </summary>
public class LoadC : UnityEngine.MonoBehaviour {
    public System.Collections.Generic.Dictionary<string, DependencyRef> m_dicDependencyRef = new System.Collections.Generic.Dictionary<string, DependencyRef>();
    public LoadC() {
    }
    private void Awake() {
        InitPreLoad();
    }
    /// <summary>
    /// Must run before Loading or the static readers: Loading needs m_kManifest and
    /// LoadLuaByteImmediate needs m_kLuaBundle. The Lua bundle file is s_sluaTo plus ".bundle",
    /// which is "bytes.bundle" with the default value.
    /// </summary>
    public void InitPreLoad() {
        m_kLuaBundle = UnityEngine.AssetBundle.LoadFromFile(UtilityFun.LoadFromFilePath(s_sluaTo + ".bundle"));
        m_kPbBundle = UnityEngine.AssetBundle.LoadFromFile(UtilityFun.LoadFromFilePath(s_sPbBundle));
        UnityEngine.AssetBundle manifestBundle = UnityEngine.AssetBundle.LoadFromFile(UtilityFun.LoadFromFilePath(s_sManifest));
        m_kManifest = (UnityEngine.AssetBundleManifest)manifestBundle.LoadAsset("AssetBundleManifest");
        manifestBundle.Unload(false);
    }
    public void Clear() {
        m_resFromBundleMap.Clear();
        // Unload(true) also destroys every asset loaded from these bundles. After Clear the manifest
        // is null, so InitPreLoad must run again before Loading meets a new bundle.
        m_kLuaBundle.Unload(true);
        m_kPbBundle.Unload(true);
        m_kManifest = null;
    }
    private void OnDestroy() {
        if (null != m_kLuaBundle) {
            m_kLuaBundle.Unload(false);
        }
    }
    public void ClearUnuseCache() {
        System.Collections.Generic.List<string> keys = new System.Collections.Generic.List<string>(m_dicDependencyRef.Keys);
        foreach (string key in keys) {
            DependencyRef dref = m_dicDependencyRef[key];
            // m_iRef is raised by ObjectRef.AddDependency and lowered by ObjectRef.OnDestroy, so a
            // count below one means every recorded use has been released.
            if (dref.m_iRef < 1) {
                dref.OnDestroy();
                m_dicDependencyRef.Remove(key);
            }
        }
    }
    // Paths whose bundle a coroutine is loading now. A null bundle outside this set marks a
    // failed load, which no one waits for.
    private System.Collections.Generic.HashSet<string> m_loadingPaths = new System.Collections.Generic.HashSet<string>();
    private bool IsLoadPending(string key, DependencyRef d) {
        return null == d.m_kBundle && m_loadingPaths.Contains(key);
    }
    public virtual System.Collections.IEnumerator Loading(string @file, System.Type type, bool bImm = false) {
        UnityEngine.Object obj = null;
        string bundleName = @file;
        // All files in one atlas folder share a bundle named after the folder:
        // "ui/atlas/common/btn.png" becomes "ui/atlas/common". The asset itself is still looked up
        // by the full file path further down.
        if (@file.Contains("ui/atlas/")) {
            bundleName = @file.Substring(0, @file.LastIndexOf("/"));
        }
        string path = UtilityFun.FilePathToBundlePath(bundleName);
        DependencyRef dref = null;
        // Only the first request for a path loads it; later requests take the else branch and wait
        // on the same DependencyRef.
        if (!m_dicDependencyRef.TryGetValue(path, out dref)) {
            dref = new DependencyRef();
            ObjectRef oref;
            if (Singleton<ResourceManager>.GetInstance().m_dicGameObjectRef.TryGetValue(@file, out oref)) {
                oref.AddDependency(path, dref);
            }
            // Registered before the first yield, so a coroutine that starts while this one is
            // downloading sees the path as pending and does not load it a second time.
            m_dicDependencyRef.Add(path, dref);
            m_loadingPaths.Add(path);
            // Dependencies load one at a time in manifest order, each finishing before the next
            // starts, and all before the requested bundle.
            string[] dep = m_kManifest.GetAllDependencies(path);
            {
                int i = 0;
                while (i < dep.Length) {
                    if (!m_dicDependencyRef.ContainsKey(dep[i])) {
                        DependencyRef dr = new DependencyRef();
                        m_dicDependencyRef.Add(dep[i], dr);
                        m_loadingPaths.Add(dep[i]);
                        // A null m_kBundle on a path in m_loadingPaths marks a load in progress;
                        // other coroutines poll it in the wait loops below.
                        dr.m_kBundle = null;
                        ObjectRef @or;
                        if (Singleton<ResourceManager>.GetInstance().m_dicGameObjectRef.TryGetValue(@file, out @or)) {
                            @or.AddDependency(dep[i], dr);
                        }
                        // The async path downloads through WWW and yields until it finishes. With
                        // bImm the bundle is read synchronously, so when nothing has to be waited
                        // for, Loading runs through to OnLoaded inside the StartCoroutine call
                        // that began it.
                        if (!bImm) {
                            string dUrl = UtilityFun.GetBundleLoadPathWWW(dep[i]);
                            UnityEngine.WWW dwww = new UnityEngine.WWW(dUrl);
                            dwww.threadPriority = UnityEngine.ThreadPriority.High;
                            yield return dwww;
                            if (!dwww.isDone) {
                                yield return 0;
                            }
                            // assetBundle is null when the download fails; that null stays in
                            // m_kBundle and counts as a failed load once the path leaves
                            // m_loadingPaths.
                            dr.m_kBundle = dwww.assetBundle;
                            dwww.Dispose();
                        } else {
                            dr.m_kBundle = UnityEngine.AssetBundle.LoadFromFile(UtilityFun.LoadFromFilePath(dep[i]));
                        }
                        m_loadingPaths.Remove(dep[i]);
                    } else {
                        DependencyRef dr = m_dicDependencyRef[dep[i]];
                        ObjectRef @or;
                        if (Singleton<ResourceManager>.GetInstance().m_dicGameObjectRef.TryGetValue(@file, out @or)) {
                            @or.AddDependency(dep[i], dr);
                        }
                        // Waits only while another coroutine is still loading this dependency; a
                        // bundle that is already loaded, or that already failed, passes at once.
                        while (IsLoadPending(dep[i], dr)) {
                            yield return 0;
                        }
                    }
                    i++;
                }
            }
            if (!bImm) {
                string dUrl = UtilityFun.GetBundleLoadPathWWW(path);
                UnityEngine.WWW dwww = new UnityEngine.WWW(dUrl);
                dwww.threadPriority = UnityEngine.ThreadPriority.High;
                yield return dwww;
                if (!dwww.isDone) {
                    yield return 0;
                }
                dref.m_kBundle = dwww.assetBundle;
                dwww.Dispose();
            } else {
                dref.m_kBundle = UnityEngine.AssetBundle.LoadFromFile(UtilityFun.LoadFromFilePath(path));
            }
            m_loadingPaths.Remove(path);
        } else {
            ObjectRef @or;
            if (Singleton<ResourceManager>.GetInstance().m_dicGameObjectRef.TryGetValue(@file, out @or)) {
                @or.AddDependency(path, dref);
            }
            while (IsLoadPending(path, dref)) {
                yield return 0;
            }
        }
        // The asset name is "assets/res/" plus the full file path: "ui/atlas/common/btn.png" is
        // read from bundle "ui/atlas/common" as "assets/res/ui/atlas/common/btn.png".
        if (dref.m_kBundle != null) {
            obj = dref.m_kBundle.LoadAsset("assets/res/" + @file);
        } else {
            UnityEngine.Debug.LogError("load failed file = " + @file);
        }
        if (null == obj) {
            LuaInterface.Debugger.LogError("file not find : " + @file);
        }
        // Called on every outcome, with obj null when the bundle or the asset is missing, so each
        // request that reaches this point gets a reply.
        Singleton<ResourceManager>.GetInstance().OnLoaded(@file, obj, bImm);
        yield return 1f;
    }
    public virtual void LoadAsy(string @file, System.Type type) {
        try {
            base.StartCoroutine(Loading(@file, type, false));
        } catch {
            Singleton<ResourceManager>.GetInstance().m_iCurAsyCount--;
        }
    }
    public virtual void LoadImm(string @file, System.Type type) {
        try {
            base.StartCoroutine(Loading(@file, type, true));
        } catch {
            Singleton<ResourceManager>.GetInstance().m_iCurAsyCount--;
        }
    }
    /// <summary>
    /// Maps a Lua path into the Lua bundle. "lua\game\main.lua" becomes "lua/game/main.lua", drops
    /// everything up to and including the first slash, and ends as "Assets/bytes/game/main.bytes"
    /// with the default s_sluaTo. With no slash, IndexOf gives -1 and the whole path is kept.
    /// Returns null when the asset is absent.
    /// </summary>
    public static byte[] LoadLuaByteImmediate(string @file) {
        byte[] bytes = null;
        string assetPath = @file.Replace("\\", "/");
        int length = assetPath.Length;
        int slash = assetPath.IndexOf("/");
        assetPath = "Assets/" + s_sluaTo + "/" + assetPath.Substring(slash + 1, length - slash - 1);
        assetPath = assetPath.Replace(".lua", "." + s_sluaTo);
        UnityEngine.TextAsset asset = m_kLuaBundle.LoadAsset<UnityEngine.TextAsset>(assetPath);
        if (asset != null) {
            bytes = asset.bytes;
            UnityEngine.Resources.UnloadAsset(asset);
        }
        return bytes;
    }
    /// <summary>
    /// Reads from the protobuf bundle at "Assets/" plus the path. A missing asset still yields a
    /// LuaByteBuffer, built over a null array.
    /// </summary>
    public static LuaInterface.LuaByteBuffer LoadLuaPBBufByteImmediate(string @file) {
        byte[] bytes = null;
        string assetPath = @file.Replace("\\", "/");
        assetPath = "Assets/" + assetPath;
        UnityEngine.TextAsset asset = m_kPbBundle.LoadAsset<UnityEngine.TextAsset>(assetPath);
        if (asset != null) {
            bytes = asset.bytes;
            UnityEngine.Resources.UnloadAsset(asset);
        }
        return new LuaInterface.LuaByteBuffer(bytes);
    }
    /// <summary>
    /// Opens the file's own bundle for a single read and unloads it straight after. The bundle path
    /// is lowercased, but the asset path ("Assets/Res/" plus the file) keeps its case.
    /// </summary>
    public static byte[] LoadFileByteImmediate(string @file) {
        byte[] bytes = null;
        string assetPath = @file.Replace("\\", "/");
        string bundlePath = UtilityFun.FilePathToBundlePath(assetPath).ToLower();
        UnityEngine.AssetBundle bundle = UnityEngine.AssetBundle.LoadFromFile(UtilityFun.LoadFromFilePath(bundlePath));
        assetPath = "Assets/Res/" + assetPath;
        UnityEngine.TextAsset asset = bundle.LoadAsset<UnityEngine.TextAsset>(assetPath);
        if (asset != null) {
            bytes = asset.bytes;
            UnityEngine.Resources.UnloadAsset(asset);
        }
        bundle.Unload(false);
        return bytes;
    }
    /// <summary>
    /// Serves a file from _binaryFileMap. On a miss, it first fills the map with every asset in the
    /// file's bundle, using lowercased keys to match GetAllAssetNames. Each entry is handed out
    /// once and then removed, so asking for the same file again reloads the whole bundle. If the
    /// bundle lacks the asset, the indexer after loading throws KeyNotFoundException.
    /// </summary>
    public static byte[] LoadFileByteSync(string @file) {
        byte[] bytes = null;
        string assetPath = ("Assets/Res/" + @file).ToLower();
        string bundlePath = UtilityFun.BinaryFilePathToBundlePath(@file).ToLower();
        if (_binaryFileMap.ContainsKey(assetPath)) {
            bytes = _binaryFileMap[assetPath].bytes;
            _binaryFileMap.Remove(assetPath);
        } else {
            UnityEngine.AssetBundle bundle = UnityEngine.AssetBundle.LoadFromFile(UtilityFun.LoadFromFilePath(bundlePath));
            string[] assetNames = bundle.GetAllAssetNames();
            foreach (string assetName in assetNames) {
                UnityEngine.TextAsset asset = bundle.LoadAsset<UnityEngine.TextAsset>(assetName);
                _binaryFileMap[assetName] = asset;
                UnityEngine.Debug.Log(assetName);
            }
            bundle.Unload(false);
            bytes = _binaryFileMap[assetPath].bytes;
            _binaryFileMap.Remove(assetPath);
        }
        return bytes;
    }
    public static void LoadBinarysSync(string @file) {
        string bundlePath = UtilityFun.BinaryFilePathToBundlePath(@file).ToLower();
        UnityEngine.AssetBundle bundle = UnityEngine.AssetBundle.LoadFromFile(UtilityFun.LoadFromFilePath(bundlePath));
        string[] assetNames = bundle.GetAllAssetNames();
        foreach (string assetName in assetNames) {
            UnityEngine.TextAsset asset = bundle.LoadAsset<UnityEngine.TextAsset>(assetName);
            _binaryFileMap[assetName] = asset;
        }
        bundle.Unload(false);
    }
    /// <summary>
    /// Used in three ways: as the Lua bundle name stem, as the folder under "Assets/", and as the
    /// extension that replaces ".lua".
    /// </summary>
    public static string s_sluaTo = "bytes";
    public static string s_sPbBundle = "pb.bundle";
    public static string s_sManifest = "streamingAssets.bundle";
    /// <summary>
    /// Static, so every LoadC and the static readers share the bundles and manifest set by the most
    /// recent InitPreLoad.
    /// </summary>
    protected static UnityEngine.AssetBundle m_kLuaBundle = null;
    protected static UnityEngine.AssetBundleManifest m_kManifest = null;
    protected static UnityEngine.AssetBundle m_kPbBundle = null;
    protected static System.Collections.Generic.Dictionary<string, string> m_resFromBundleMap = new System.Collections.Generic.Dictionary<string, string>();
    private static System.Collections.Generic.Dictionary<string, UnityEngine.TextAsset> _binaryFileMap = new System.Collections.Generic.Dictionary<string, UnityEngine.TextAsset>();
}
