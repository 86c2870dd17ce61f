/*
 * Loads and caches assets by normalized path with reference counts, answering each requester
 * through callbacks on a LoadComponent. LoadAsy queues paths, and Update starts queued loads while
 * fewer than m_iMaxAsyCount are running; LoadImm starts a load at once through m_kLoad. OnLoaded
 * stores the asset and notifies every component registered in m_dicCallBack for that path. On the
 * NeedCallBack route, sprites, clips, textures, materials and shaders are handed over at once,
 * while other objects wait in m_dicNeedInstance and Update instantiates one per call. Init must
 * run first, since it creates the LoadC every load goes through.
 */
using UnityEngine;
using System.Collections.Generic;
using LuaInterface;

public class ResourceManager : Singleton<ResourceManager>
{
    /// <summary>
    /// One pending instantiation: the requesting component, the loaded source object, the
    /// normalized path and the caller's name, replayed later by Update.
    /// </summary>
    public class CallBackInfo
    {
        public LoadComponent m_kComp;
        public UnityEngine.Object m_kObj;
        public string m_sFile;
        public string m_sName;

        public CallBackInfo(LoadComponent comp, UnityEngine.Object obj, string file, string name)
        {
            m_kComp = comp;
            m_kObj = obj;
            m_sFile = file;
            m_sName = name;
        }
    }
    protected GameObject m_kObject;
    public LoadC m_kLoad;
    /// <summary>
    /// Counts loads started through m_kLoad; Update only starts queued loads while it is below
    /// m_iMaxAsyCount, and OnLoaded lowers it.
    /// </summary>
    public int m_iCurAsyCount = 0;

    protected int m_iMaxAsyCount = 1; //异步预加载不要太大

    public int m_iMaxInstantiateCount = 1; //每帧实例化数量，用来平滑效果

    /// <summary>
    /// Keyed by normalized path; each ObjectRef carries the load state, the loaded object and a
    /// reference count raised by LoadAsy and LoadImm and lowered by UnLoad.
    /// </summary>
    public System.Collections.Generic.Dictionary<string, ObjectRef> m_dicGameObjectRef = new System.Collections.Generic.Dictionary<string, ObjectRef>();//游戏对象缓存
    //正在加载的待回调列表
    protected System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<LoadComponent, System.Collections.Generic.List<string>>> m_dicCallBack = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<LoadComponent, System.Collections.Generic.List<string>>>();

    //需要加载的文件列表
    protected Dictionary<string, System.Type> m_dicNeedLoad = new Dictionary<string, System.Type>();
    /// <summary>
    /// Keeps queued paths in request order, while m_dicNeedLoad supplies each path's type and
    /// prevents duplicates; both must change together because Update tests the dictionary's count
    /// but reads the list's head.
    /// </summary>
    protected System.Collections.Generic.List<string> m_LisNeedLoad = new System.Collections.Generic.List<string>();

    //加载完成待实例化
    protected System.Collections.Generic.Dictionary<string, CallBackInfo> m_dicNeedInstance = new System.Collections.Generic.Dictionary<string, CallBackInfo>();

    //清空未使用的缓存
    public void ClearUnuseCache()
    {
        //清理GameObjectRef
        System.Collections.Generic.List<string> keys = new List<string>(m_dicGameObjectRef.Keys);
        // Iterates over a copy of the keys, since removing from the dictionary while enumerating
        // it directly would throw.
        foreach (string key in keys)
        {
            ObjectRef objRef = m_dicGameObjectRef[key];
            if (objRef.m_iRef < 1)
            {
                objRef.OnDestroy();
                m_dicGameObjectRef.Remove(key);
            }
        }

        m_kLoad.ClearUnuseCache();

        Resources.UnloadUnusedAssets();
    }

    //退出游戏时,清空异步加载的记录队列
    public void RemoveAllNeedLoad()
    {
    }

    public void ClearAllCache()
    {
        // Destroys every cached object and forgets all queued loads, pending callbacks and pending
        // instantiations, whatever their reference counts.
        foreach (ObjectRef o in m_dicGameObjectRef.Values)
        {
            if (o.m_kObject != null)
            {
                GameObject.Destroy(o.m_kObject);
            }
        }
        m_dicGameObjectRef.Clear();

        m_dicCallBack.Clear();
        m_dicNeedLoad.Clear();
        m_LisNeedLoad.Clear();
        m_dicNeedInstance.Clear();
    }


    public virtual void Init()
    {
        m_kObject = new GameObject();
        m_kObject.name = "LoadNode";
        GameObject.DontDestroyOnLoad(m_kObject);
        m_kLoad = m_kObject.AddComponent<LoadC>();
    }

    /// <summary>
    /// 异步加载
    /// </summary>
    /// <param name="path"></param>
    /// <param name="type"></param>
    /// <param name="comp"></param>
    /// <param name="name">回调时用来与其他同路径资源的对象不混淆</param>
    public void LoadAsy(string path2, System.Type type, LoadComponent comp, string name)
    {
        // Paths are normalized here and in LoadImm and UnLoad, so all three look up the same
        // dictionary key for one asset.
        string path = UtilityFun.FilePathStand(path2);

        ObjectRef obj;
        if (!m_dicGameObjectRef.ContainsKey(path))
        {
            obj = new ObjectRef();
            m_dicGameObjectRef[path] = obj;
        }
        else
        {
            obj = m_dicGameObjectRef[path];
        }
        // Each request adds one reference, even when the asset is already loaded; a matching
        // UnLoad with the same comp and name releases it.
        obj.m_iRef++;

        // An already loaded asset goes through NeedCallBack right away, so non-GameObject assets
        // arrive in this call and others wait for Update's instantiation step.
        if (obj.m_eLoadState == LoadState.LOADED)
        {
            //通知加载器
            NeedCallBack(comp, obj.m_kObject, path, name);
            return;
        }

        AddCallbackComp(comp, path, name);

        //没加载，添加到加载对象列表里
        if (LoadState.NOT_LOAD == obj.m_eLoadState && !m_dicNeedLoad.ContainsKey(path))
        {
            m_dicNeedLoad.Add(path, type);
            m_LisNeedLoad.Add(path);
        }
    }

    public void PreLoad()
    {
    }


    public void LoadImm(string path2, System.Type type, LoadComponent comp, string name)
    {
        string path = UtilityFun.FilePathStand(path2);

        ObjectRef obj;
        if (!m_dicGameObjectRef.ContainsKey(path))
        {
            obj = new ObjectRef();
            m_dicGameObjectRef[path] = obj;
        }
        else
        {
            obj = m_dicGameObjectRef[path];
        }
        obj.m_iRef++;

        // Unlike LoadAsy, a loaded asset here is instantiated or delivered in this call instead of
        // being queued for Update.
        if (LoadState.LOADED == obj.m_eLoadState)
        {
            DoInstantiateCallback(comp, obj.m_kObject, path, name);
        }
        else if (LoadState.NOT_LOAD == obj.m_eLoadState)
        {
            AddCallbackComp(comp, path, name);
            // The state becomes LOADING before the load starts, so further requests for this path
            // take the LOADING branch and only register callbacks.
            obj.m_eLoadState = LoadState.LOADING;
            m_kLoad.LoadImm(path, type);
            m_iCurAsyCount++;
        }
        else if (LoadState.LOADING == obj.m_eLoadState)
        {
            AddCallbackComp(comp, path, name);
        }
    }
    public void UnLoad(string path2, LoadComponent comp, string name)
    {
        string path = UtilityFun.FilePathStand(path2);

        ObjectRef obj =null;
        if(!m_dicGameObjectRef.TryGetValue(path,out obj))
        {
            Debugger.LogError("Unload obj name not hased :"+ name);
            return;
        }

        // Drops one reference; if that leaves zero while the path is still only queued, the queued
        // load is cancelled below.
        obj.m_iRef--;

        //引用为0时还没开始加载
        if (0 == obj.m_iRef && LoadState.NOT_LOAD == obj.m_eLoadState && m_dicNeedLoad.ContainsKey(path))
        {
            m_dicNeedLoad.Remove(path);
            m_LisNeedLoad.Remove(path);
        }

        if (m_dicCallBack.ContainsKey(path) && m_dicCallBack[path].ContainsKey(comp))
        {
            System.Collections.Generic.List<string> lisName = m_dicCallBack[path][comp];
            if (null != lisName)
            {
                // List.Remove drops only the first matching name, so two requests with the same
                // comp and name need two UnLoad calls; emptied inner maps are removed so
                // m_dicCallBack holds no empty entries.
                lisName.Remove(name);
                if (lisName.Count == 0)
                {
                    m_dicCallBack[path].Remove(comp);
                }
                if (m_dicCallBack[path].Count == 0)
                {
                    m_dicCallBack.Remove(path);
                }
            }
        }

        //加载完成待实例化
        string instKey = GetInstKey(comp, path, name);
        if (m_dicNeedInstance.ContainsKey(instKey))
        {
            m_dicNeedInstance.Remove(instKey);
        }
    }


    /// <summary>
    /// Phase one starts queued loads while the running count allows; with m_iMaxAsyCount at 1 and
    /// one load running, nothing new starts until OnLoaded lowers the count.
    /// </summary>
    public void Update()
    {
        //处理异步加载
        while (m_iMaxAsyCount > m_iCurAsyCount && m_dicNeedLoad.Count >0)
        {
            string file = m_LisNeedLoad[0];

            ObjectRef objRef = m_dicGameObjectRef[file];
            // A queued path that is already LOADED is delivered through OnLoaded instead of being
            // loaded again; either way the path leaves both queue collections.
            if (objRef.m_eLoadState == LoadState.NOT_LOAD)
            {
                objRef.m_eLoadState = LoadState.LOADING;
                m_kLoad.LoadAsy(file, m_dicNeedLoad[file]);
                m_iCurAsyCount++;
            }
            else if (objRef.m_eLoadState == LoadState.LOADED)
            {
                OnLoaded(file, objRef.m_kObject);
            }

            m_dicNeedLoad.Remove(file);
            m_LisNeedLoad.RemoveAt(0);
        }

        //处理加载完成的回调
        if (m_dicNeedInstance.Keys.Count > 0)
        {
            // Only the first entry the enumerator yields is handled per call, spreading
            // instantiation over several calls; removing it right before the break avoids using
            // the enumerator after the dictionary changes.
            Dictionary<string, CallBackInfo>.Enumerator dic = m_dicNeedInstance.GetEnumerator();

            while (dic.MoveNext())
            {
                CallBackInfo info = dic.Current.Value;
                // A throwing callback is logged and its entry is still removed, so one failure
                // cannot stall the queue.
                try
                {
                    DoInstantiateCallback(info.m_kComp, info.m_kObj, info.m_sFile, info.m_sName);
                }
                catch (System.Exception ex)
                {
                    Debug.LogException(ex);
                }

                m_dicNeedInstance.Remove(dic.Current.Key);
                break;
            }
        }
    }

    /// <summary>
    /// Marks the path LOADED with its object, lowers the running count and notifies every comp and
    /// name registered while it loaded; with bImm set each gets DoInstantiateCallback at once,
    /// otherwise NeedCallBack chooses between immediate delivery and the instantiation queue.
    /// </summary>
    public void OnLoaded(string file, Object obj,bool bImm = false)
    {
        m_dicGameObjectRef[file].m_kObject = obj;
        m_dicGameObjectRef[file].m_eLoadState = LoadState.LOADED;

        m_iCurAsyCount--;

        Dictionary<LoadComponent, List<string>> dic;
        if (m_dicCallBack.TryGetValue(file, out dic))
        {
            foreach (var comp in dic.Keys)
            {
                foreach (var name in dic[comp])
                {
                    if(!bImm)
                        NeedCallBack(comp, obj, file, name);
                    else
                        DoInstantiateCallback(comp,obj,file,name);
                }
            }
            m_dicCallBack.Remove(file);
        }
    }

    /// <summary>
    /// Dispatches on the object's runtime type; a null object or an unlisted type produces no
    /// callback at all.
    /// </summary>
    protected void DoInstantiateCallback(LoadComponent comp, Object obj, string file, string name)
    {
        if (null != obj)
        {
            if (obj is UnityEngine.GameObject)
            {
                GameObject newObj = GameObject.Instantiate((GameObject)obj);
                // Unity names clones with a "(Clone)" suffix, so the source name is copied back
                // onto the instance.
                newObj.name = obj.name;

                comp.OnLoadedGameObject(newObj, file, name);
            }
            else if (obj is UnityEngine.Sprite)
            {
                comp.OnLoadedSprite((Sprite)obj, file, name);
            }
            else if (obj is UnityEngine.AudioClip)
            {
                comp.OnLoadedAudioClip((AudioClip)obj, file, name);
            }
            else if (obj is UnityEngine.Texture)
            {
                comp.OnLoadedTexture((Texture)obj, file, name);
            }
            else if (obj is UnityEngine.Material)
            {
                comp.OnLoadedMaterial((Material)obj, file, name);
            }
            else if (obj is UnityEngine.Shader)
            {
                comp.OnLoadedShader((Shader)obj, file, name);
            }
        }
    }

    protected string GetInstKey(LoadComponent comp, string file, string name)
    {
        // The key joins id, path and name with no separator; for example, id 7, file "ui/a" and
        // name "b" give "7ui/ab".
        return comp.m_iId.ToString() + file + name;
    }

    /// <summary>
    /// Typed assets that need no instantiation go straight to their callback; anything else,
    /// GameObjects and null included, is queued under the GetInstKey key, and a second entry for
    /// the same key is logged and dropped.
    /// </summary>
    protected void NeedCallBack(LoadComponent comp, Object obj, string file, string name)
    {
        if (obj is UnityEngine.Sprite)
        {
            comp.OnLoadedSprite((Sprite)obj, file, name);
        }
        else if (obj is UnityEngine.AudioClip)
        {
            comp.OnLoadedAudioClip((AudioClip)obj, file, name);
        }
        else if (obj is UnityEngine.Texture)
        {
            comp.OnLoadedTexture((Texture)obj, file, name);
        }
        else if (obj is UnityEngine.Material)
        {
            comp.OnLoadedMaterial((Material)obj, file, name);
        }
        else if (obj is UnityEngine.Shader)
        {
            comp.OnLoadedShader((Shader)obj, file, name);
        }
        else
        {
            string key = GetInstKey(comp, file, name);
            if (m_dicNeedInstance.ContainsKey(key))
            {
                Debugger.LogError("Inst Error :" + key);
                return;
            }
            m_dicNeedInstance.Add(key, new CallBackInfo(comp, obj, file, name));
        }
    }

    //正在加载的才记录，加载完成直接回调不需要记录
    protected void AddCallbackComp(LoadComponent comp, string file, string name)
    {
        Dictionary<LoadComponent, System.Collections.Generic.List<string>> dic;
        if (!m_dicCallBack.ContainsKey(file))
        {
            dic = new Dictionary<LoadComponent, System.Collections.Generic.List<string>>();
            m_dicCallBack[file] = dic;
        }
        else
        {
            dic = m_dicCallBack[file];
        }

        System.Collections.Generic.List<string> lisName;
        if (!dic.ContainsKey(comp))
        {
            lisName = new System.Collections.Generic.List<string>();
            dic[comp] = lisName;
        }
        else
        {
            lisName = dic[comp];
        }

        // The name is appended even if already present, so duplicate requests each get their own
        // callback when the load completes.
        lisName.Add(name);
    }

    /// <summary>
    /// lua资源加载器, 资源同加载， 不判断是否重复加载
    /// </summary>
    public byte[] LoadLuaByteImmediate(string file)
    {
        // Names without ".lua" are treated as dotted module names under CommonLua/tolua/lua, so
        // "a.b" becomes "lua/CommonLua/tolua/lua/a/b.lua"; names containing it lose their last
        // four characters first, so "x.y.lua" becomes "lua/x/y.lua".
        if (!file.Contains(".lua"))
        {
            file = "CommonLua/tolua/lua/" + file;
        }
        else
        {
            file = file.Substring(0, file.Length - 4);
        }

        file = file.Replace(".", "/");
        file += ".lua";

        return LoadC.LoadLuaByteImmediate("lua/" + file);
    }

    public LuaByteBuffer LoadLuaPBBufferImmediate(string file)
    {
        return LoadC.LoadLuaPBBufByteImmediate(file);
    }

    /// <summary>
    /// lua资源加载器, 资源同加载， 不判断是否重复加载
    /// </summary>
    public LuaByteBuffer LoadLuaByteBufferImmediate(string file)
    {
        byte[] buffer = LoadC.LoadFileByteImmediate(file);
        return new LuaByteBuffer(buffer);
    }

    /// <summary>
    /// 普通文件加载器, 资源同加载， 不判断是否重复加载
    /// </summary>
    /// <param name="file"></param>
    /// <returns></returns>
    public byte[] LoadFileByteImmediate(string file)
    {
        return LoadC.LoadFileByteImmediate(file);
    }

    public byte[] LoadFileByteSync(string file)
    {
        return LoadC.LoadFileByteSync(file);
    }
}
