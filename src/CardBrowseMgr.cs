/*
 * Shows an enlarged preview of one card, picking a pre-built preview object by card type and
 * quality, filling its art and number meshes, and after a delay showing keyword tip panels beside
 * it. Each ShowBrowseCard variant first calls HideBrowseCard, which resets the shared preview
 * state, then records a timestamp that Update polls to decide when tips appear. Art, mark textures
 * and tip prefabs missing from the loaded map are requested through Load, and the OnLoadedTexture
 * and OnLoadedGameObject callbacks apply them later if a preview is still open. The by-id
 * overloads build numbers from table data, while the Transform overloads copy texture, numbers and
 * state from an existing card's CardMesh.
 */
using UnityEngine;
using System.Collections.Generic;
using Chronicle;

public class CardBrowseMgr : LoadComponent
{
    /// <summary>
    /// Assigned only in Start, so Instance returns null until that has run.
    /// </summary>
    static CardBrowseMgr  s_Instance;

    /// <summary>
    /// Each of these arrays is indexed by card quality minus one, so quality 1 uses element 0.
    /// </summary>
    public GameObject[] NormalBrowseCard;
    public GameObject[] SupportBrowseCard;
    public GameObject[] SkillBrowseCard;

    /// <summary>
    /// Maps card type to one of the three arrays above; it is built in Start, so any show call
    /// before Start fails on a null dictionary.
    /// </summary>
    protected Dictionary<ECardType, GameObject[]> m_DicBrowseCards;

    /// <summary>
    /// Keyword name to its loaded tip transform; a null value marks a load that was requested but
    /// has not finished, which stops showCardTips from requesting it again.
    /// </summary>
    Dictionary<string, Transform> m_CardTips       = new Dictionary<string, Transform>();
    /// <summary>
    /// Tips currently on screen for the current card; refreshCardTips rebuilds it and
    /// HideBrowseCard hides and clears it.
    /// </summary>
    List<Transform>               m_ShowCardTips   = new List<Transform>();

    GameObject    m_CurrentBrowseCard;
    /// <summary>
    /// Card id the tip logic reads after the preview is shown.
    /// </summary>
    uint          m_CurrentBrowseCardTid;

    /// <summary>
    /// True once tips were shown or when they are not wanted; it keeps Update from calling
    /// showCardTips more than once per preview.
    /// </summary>
    bool          m_HasShowTips                    = false;
    /// <summary>
    /// Timestamp of the last show; 0 means no preview is pending tips, so Update returns at once.
    /// </summary>
    long          m_ShowBigCardTime                = 0;
    CardMesh      m_SourceCardMesh;
    CardNums      m_CardNums;
    /// <summary>
    /// Set only by the single-Transform overload; HideBrowseCard makes that card's CardMesh visible
    /// again.
    /// </summary>
    Transform     m_ShowOldCard                    = null;

    public static CardBrowseMgr Instance
    {
        get { return s_Instance; }
    }

    public GameObject CurrentBrowseCard
    {
        get { return m_CurrentBrowseCard; }
    }

    // Use this for initialization
    public virtual void Start()
    {
        s_Instance= this;

        m_DicBrowseCards = new Dictionary<ECardType, GameObject[]>()
        {
            {ECardType.ENormal,  NormalBrowseCard},
            {ECardType.ESupport, SupportBrowseCard},
            {ECardType.ESkill,   SkillBrowseCard},
        };

        // Every preview object starts inactive so that at most the chosen one is visible.
        foreach (var obj in NormalBrowseCard)
        {
            obj.SetActive(false);
        }
        foreach (var obj in SupportBrowseCard)
        {
            obj.SetActive(false);
        }
        foreach (var obj in SkillBrowseCard)
        {
            obj.SetActive(false);
        }
    }

    public void Update()
    {
        if (m_ShowBigCardTime <= 0)
            return;

        var curTime = TimeManager.Instance.GetTimeStamp(true);
        var diffTime = curTime - m_ShowBigCardTime;
        // Example: a preview shown at timestamp 100 reaches a difference of 2 at 102, tips are
        // requested, and the flag blocks further calls until the next show or hide.
        if (diffTime >= 2 && !m_HasShowTips)
        {
            m_HasShowTips = true;
            showCardTips();
        }
    }

    #region intrerfaces
    public void ShowBrowseCard(uint tid, Vector3 uiPos, bool showTips = false)
    {
        // Hiding first clears the previous preview, its tips and flags, so the new one starts from
        // a clean state.
        HideBrowseCard();

        GameObject[] gos;
        var cardCfg = CardTable.Get(tid);
        // If the type has no array, no preview object is shown but the sound still plays and the
        // timer still starts.
        if (m_DicBrowseCards.TryGetValue((ECardType)cardCfg.m_iType, out gos))
        {
            // Quality 1 selects index 0; a quality of 0 or beyond the array length would throw
            // here.
            m_CurrentBrowseCard = gos[cardCfg.m_iQuality - 1];
            m_CurrentBrowseCard.SetActive(true);

            m_CurrentBrowseCard.transform.localPosition = uiPos;
            m_CurrentBrowseCard.transform.localScale = new Vector3(3.6f, 3.6f, 3.6f);
            m_CurrentBrowseCardTid = tid;

            var child = m_CurrentBrowseCard.transform.GetChild(0);
            // Returning here skips the sound and the timestamp, so no tips will follow for this
            // preview.
            if (child == null)
                return;

            setCardMesh(tid, child, cardCfg);
        }

        // Type 3 plays one sound and every other type plays the other.
        if (cardCfg.m_iType == 3)
        {
            SingletonComponent<AudioManager>.GetInstance().PlaySound(30061000u);
        }
        else
        {
            SingletonComponent<AudioManager>.GetInstance().PlaySound(30060021u);
        }

        // With showTips false the flag becomes true, so Update never shows tips for this preview.
        m_HasShowTips = !showTips;
        m_ShowBigCardTime = TimeManager.Instance.GetTimeStamp(true);
    }

    /// <summary>
    /// Same as the overload above, except the caller supplies the scale instead of the fixed 3.6.
    /// </summary>
    public void ShowBrowseCard(uint tid, Vector3 uiPos, Vector3 scale, bool showTips = false)
    {
        HideBrowseCard();

        GameObject[] gos;
        var cardCfg = CardTable.Get(tid);
        if (m_DicBrowseCards.TryGetValue((ECardType)cardCfg.m_iType, out gos))
        {
            m_CurrentBrowseCard = gos[cardCfg.m_iQuality - 1];
            m_CurrentBrowseCard.SetActive(true);

            m_CurrentBrowseCard.transform.localPosition = uiPos;
            m_CurrentBrowseCard.transform.localScale = scale;
            m_CurrentBrowseCardTid = tid;

            var child = m_CurrentBrowseCard.transform.GetChild(0);
            if (child == null)
                return;

            setCardMesh(tid, child, cardCfg);
        }

        if (cardCfg.m_iType == 3)
            SingletonComponent<AudioManager>.GetInstance().PlaySound(30061000u);
        else
            SingletonComponent<AudioManager>.GetInstance().PlaySound(30060021u);

        m_HasShowTips = !showTips;
        m_ShowBigCardTime = TimeManager.Instance.GetTimeStamp(true);
    }

    /// <summary>
    /// Previews an existing card, copying its look from its CardMesh; m_HasShowTips stays false
    /// after HideBrowseCard, so tips always follow after the delay.
    /// </summary>
    public void ShowBrowseCard(Transform cardTr)
    {
        HideBrowseCard();

        var cardMesh = cardTr.GetComponent<CardMesh>();
        if (cardMesh == null)
            return;
        m_ShowOldCard = cardTr;
        m_SourceCardMesh = cardMesh;

        GameObject[] gos;
        var cardCfg = CardTable.Get(cardMesh.Tid);
        if (m_DicBrowseCards.TryGetValue((ECardType)cardCfg.m_iType, out gos))
        {
            m_CurrentBrowseCard = gos[cardCfg.m_iQuality - 1];
            m_CurrentBrowseCard.SetActive(true);

            m_CurrentBrowseCard.transform.localPosition = new Vector3(0, 0, 0);
            m_CurrentBrowseCard.transform.localScale = new Vector3(3.6f, 3.6f, 3.6f);
            m_CurrentBrowseCardTid = m_SourceCardMesh.Tid;

            var child = m_CurrentBrowseCard.transform.GetChild(0);
            if (child == null)
                return;

            setCardMesh(child, cardCfg);
            // Moves the preview so its screen x matches the source card's screen x.
            setBigCardPosition(cardTr.position);

            var cardHandle = cardTr.GetComponent<CardHandle>();
            // Whether the card sits in the checkpoint selects which zoom animation plays.
            var isInCheckPoint = CheckPoint.Instance.ContainCard(cardHandle);

            //播放手牌预览动画
            var animator = child.GetComponent<Animator>();
            // The checkpoint clip starts at normalized time 1, its end pose, while the hand clip
            // plays from the start.
            animator.Play(isInCheckPoint ? "Card_InCheckPoint_ZoomIn" : "Card_InHand_ZoomIn", 0, isInCheckPoint ? 1 : 0);
            // Evaluating the animator with zero delta applies the chosen pose right away rather
            // than on the next frame.
            animator.Update(0);
        }

        if (cardCfg.m_iType == 3)
            SingletonComponent<AudioManager>.GetInstance().PlaySound(30061000u);
        else
            SingletonComponent<AudioManager>.GetInstance().PlaySound(30060021u);
        m_ShowBigCardTime = TimeManager.Instance.GetTimeStamp(true);
    }

    /// <summary>
    /// Variant that deactivates the source card object itself, so callers pair it with
    /// HideBrowseCard_BP to reactivate it; it needs a CardMesh and either a CardHandle or a
    /// CardBpHandle, plays no sound and leaves tips enabled.
    /// </summary>
    public void ShowBrowseCard_BP(Transform cardTr, Vector3 offset)
    {        
        cardTr.gameObject.SetActive(false);
        HideBrowseCard();

        var cardMesh = cardTr.GetComponent<CardMesh>();
        var handle = cardTr.GetComponent<CardHandle>();
        var cardHandle = cardTr.GetComponent<CardBpHandle>();
        if (cardMesh == null || (handle == null && cardHandle == null))
            return;

        m_SourceCardMesh = cardMesh;

        GameObject[] gos;
        var cardCfg = CardTable.Get(cardMesh.Tid);
        if (m_DicBrowseCards.TryGetValue((ECardType)cardCfg.m_iType, out gos))
        {
            m_CurrentBrowseCard = gos[cardCfg.m_iQuality - 1];
            m_CurrentBrowseCard.SetActive(true);

            m_CurrentBrowseCard.transform.localPosition = new Vector3(0, 0, 0);
            m_CurrentBrowseCard.transform.localScale = new Vector3(3.6f, 3.6f, 3.6f);
            m_CurrentBrowseCardTid = m_SourceCardMesh.Tid;

            var child = m_CurrentBrowseCard.transform.GetChild(0);
            if (child == null)
                return;

            setCardMesh(child, cardCfg);

            //UI位置
            var wPos1 = CameraMgr.Instance.SceneCamera.WorldToScreenPoint(cardTr.position + offset);
            // The source position plus offset is projected to the screen through the scene camera,
            // then back into the world through the UI camera.
            var wPos2 = UIRoot.m_uiMainCamera.ScreenToWorldPoint(wPos1);
            m_CurrentBrowseCard.transform.position = wPos2;

            setBigCardPosition(cardTr.position);

            //播放手牌预览动画
            var animator = child.GetComponent<Animator>();
            animator.Play("Card_InHand_ZoomIn", 0, 0);
            animator.Update(0);
        }

        m_ShowBigCardTime = TimeManager.Instance.GetTimeStamp(true);
    }

    /// <summary>
    /// Reactivates the source card hidden by ShowBrowseCard_BP, then returns whether a preview was
    /// open.
    /// </summary>
    public bool HideBrowseCard_BP(Transform cardTr)
    {
        cardTr.gameObject.SetActive(true);
        return HideBrowseCard();
    }

    /// <summary>
    /// Returns true only when a preview object was active and has now been hidden.
    /// </summary>
    public bool HideBrowseCard()
    {
        m_ShowBigCardTime = 0;
        m_HasShowTips = false;

        if (m_ShowOldCard != null)
        {
            var cardMesh = m_ShowOldCard.GetComponent<CardMesh>();
            if (cardMesh != null)
                cardMesh.SetVisible(true);
        }

        m_ShowOldCard = null;

        foreach (var card in m_ShowCardTips)
        {
            card.gameObject.SetActive(false);
        }
        m_ShowCardTips.Clear();

        if (m_CurrentBrowseCard != null)
        {
            var child = m_CurrentBrowseCard.transform.GetChild(0);
            var material = child.GetComponent<MeshRenderer>().material;
            // Clearing the art means a preview whose texture is still loading does not show the
            // previous card's image.
            material.mainTexture = null;

            m_CurrentBrowseCard.SetActive(false);
            m_CurrentBrowseCard = null;

            if (m_CardNums != null)
                m_CardNums.RemoveFromMeshFilter();
            
            return true;
        }

        return false;
    }

    /// <summary>
    /// True when the active preview object belongs to the array for this type, cast from the int
    /// value.
    /// </summary>
    public bool IsBrowsingCard(int type)
    {
        if (m_CurrentBrowseCard == null)
            return false;

        GameObject[] gos;
        if (m_DicBrowseCards.TryGetValue((ECardType)type, out gos))
        {
            foreach (var go in gos)
            {
                if (go == m_CurrentBrowseCard)
                    return true;
            }
        }

        return false;
    }

    public GameObject GetBrowseGoByType(eCharacterAnchor e)
    {
        if (m_CurrentBrowseCard == null)
            return null;

        // ENone returns the preview root; any other anchor is found by reverse lookup of its name
        // in Character.NameToEGo followed by a search of the preview hierarchy.
        if (e == eCharacterAnchor.ENone)
            return m_CurrentBrowseCard;

        var targetName = string.Empty;
        foreach (var node in Character.NameToEGo)
        {
            if (node.Value == e)
            {
                targetName = node.Key;
                break;
            }
        }

        GameObject target = null;
        findBrowseGoByType(m_CurrentBrowseCard.transform, targetName, ref target);
        return target;
    }

    /// <summary>
    /// Depth-first, pre-order search; the first child whose name matches wins and stops the search.
    /// </summary>
    bool findBrowseGoByType(Transform parent, string targetName, ref GameObject target)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            var child = parent.GetChild(i);

            if (child.name == targetName)
            {
                target = child.gameObject;
                return true;
            }

            if (findBrowseGoByType(child, targetName, ref target))
                return true;
        }

        return false;
    }

    #endregion

    #region callbacks
    public override void OnLoadedGameObject(GameObject obj, string file, string objName)
    {
        base.OnLoadedGameObject(obj, file, objName);

        // Only objects whose name was requested as a tip key are handled here; other loads go only
        // to the base class.
        if (m_CardTips.ContainsKey(objName))
        {
            m_CardTips[objName] = obj.transform;

            // Tips are parented to the UI view layer with zero local position and unit scale
            // before being placed.
            obj.transform.SetParent(UIRoot.GetViewLayer());
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;

            // If the preview was closed while the tip was loading, the tip stays hidden. Otherwise
            // it appears at once if the current card uses it, because loading only starts after the
            // tip delay has passed.
            obj.SetActive(false);
            if (m_CurrentBrowseCard == null)
            {
                obj.SetActive(false);
            }
            else
            {
                refreshCardTips();
            }
        }
	}
    
    /// <summary>
    /// Textures arriving while no preview is open are not applied here.
    /// </summary>
    public override void OnLoadedTexture(Texture tex, string file, string texName)
    {
        base.OnLoadedTexture(tex, file, texName);

        if (m_CurrentBrowseCard != null)
        {
            var child = m_CurrentBrowseCard.transform.GetChild(0);

            // Names with this prefix go to the mark mesh; any other texture is treated as the card
            // art.
            if (texName.StartsWith("Ui_KaPai_TiShi_"))
            {
                var textMesh = child.Find("Bone046/Ui_KaPai_TiShi_Text");
                var mtr1 = textMesh.GetComponent<MeshRenderer>().material;
                mtr1.SetTexture("_DiffuseTexture", tex);
                // Queues 2301 for art, 2303 for numbers and 2304 for the mark make them draw in
                // that order, the mark last.
                mtr1.renderQueue = 2304;
            }
            else
            {
                var mtr2 = child.GetComponent<MeshRenderer>().material;
                mtr2.mainTexture = tex;
                mtr2.renderQueue = 2301;
                mtr2.SetFloat("_ZScale", 0);
                mtr2.SetFloat("_Grey", 0);
            }
        }
    }
    #endregion


    #region private

    
    /// <summary>
    /// Builds the numbers from table data: the slots pair each value type with its slot, and wear
    /// slots are fed both the attack and wear values.
    /// </summary>
    protected virtual void setCardMesh(uint tid, Transform browswCardTr, CardTable cardConfig)
    {
        if (m_CardNums == null)
            m_CardNums = new CardNums(browswCardTr.Find("Number").GetComponent<MeshFilter>());
        else
            m_CardNums.SetMeshFilter(browswCardTr.Find("Number").GetComponent<MeshFilter>());

        var numDic = BaseMesh.GetCardValueSlots(tid);
        foreach (var node in numDic.Key)
        {
            if (node.Key == ECardValueType.ERWWear)
            {
                m_CardNums.AddSingleNum(numDic.Value[ECardValueType.ERWAttack], numDic.Value[ECardValueType.ERWWear], ECardValueType.ERWWear, node.Value);
            }
            else
            {
                m_CardNums.AddSingleNum(numDic.Value[node.Key], node.Key, node.Value);
            }
        }

        // Cards shown by id always use white, ungreyed numbers.
        m_CardNums.NumMaterial.SetColor("_Color1", Color.white);
        m_CardNums.NumMaterial.SetColor("_Color2", Color.white);
        m_CardNums.NumMaterial.SetColor("_Color3", Color.white);
        m_CardNums.NumMaterial.SetColor("_Color4", Color.white);
        m_CardNums.NumMaterial.SetFloat("_Grey", 0);
        m_CardNums.NumMaterial.SetFloat("_ZScale", 0.005f);
        m_CardNums.NumMaterial.renderQueue = 2303;
        m_CardNums.RefreshAll();

        // Uses the cached art when present; otherwise it loads it and OnLoadedTexture applies it
        // on arrival.
        var tex = getLoadedObj<Texture>(cardConfig.m_sTexture);
        if (tex != null)
        {
            var mtr2 = browswCardTr.GetComponent<MeshRenderer>().material;
            mtr2.mainTexture = tex;
            mtr2.renderQueue = 2301;
            mtr2.SetFloat("_ZScale", 0);
            mtr2.SetFloat("_Grey", 0);
        }
        else
        {
            Load("Char/Card1/" + cardConfig.m_sTexture, typeof(Texture), cardConfig.m_sTexture);
        }

        var mark = browswCardTr.Find("Bone046/Ui_KaPai_TiShi_Text");
        var markGo = mark.gameObject;
        // Previews shown by id never display the mark.
        markGo.SetActive(false);
    }

    /// <summary>
    /// Copies the look of m_SourceCardMesh, which the caller must set first; any state other than
    /// ENormal gives grey art and red numbers.
    /// </summary>
    protected virtual void setCardMesh(Transform browswCardTr, CardTable cardConfig)
    {
        var mtr1 = browswCardTr.GetComponent<MeshRenderer>().material;
        mtr1.mainTexture = m_SourceCardMesh.CardTexture;
        mtr1.renderQueue = 2301;
        mtr1.SetFloat("_ZScale", 0);
        mtr1.SetFloat("_Grey", m_SourceCardMesh.CardState == ECardState.ENormal ? 0 : 1);

        var numsTr = browswCardTr.Find("Number");
        var mtr2 = numsTr.GetComponent<MeshRenderer>().material;
        var color = (m_SourceCardMesh.CardState == ECardState.ENormal) ? Color.white : Color.red;
        mtr2.SetColor("_Color1", color);
        mtr2.SetColor("_Color2", color);
        mtr2.SetColor("_Color3", color);
        mtr2.SetColor("_Color4", color);
        mtr2.SetFloat("_Grey", m_SourceCardMesh.CardState == ECardState.ENormal ? 0 : 1);
        mtr2.SetFloat("_ZScale", 0.005f);
        mtr2.renderQueue = 2303;

        if(m_SourceCardMesh.CardNums != null)
            numsTr.GetComponent<MeshFilter>().mesh = m_SourceCardMesh.CardNums.NumMesh;

        var textMesh = browswCardTr.Find("Bone046/Ui_KaPai_TiShi_Text");
        var textMeshGo = textMesh.gameObject;

        // Only disabled cards may show the mark, and only when the Lua call returns an id other
        // than 0 or 10000.
        if (m_SourceCardMesh.CardState == ECardState.EDisable)
        {
            var objs = Singleton<LuaManager>.GetInstance().CallFunction("GamePrecalculateMode.GetPrecalState", m_SourceCardMesh.Gid);
            var preCalcuid = System.Convert.ToInt32(objs[0]);
            if (preCalcuid != 0 && preCalcuid != 10000)
            {
                var texName = PrecalculateTable.Get((uint)preCalcuid).m_sResourcePath;
                var tex = getLoadedObj<Texture>(texName);
                if (tex != null)
                {
                    var mtr3 = textMeshGo.GetComponent<MeshRenderer>().material;
                    mtr3.SetTexture("_DiffuseTexture", tex);
                    mtr3.renderQueue = 2304;
                }
                else
                {
                    // OnLoadedTexture routes the texture to the mark only if its name starts with
                    // the mark prefix; otherwise it is applied as card art.
                    Load("Char/texFile/" + texName, typeof(Texture), texName);
                }

                textMeshGo.SetActive(true);
            }
            else
            {
                textMeshGo.SetActive(false);
            }
        }
        else
        {
            textMeshGo.SetActive(false);
        }
    }
            
    /// <summary>
    /// When refreshCardTips reports missing tips, each keyword not yet in m_CardTips gets a null
    /// placeholder and a prefab load.
    /// </summary>
    void showCardTips()
    {
		var isLoadedDone = refreshCardTips();
		if(!isLoadedDone)
		{
	        var cardCfg = CardTable.Get(m_CurrentBrowseCardTid);
	        var cardTips = cardCfg.m_vsKeyWord;

	        foreach(var node in cardTips)
	        {
	            Transform tip;
	            if(!m_CardTips.TryGetValue(node, out tip))
	            {
	                m_CardTips.Add(node, null);
	                Load("UI/prefab/GuanJianZi/" + node + ".prefab", typeof(GameObject), node);
	            }
	        }
		}
	}

    /// <summary>
    /// Shows every loaded tip for the current card and returns whether all its keywords were
    /// loaded; a card with no keyword list counts as done. Example: three keywords with two loaded
    /// shows two and returns false.
    /// </summary>
    bool refreshCardTips()
    {
        var cardCfg = CardTable.Get(m_CurrentBrowseCardTid);
        var cardTips = cardCfg.m_vsKeyWord;
        if(cardTips == null)
            return true;

        m_ShowCardTips.Clear();
        foreach(var node in cardTips)
        {
            Transform tip;
            if(m_CardTips.TryGetValue(node, out tip) && tip != null)
            {
                m_ShowCardTips.Add(tip);
            }
        }

        if (m_ShowCardTips.Count > 0)
        {
            // Ratios against a 1280x720 reference; at 1920x1080 both are 1.5, so the 380 offset
            // becomes 570 pixels.
            float ratioW1 = Screen.width / (float)1280;
            float ratioH1 = Screen.height / (float)720;

            var boneHead = Utils.TraversalFindChild(m_CurrentBrowseCard.transform, "Bip001 Head");
            var boneRArm = Utils.TraversalFindChild(m_CurrentBrowseCard.transform, "Bip001 R Hand");
            // The anchor point takes x and z from the head bone and y from the right hand bone.
            var frontBoneHeadPos = CameraMgr.Instance.FrontSceneCamera.WorldToScreenPoint(new Vector3(boneHead.position.x, boneRArm.position.y, boneHead.position.z));

            var pos = Vector3.zero;
            // A head on the left half puts tips to its right; otherwise they go 420 reference
            // pixels to the left, both raised by 10.
            if (frontBoneHeadPos.x < Screen.width / 2f)
            {
                pos = UIRoot.m_uiMainCamera.ScreenToWorldPoint(new Vector3(
                     frontBoneHeadPos.x + (ratioW1 * 380), frontBoneHeadPos.y + (ratioH1 * 10)));
            }
            else
            {
                pos = UIRoot.m_uiMainCamera.ScreenToWorldPoint(new Vector3(
                     frontBoneHeadPos.x - (ratioW1 * 420), frontBoneHeadPos.y + (ratioH1 * 10)));
            }

            // The first tip converts the world point into anchored coordinates, then each tip is
            // stacked below the last. Example: pos.y 100 and a first tip 50 high puts the second
            // at 50.
            var rTBase = m_ShowCardTips[0] as RectTransform;
            if (rTBase != null)
            {
                rTBase.position = pos;
                pos = rTBase.anchoredPosition3D;
                pos.z = 0;
                foreach(var node in m_ShowCardTips)
                {
                    node.gameObject.SetActive(true);
                    node.SetAsLastSibling();
                    node.localRotation = Quaternion.identity;

                    var rT = node as RectTransform;
                    if (rT != null)
                    {
                        rT.anchoredPosition3D = new Vector3(pos.x, pos.y, 0);
                        pos.y -= rT.sizeDelta.y;
                    }
                }
            }
        }

        return cardCfg.m_vsKeyWord.Length == m_ShowCardTips.Count;
    }

    /// <summary>
    /// Looks the name up in the base class's loaded map; returns null when absent or not of type T.
    /// </summary>
    T getLoadedObj<T>(string texName) where T : Object
    {
        Object res;
        if (m_dicLoadedMap.TryGetValue(texName, out res))
        {
            return res as T;
        }

        return null;
    }

    /// <summary>
    /// Keeps the preview's depth and screen y from its reset position, replacing only its screen x
    /// with the source card's screen x.
    /// </summary>
    protected void setBigCardPosition(Vector3 cardPosition)
    {
        m_CurrentBrowseCard.transform.localPosition = new Vector3(0, 0, 0);

        var cardWorldPos = CameraMgr.Instance.SceneCamera.WorldToScreenPoint(cardPosition);
        var localPos = CameraMgr.Instance.FrontSceneCamera.WorldToScreenPoint(m_CurrentBrowseCard.transform.position);
        localPos.x = cardWorldPos.x;
        m_CurrentBrowseCard.transform.position = CameraMgr.Instance.FrontSceneCamera.ScreenToWorldPoint(localPos);
    }

    #endregion
}
