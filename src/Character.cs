using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Anchor bones of a character model; expression tables give them as numbers. ENone and eRoot are the
/// character's own object.
/// </summary>
public enum eCharacterAnchor
{
    ENone = 0,
    eRoot = ENone,
    eHead,
    eChest,
    eLeftHand,
    eRightHand,
    eFoot,
}

/// <summary>
/// A unit on the board (hero, card, monster): its table id (Tid) and game id (Gid), the models it
/// loads with their animator and anchor bones, and the buff expressions playing on it. Subclasses
/// count what they still load in m_CountOfResourceToLoad; after a load is handled with that count at
/// 0 or below, the callback CharacterMgr gave is called once with the gid.
/// </summary>
public class Character : LoadComponent
{
    public static Dictionary<string, eCharacterAnchor> NameToEGo = new Dictionary<string, eCharacterAnchor>
    {
        { "Bip001 Head", eCharacterAnchor.eHead },
        { "Bip001 Spine1", eCharacterAnchor.eChest },
        { "Bip001 L Hand", eCharacterAnchor.eLeftHand },
        { "Bip001 R Hand", eCharacterAnchor.eRightHand },
        { "Bip001 Footsteps", eCharacterAnchor.eFoot },
    };

    /// <summary>
    /// Where MoveObjOut parks the loaded models, out of every camera's view.
    /// </summary>
    protected static readonly Vector3 s_OutPosition = new Vector3(-10000, -10000, -10000);

    protected int m_CountOfResourceToLoad;
    protected Animator m_Animator;
    protected Dictionary<eCharacterAnchor, GameObject> m_DicAnchors = new Dictionary<eCharacterAnchor, GameObject>();
    private Dictionary<string, int> m_DicBuffs = new Dictionary<string, int>();
    private Action<int> m_LoadedAction;
    private LCCB m_LoadedOwner;

    public uint Tid { get; set; }
    public int Gid { get; set; }
    /// <summary>
    /// 1-based board slot, -1 while in no slot.
    /// </summary>
    public int CheckPointIndex { get; set; }
    /// <summary>
    /// Buff id to the id of its playing expression.
    /// </summary>
    public Dictionary<string, int> DicBuffs { get { return m_DicBuffs; } }

    public virtual void Awake()
    {
        CheckPointIndex = -1;
    }

    public void SetLoadedCallback(Action<int> action, LCCB owner)
    {
        m_LoadedAction = action;
        m_LoadedOwner = owner;
    }

    public override void OnLoadedGameObject(GameObject obj, string file, string objName)
    {
        base.OnLoadedGameObject(obj, file, objName);
        handleLoadedGameObject(obj, objName);
        checkLoaded();
    }

    public override void OnLoadedTexture(Texture tex, string file, string texName)
    {
        base.OnLoadedTexture(tex, file, texName);
        handleLoadedTexture(tex, texName);
        checkLoaded();
    }

    public override void OnLoadedShader(Shader shader, string file, string shaderName)
    {
        base.OnLoadedShader(shader, file, shaderName);
        handleLoadedShader(shader, shaderName);
        checkLoaded();
    }

    protected virtual void handleLoadedGameObject(GameObject obj, string objName)
    {
    }

    protected virtual void handleLoadedTexture(Texture texture, string texName)
    {
    }

    protected virtual void handleLoadedShader(Shader shader, string shaderName)
    {
    }

    private void checkLoaded()
    {
        if (m_CountOfResourceToLoad > 0)
        {
            return;
        }
        Action<int> action = m_LoadedAction;
        LCCB owner = m_LoadedOwner;
        m_LoadedAction = null;
        m_LoadedOwner = null;
        if (action != null)
        {
            action(Gid);
        }
        if (owner != null)
        {
            owner.CallBack(Gid);
        }
    }

    /// <summary>
    /// The first Animator in the loaded model plays this character's animations.
    /// </summary>
    protected void initAnim(GameObject obj)
    {
        m_Animator = obj.GetComponentInChildren<Animator>();
    }

    /// <summary>
    /// Puts the model on the character's layer and records its anchor bones by name.
    /// </summary>
    protected void traversalGo(GameObject obj)
    {
        obj.layer = gameObject.layer;
        eCharacterAnchor anchor;
        if (NameToEGo.TryGetValue(obj.name, out anchor))
        {
            m_DicAnchors[anchor] = obj;
        }
        for (int i = 0; i < obj.transform.childCount; i++)
        {
            traversalGo(obj.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// A bone the model lacks, like ENone, gives the character's own object.
    /// </summary>
    public GameObject GetGoByType(eCharacterAnchor type)
    {
        GameObject go;
        return m_DicAnchors.TryGetValue(type, out go) ? go : gameObject;
    }

    /// <summary>
    /// Gives the model's materials the scene's reflection cube map and ambient colour.
    /// </summary>
    public void UpdateReflection()
    {
        GameObject mapGo = GameObject.Find("ReflectionMap");
        ReflectionMap map = mapGo != null ? mapGo.GetComponent<ReflectionMap>() : null;
        if (map == null)
        {
            return;
        }
        foreach (Renderer render in GetComponentsInChildren<Renderer>())
        {
            foreach (Material mat in render.materials)
            {
                mat.SetTexture("_Cube", map.m_CubMap);
                mat.SetColor("_Ambient", map.m_Ambient);
            }
        }
    }

    public void PlayAnim(string anim)
    {
        if (m_Animator != null)
        {
            m_Animator.Play(anim);
        }
    }

    public void PlayAnim(string anim, string layerName)
    {
        if (m_Animator != null)
        {
            m_Animator.Play(anim, m_Animator.GetLayerIndex(layerName));
        }
    }

    /// <summary>
    /// Plays the state from its start on the layer, also when it is already playing.
    /// </summary>
    public void PlayTranAnim(string anim, string layerName)
    {
        if (m_Animator != null)
        {
            m_Animator.Play(anim, m_Animator.GetLayerIndex(layerName), 0f);
        }
    }

    /// <summary>
    /// Parks the loaded models out of view; MoveObjIn puts them back at the character's origin.
    /// </summary>
    public void MoveObjOut()
    {
        foreach (UnityEngine.Object obj in m_dicLoadedMap.Values)
        {
            if (obj is GameObject)
            {
                ((GameObject)obj).transform.localPosition = s_OutPosition;
            }
        }
    }

    public void MoveObjIn()
    {
        foreach (UnityEngine.Object obj in m_dicLoadedMap.Values)
        {
            if (obj is GameObject)
            {
                ((GameObject)obj).transform.localPosition = Vector3.zero;
            }
        }
    }
}
