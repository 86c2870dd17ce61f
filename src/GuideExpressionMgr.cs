/*
 * Shows tutorial guide visuals on request from Lua: an arrow object between two GameObjects, named
 * prefabs under UI/prefab/Guide, and typed guide components. Named prefabs share one loader
 * GameObject that is created on first use. Each component load gets a fresh loader whose callback
 * positions the result on a target from Lua and passes it to the Lua GuideManager.
 */
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;

/// <summary>
/// 新手引导单例类
/// </summary>
public class GuideExpressionMgr: SingletonComponent<GuideExpressionMgr>
{
    private Dictionary<string, GameObject> guideExpDict = new Dictionary<string, GameObject>();

    private GameObject m_guideObj;

    private string m_guideName;

    /// <summary>
    /// Holds the current arrow object; _CreateArrow destroys the previous arrow before making a new
    /// one.
    /// </summary>
    private GameObject m_arrow;

    private Dictionary<string, GameObject> loadMap = new Dictionary<string, GameObject>();

    //加载引导
    public void LoadGuide(string guideStep)
    {
        
    }

    /// <summary>
    /// 创建箭头表现
    /// </summary>
    /// <param name="from"></param>
    /// <param name="to"></param>
    /// <param name="offset"></param>
    public void CreateArrow(GameObject from, GameObject to,Vector3 offset)
    {
        _CreateArrow(from, to,offset);
    }

    private void _CreateArrow(GameObject from, GameObject to, Vector3 offset)
    {
        DestroyArrow();
        m_arrow = new GameObject();
        ArrowAnim anim = m_arrow.AddComponent<ArrowAnim>();
        anim.SetArrow(from, to, offset);
    }

    public void DestroyArrow()
    {
        if (m_arrow != null)
            GameObject.Destroy(m_arrow);
    }

    /// <summary>
    /// The prefab name also serves as the key for the load, and the loader component is added only
    /// once.
    /// </summary>
    public void LoadPrefab(string name)
    {
        if (m_guideObj == null)
        {
            m_guideObj = new GameObject("GuideManagerLoader");
        }
        FKGuideLoadComponent loader = m_guideObj.GetComponent<FKGuideLoadComponent>();
        if (loader == null)
            loader = m_guideObj.AddComponent<FKGuideLoadComponent>();
        string path = "UI/prefab/Guide/" + name + ".prefab";
        loader.Load(path, typeof(GameObject), name);
    }

    /// <summary>
    /// Takes every GameObject recorded in the shared loader's goMaps out of the front UI layer and
    /// destroys it immediately. Nothing happens before LoadPrefab has created the loader.
    /// </summary>
    public void DestroyPrefab(string name)
    {
        if (m_guideObj != null)
        {
            FKGuideLoadComponent loader = m_guideObj.GetComponent<FKGuideLoadComponent>();
            foreach (GameObject go in loader.goMaps.Values)
            {
                UIRoot.ExitFront(null, go);
                GameObject.DestroyImmediate(go);
            }
        }
    }

    /// <summary>
    /// Types outside the switch load nothing, so neither the callback nor the LCCB runs for them.
    /// GuideManager.Init receives the GuideManager table first, then the loaded object.
    /// </summary>
    public void LoadComponent(GuideComponentType type, LCCB lccb, LuaTable componentInfo)
    {
        GameObject loaderGo = new GameObject();
        FKGuideLoadComponent loader = loaderGo.AddComponent<FKGuideLoadComponent>();
        LuaTable lt = Singleton<LuaManager>.GetInstance().GetLuaTable("GuideManager", true);
        // The load name, e.g. "Component_Bubble", keys both this callback and the LCCB. They are
        // set before the load, which may finish at once. componentInfo must hold a "Target"
        // GameObject and an "IsUI" bool, or the casts fail.
        loader.SetCallback("Component_" + type.ToString(), (object obj) =>
        {
            Transform source = (obj as GameObject).transform;
            Transform target = ((GameObject)componentInfo["Target"]).transform;
            bool isUI = (bool)componentInfo["IsUI"];
            Utils.ConvertPosition(source, target, isUI, Vector3.zero);
            Singleton<LuaManager>.GetInstance().CallFunction("GuideManager.Init", lt, obj);
        });
        loader.SetLCCB("Component_" + type.ToString(), lccb);
        switch (type)
        {
            case GuideComponentType.Bubble:
                loader.Load("Guide_Bubble", typeof(GameObject), "Component_Bubble");
                break;
            case GuideComponentType.Bubble_Anchor:
                loader.Load("Guide_Bubble_Anchor", typeof(GameObject), "Component_Bubble_Anchor");
                break;
            case GuideComponentType.Effect:
                loader.Load("Guide_Effect", typeof(GameObject), "Component_Effect");
                break;
            case GuideComponentType.Arrow:
                loader.Load("Guide_Arrow", typeof(GameObject), "Component_Arrow");
                break;
            case GuideComponentType.Button:
                loader.Load("Guide_Button", typeof(GameObject), "Component_Button");
                break;
            default:
                break;
        }
    }
       
}
