/*
 * Builds a card's visuals around the front mesh provided by BaseMesh. It loads a card-back prefab,
 * a glow effect chosen by card type and, when requested, a ban or pick marker, and keeps their
 * visibility, grey tint and render order in step with the face-up flag and ECardState. Loads are
 * asynchronous and each result reaches handleLoadedGameObject under its name. The glow and the
 * marker are requested only after the front mesh arrives, because both are parented to it. Extra
 * loads are added to m_CountOfResourceToLoad before they are requested and subtracted as each one
 * arrives. Initial attack and HP come from a Lua battle-mode function, with CardTable values as
 * the fallback.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.EventSystems;
using LuaInterface;


public class CardMesh : BaseMesh
{
    #region 资源预制件路径
    protected const string CardBackPfName = "CardBackObj";
    protected const string CardBackPrefabPath = "Char/prefab/Ui_TongYong_KaBei.prefab";
    protected const string CardBanPickPfName = "CardBanPickFlag";
    protected const string CardBanPrefabPath = "Char/prefab/Ui_ZhiYuan_KaPai_Ban_Mask.prefab";
    protected const string CardPickPrefab1Path = "Effect/prefab/Card/FX_DungeonPickCard_XuanZhong01.prefab";
    protected const string CardPickPrefab2Path = "Effect/prefab/Card/FX_DungeonPickCard_XuanZhong02.prefab";

    protected const string CardEffectPfName = "CardEffect";
    /// <summary>
    /// Glow prefab picked by CardTable.m_iType when the front mesh loads. Only types 1 to 3 have
    /// entries, and any other type makes the dictionary lookup throw.
    /// </summary>
    protected static Dictionary<int, string> CardEffectPrefabPaths = new Dictionary<int, string>
    {
        {1, "Effect/prefab/Ui/FX_Ui_ShengWu_KaPai_GreenGlow.prefab"},
        {2, "Effect/prefab/Ui/FX_Ui_ZhiYuan_KaPai_GreenGlow.prefab"},
        {3, "Effect/prefab/Ui/FX_Ui_JiNeng_KaPai_GreenGlow.prefab"},
    };
    #endregion

    /// <summary>
    /// Extra loads this class adds for each card: the card back and the glow effect, each
    /// subtracted again when its load is handled.
    /// </summary>
    protected const int ExtraCount = 2;

    /// <summary>
    /// 是否显示卡片边框
    /// </summary>
    private bool m_IsShowFrame = true;


    /// <summary>
    /// 是否显示数据 是否显示攻击力生命力消耗
    /// </summary>
    private bool m_IsShowBasic = true;

    private GameObject m_CardEffectObj;
    /// <summary>
    /// Set by RemoveCardEffect so that an effect still loading is hidden when it arrives; the next
    /// effect load clears it.
    /// </summary>
    private bool isEffectDistory = false;
    private Material m_CardEffectMat;

    private GameObject m_CardBackObjObj;
    private Material m_CardBackMat;
    private GameObject m_CardBanPickObj;
    private bool m_IsCardBack;

    public bool IsShowFrame
    {
        get { return m_IsShowFrame; }
        set { m_IsShowFrame = value; }
    }

    public bool IsShowBasic
    {
        get { return m_IsShowBasic; }
        set { m_IsShowBasic = value; }
    }

    public GameObject CardBackObj
    {
        get { return m_CardBackObjObj; }
    }

    /// <summary>
    /// Setting this shows one side and hides the other, and reapplies grey (0 for ECardStateNormal,
    /// 1 otherwise) to the side now shown, because the CardState setter only tints the visible
    /// side. The glow appears only when the card is face-up, in the normal state, with IsShowFrame
    /// on.
    /// </summary>
    public bool IsCardBack
    {
        get { return m_IsCardBack; }
        set
        {
            m_IsCardBack = value;
            if (m_IsCardBack)
            {
                if (m_CardObj != null)
                {
                    m_CardObj.SetActive(false);
                }
                if (m_CardEffectObj != null)
                {
                    m_CardEffectObj.SetActive(false);
                }
                if (m_CardBackObjObj != null)
                {
                    m_CardBackObjObj.SetActive(true);
                    m_CardBackMat.SetFloat("_Grey", CardState == ECardState.ECardStateNormal ? 0 : 1);
                }
            }
            else
            {
                if (m_CardObj != null)
                {
                    m_CardObj.SetActive(true);
                    m_CardMat.SetFloat("_Grey", CardState == ECardState.ECardStateNormal ? 0 : 1);
                    m_CardNums.NumMaterial.SetFloat("_Grey", CardState == ECardState.ECardStateNormal ? 0 : 1);
                }
                if (m_CardEffectObj != null)
                {
                    m_CardEffectObj.SetActive(CardState == ECardState.ECardStateNormal && IsShowFrame);
                }
                if (m_CardBackObjObj != null)
                {
                    m_CardBackObjObj.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Only the materials of the side now visible are tinted; the hidden side is tinted later by
    /// the IsCardBack setter when it turns visible. The null checks let the state be set before the
    /// prefabs finish loading.
    /// </summary>
    public override ECardState CardState
    {
        get { return m_CardState; }
        set
        {
            m_CardState = value;
            if (IsCardBack)
            {
                if (m_CardBackMat != null)
                {
                    m_CardBackMat.SetFloat("_Grey", CardState == ECardState.ECardStateNormal ? 0 : 1);
                }
            }
            else
            {
                if (m_CardMat != null)
                {
                    m_CardMat.SetFloat("_Grey", CardState == ECardState.ECardStateNormal ? 0 : 1);
                    m_CardNums.NumMaterial.SetFloat("_Grey", CardState == ECardState.ECardStateNormal ? 0 : 1);
                }
                if (m_CardEffectObj != null)
                {
                    m_CardEffectObj.SetActive(m_CardState == ECardState.ECardStateNormal && IsShowFrame);
                }
            }
        }
    }

    protected override void initCardPrefab(uint tid)
    {
        base.initCardPrefab(tid);
        // Reserves slots for the back and the glow before any load starts; the glow itself is
        // requested later, from the front mesh's load handler.
        m_CountOfResourceToLoad += ExtraCount;

        Load(CardBackPrefabPath, typeof(GameObject), CardBackPfName);
    }

    protected override int getInitCardValue(ECardValueType valueType)
    {
        CardTable cardTab = CardTable.Get(Tid);
        switch (valueType)
        {
            case ECardValueType.EAttack:
                // The Lua function is called with Gid. A null result falls back to the table
                // value; otherwise the first return value is converted to int.
                object[] atkResult = LuaManager.GetInstance().CallFunction("GameBattleMode.GetCardInitAtk", Gid);
                return atkResult == null ? cardTab.m_iAttack : Convert.ToInt32(atkResult[0]);

            case ECardValueType.EHp:
                object[] hpResult = LuaManager.GetInstance().CallFunction("GameBattleMode.GetCardInitHp", Gid);
                return hpResult == null ? cardTab.m_iHP : Convert.ToInt32(hpResult[0]);

            case ECardValueType.ENeedCoin:
                return cardTab.m_iNeedCoin;

            // Every other value type, such as the ER* types, starts at 0.
            default:
                return 0;
        }
    }

    [NoToLua]
    public void SetVisible(bool visible)
    {
        // Hides without deactivating anything: animators under the card stop, and each direct
        // child moves to -10000 on every axis. Showing again puts each direct child at local zero,
        // so any other local offset a child had is not restored.
        Animator[] anims = gameObject.GetComponentsInChildren<Animator>();
        foreach (var anim in anims)
        {
            anim.enabled = visible;
        }
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            child.localPosition = visible ? Vector3.zero : new Vector3(-10000, -10000, -10000);
        }
    }

    public void SetCardEffectVisible(bool visible)
    {
        if (m_CardEffectObj != null)
        {
            m_CardEffectObj.SetActive(visible);
        }
    }

    /// <summary>
    /// Destroys the effect object and the per-renderer material instance taken from it. The flag is
    /// set even when no effect exists yet, so an effect whose load is still pending is hidden as
    /// soon as it arrives.
    /// </summary>
    public void RemoveCardEffect()
    {
        if (m_CardEffectObj != null)
        {
            Destroy(m_CardEffectObj);
            Destroy(m_CardEffectMat);
            m_CardEffectObj = null;
            m_CardEffectMat = null;
        }
        isEffectDistory = true;
    }

    [NoToLua]
    public void RotateCardFromBackToFront(float speed = 360f)
    {
        // Acts only while face-down. Clearing the field directly bypasses the IsCardBack setter,
        // so the back object stays active and the grey tint is not reapplied. The card and its
        // back are both turned 180 degrees on Y before a CardRotate component is added with the
        // given speed. Because the flag is cleared, repeated calls do nothing until the card is
        // set face-down again.
        if (IsCardBack == true)
        {
            m_IsCardBack = false;
            transform.localEulerAngles = new Vector3(0f, 180f, 0f);
            if (m_CardObj != null)
            {
                m_CardObj.SetActive(true);
            }
            if (m_CardBackObjObj != null)
            {
                m_CardBackObjObj.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
            }
            var script = gameObject.AddComponent<CardRotate>();
            script.Speed = speed;
        }
    }

    #region 名将 竞技场专用方法 显示与禁用标识=禁用标识 选择标识=出战标识

    [NoToLua]
    public void AddBanPickFlag(string prefabPath)
    {
        // One more pending load, balanced by the decrement in the CardBanPickPfName case of
        // handleLoadedGameObject.
        m_CountOfResourceToLoad += 1;
        Load(prefabPath, typeof(GameObject), CardBanPickPfName);
    }

    [NoToLua]
    public void SetBanPickFlagVisible(bool visible, EBanPickState state)
    {
        // Does nothing until the marker has loaded. For a ban the glow shows opposite to the
        // marker; for a pick it follows the marker. For example, visible true with EBanState hides
        // the glow.
        if (m_CardBanPickObj != null)
        {
            m_CardBanPickObj.SetActive(visible);
            if (m_CardEffectObj != null)
            {
                m_CardEffectObj.SetActive(state == EBanPickState.EBanState ? !visible : visible);
            }
        }
    }

    public void RemoveBanPickFlag()
    {
        if (m_CardBanPickObj != null)
        {
            Destroy(m_CardBanPickObj);
            m_CardBanPickObj = null;
        }
    }
    #endregion

    protected override void handleLoadedGameObject(GameObject obj, string objName)
    {
        base.handleLoadedGameObject(obj, objName);
        switch (objName)
        {
            // The front mesh has arrived, so the glow and the optional marker can now be
            // requested; both are parented to m_CardObj.
            case CardMeshPfName:
                m_CardObj.SetActive(IsCardBack == false && IsShowBasic);
                CardTable cardTab = CardTable.Get(Tid);
                string effectPath = CardEffectPrefabPaths[cardTab.m_iType];
                Load(effectPath, typeof(GameObject), CardEffectPfName);
                CardBpHandle bpHandle = gameObject.GetComponent<CardBpHandle>();
                if (bpHandle != null)
                {
                    // A ban uses the ban mask. A pick uses the first pick effect for type 1 and
                    // the second for every other type.
                    AddBanPickFlag(bpHandle.BanPickState == EBanPickState.EBanState ? CardBanPrefabPath : cardTab.m_iType == 1 ? CardPickPrefab1Path : CardPickPrefab2Path);
                }
                    
                break;

            case CardEffectPfName:
                m_CountOfResourceToLoad--;
                m_CardEffectObj = obj;
                m_CardEffectObj.SetActive(IsCardBack == false);
                m_CardEffectObj.transform.SetParent(m_CardObj.transform);
                m_CardEffectObj.transform.localPosition = Vector3.zero;
                m_CardEffectObj.transform.localRotation = Quaternion.identity;
                // Reading .material gives this renderer its own material instance, so tint and
                // queue changes stay with this card; RemoveCardEffect destroys it along with the
                // object.
                m_CardEffectMat = obj.GetComponent<MeshRenderer>().material;
                m_CardEffectMat.renderQueue = m_CardRenderQueue;
                m_CardEffectMat.SetFloat("_ZScale", 0);
                // Random.Range with int bounds excludes the upper bound, so the start time is one
                // of 0.01 to 0.99, giving each card its own offset.
                m_CardEffectMat.SetFloat("_StartTime", UnityEngine.Random.Range(1, 100) / 100.0f);
                // Final visibility needs the front side, the normal state and IsShowFrame, unless RemoveCardEffect ran before the load.
                m_CardEffectObj.gameObject.SetActive(IsCardBack == false && CardState == ECardState.ECardStateNormal && IsShowFrame);
                //判断是否在最开始就调用了RemoveEffect如果有则设置为看不见
                if (isEffectDistory)
                {
                    m_CardEffectObj.gameObject.SetActive(false);
                }
                isEffectDistory = false;
                break;

            case CardBackPfName:
                m_CountOfResourceToLoad--;
                m_CardBackObjObj = obj;
                m_CardBackObjObj.SetActive(IsCardBack);
                m_CardBackObjObj.GetComponent<Animator>().enabled = false;
                m_CardBackMat = m_CardBackObjObj.GetComponent<MeshRenderer>().material;
                // The back renders one queue after the front; updateDepth keeps this +1 gap
                // whenever the card's queue changes.
                m_CardBackMat.renderQueue = m_CardRenderQueue + 1;
                m_CardBackMat.SetFloat("_ZScale", 0);
                updateDepth();
                break;

            case CardBanPickPfName:
                m_CountOfResourceToLoad -= 1;
                m_CardBanPickObj = obj;
                m_CardBanPickObj.transform.SetParent(m_CardObj.transform);
                m_CardBanPickObj.SetActive(false);

                var meshRender = m_CardBanPickObj.GetComponent<MeshRenderer>();
                if (meshRender != null)
                {
                    // The marker uses a fixed queue of 4000 and a small depth offset instead of
                    // following m_CardRenderQueue, and updateDepth leaves it unchanged.
                    meshRender.material.renderQueue = 4000;
                    meshRender.material.SetFloat("_ZScale", 0.006f);
                }
                break;
        }
    }

    /// <summary>
    /// After the base call, reapplies the card's current queue to the glow (same queue) and to the
    /// back (one above), once each material exists.
    /// </summary>
    protected override void updateDepth()
    {
        base.updateDepth();
        if (m_CardEffectMat)
        {
            m_CardEffectMat.renderQueue = m_CardRenderQueue;
        }
        if (m_CardBackMat)
        {
            m_CardBackMat.renderQueue = m_CardRenderQueue + 1;
        }
    }


}
