/*
 * Builds the visual layers of a card in the collection view on top of BaseMesh. Each prefab,
 * texture or shader is requested under a name through Load or LoadImm. handleLoadedGameObject then
 * routes each loaded object by that name into a field, and most overlays start hidden. Loading the
 * main card mesh starts the rest: material setup, shader registration, the shadow request,
 * hierarchy traversal and a depth update. Public refresh methods then toggle the frames, the
 * multi-back, the full frame, the appear effect and the count text, and GetDragPath picks a
 * drag-effect prefab by card type and quality.
 */
using UnityEngine;
using System.Collections.Generic;
using TMPro;
using Chronicle;

public class CardCollectMesh : BaseMesh
{
    #region 资源
    protected const string CardMultiBackName = "MultiBack";
    protected const string CardMultiBackPrefabPath = "Char/prefab/Ui_TongYong_Kabei.prefab";

    protected const string CardInfoName = "InfoName";
    protected const string CardInfoPrefabPath = "Char/prefab/Ui_TongYong_Info.prefab";

    protected const string CardGoldFrameName = "GoldFrame";
    protected const string CardGoldFramePath = "Char/prefab/Ui_KaZu_GoldBottomFrame.prefab";

    protected const string CardSilverFrameName = "SilverFrame";
    protected const string CardSilverFramePath = "Char/prefab/Ui_KaZu_SilverBottomFrame.prefab";

    protected const string CardFlash_WhiteName = "Flash_White";
    protected const string CardFlash_BlueName = "Flash_Blue";
    protected const string CardFlashPrefabMonster_WhitePath = "Effect/prefab/Ui/FX_Ui_ShengWu_KaPai_WhiteGlow.prefab";
    protected const string CardFlashPrefabMonster_BluePath = "Effect/prefab/Ui/FX_Ui_ShengWu_KaPai_BlurGlow.prefab";
    protected const string CardFlashPrefabAssist_WhitePath = "Effect/prefab/Ui/FX_Ui_Zhiyuan_KaPai_WhiteGlow.prefab";
    protected const string CardFlashPrefabAssist_BluePath = "Effect/prefab/Ui/FX_Ui_Zhiyuan_KaPai_BlurGlow.prefab";

    protected const string CardFullFrameName = "FullFrame";
    protected const string CardFullFramePath = "Effect/prefab/Ui/FX_Ui_KaPai_DiGreenSmoken.prefab";

    protected const string CardNumPrefabName = "NumBackFrame";
    protected const string CardNumPrefabPath = "Char/prefab/Ui_KaPai_Card_Numback.prefab";

    /// <summary>
    /// Child names under the info prefab: index 0 is the new-card flag, 1 the right number and 2
    /// the bottom number. InitNumbers hides all three.
    /// </summary>
    protected string[] NumberPath = { "NewFlag","NumberRight", "NumberBottom"};
    protected string numberName = "/num";

    protected const string CardAppearName = "CardAppear";
    protected const string CardAppearPath = "Effect/prefab/KaZu/FX_KaZu_KaPaiChuXian.prefab";

    protected const string CardDragName = "CardDrag";
    protected const string CardDragPath = "Effect/prefab/KaZu/FX_KaZu_KaPaiMove0";

    protected const string CardShadowName = "CardShadow";
    protected const string MonsterShadowPath = "Char/prefab/Ui_KaZu_PtMonsterShadow.prefab";
    protected const string PtMonsterShadowPath = "Char/prefab/Ui_KaZu_MonsterShadow.prefab";
    protected const string SupportShadowPath = "Char/prefab/Ui_KaZu_PtSupportShadow.prefab";
    protected const string PtSupportShadowPath = "Char/prefab/Ui_KaZu_SupportShadow.prefab";

    /// <summary>
    /// Format template whose {0} is filled with a type and quality suffix by GetDragPath.
    /// </summary>
    public static string s_drag_effect_path = "Effect/prefab/KaZu/FX_KaZu_KaPaiMove{0}.prefab";

    private GameObject m_multiBack;
    private GameObject m_cardInfo;
    private GameObject m_cardCell;
    private GameObject m_cardShadow;
    private GameObject m_cardGoldFrame;
    private GameObject m_cardSilverFrame;
    private GameObject m_cardFlash_White;
    private GameObject m_cardFlash_Blue;

    private GameObject m_cardFullFrame;
    private GameObject m_cardNumBackFrame;

    public TextMeshPro m_tmpText;

    private GameObject m_cardAppear;
    private GameObject m_cardDrag;
    private GameObject m_cardBack;
    public GameObject CardBack;

    private bool m_fullFrameShow;
    private bool m_multibackShow;
    private bool m_exhaust;

    //添加是否为新卡的标记
    private bool IsNew;
    //添加显示数量
    private int Num;

    private Dictionary<string, GameObject> m_numberBgs = new Dictionary<string, GameObject>();
    private Dictionary<string, TextMeshPro> m_numberTexts = new Dictionary<string, TextMeshPro>();
    #endregion

    public GameObject MutiBack
    {
        get { return m_multiBack; }
        set { m_multiBack = value; }
    }

    public GameObject CardInfo
    {
        get { return m_cardInfo; }
    }

    public GameObject CellPart
    {
        get { return m_cardCell; }
    }
    public GameObject CardShadow
    {
        get { return m_cardShadow; }
    }
    public GameObject CardGoldFrame
    {
        get { return m_cardGoldFrame; }
        set { m_cardGoldFrame = value; }
    }
    public GameObject CardSilverFrame
    {
        get { return m_cardSilverFrame; }
        set { m_cardSilverFrame = value; }
    }

    public GameObject CardFlash_White
    {
        get { return m_cardFlash_White; }
    }

    public GameObject CardFlash_Blue
    {
        get { return m_cardFlash_Blue; }
    }

    public GameObject CardFull_Frame
    {
        get { return m_cardFullFrame; }
    }
    public GameObject CardNumBackFrame
    {
        get { return m_cardNumBackFrame; }
    }
    public GameObject CardAppear
    {
        get { return m_cardAppear; }
    }

    public GameObject CardDrag
    {
        get { return m_cardDrag; }
    }

    public bool FullFrameShow
    {
        get { return m_fullFrameShow; }
        set { m_fullFrameShow = value; }
    }
    /// <summary>
    /// The setter applies the change at once through RefreshMultiBack.
    /// </summary>
    public bool MultibackShow
    {
        get { return m_multibackShow; }
        set
        {
            m_multibackShow = value;
            RefreshMultiBack();
        }
    }

    /// <summary>
    /// The setter shows the silver frame when set to true and hides it when false. It uses the
    /// frame without a null check, so it needs the silver frame loaded first.
    /// </summary>
    public bool Exhaust
    {
        get { return m_exhaust; }
        set
        {
            m_exhaust = value;
            CardSilverFrame.SetActive(m_exhaust);
        }
    }

    /// <summary>
    /// _Grey is 0 for EActive and 1 for any other state, and the shadow is shown only when active.
    /// Before the card material loads, only the state is stored; the loaded-mesh branch then
    /// applies _Grey from it.
    /// </summary>
    public override ECardState CardState
    {
        get { return m_CardState; }
        set
        {
            m_CardState = value;
            if (m_CardMat != null)
            {
                m_CardMat.SetFloat("_Grey", m_CardState == ECardState.EActive ? 0 : 1);
                m_CardNums.NumMaterial.SetFloat("_Grey", m_CardState == ECardState.EActive ? 0 : 1);
                CardShadow.SetActive(m_CardState == ECardState.EActive ? true : false);
            }
        }
    }

    /// <summary>
    /// The prefab path is looked up by card type and then quality, and the texture comes from
    /// Char/Card1 plus the table's texture name. Nothing is loaded when the tid has no table row.
    /// </summary>
    protected override void initCardPrefab(uint tid)
    {
        CardTable ct = CardTable.Get(tid);
        if (ct != null)
        {
            string resname = BaseMesh.CardPrefabPaths[ct.m_iType][ct.m_iQuality];
            this.Load(resname, typeof(GameObject), CardMeshPfName);
            this.LoadImm("Char/Card1/" + ct.m_sTexture, typeof(Texture), CardTextureName);
        }
    }

    /// <summary>
    /// Requests the collection overlays, each of which arrives hidden in handleLoadedGameObject.
    /// The appear effect is requested only when the card's tid has a table row.
    /// </summary>
    public void InitCollectInfo()
    {
        LoadImm(CardFullFramePath, typeof(GameObject), CardFullFrameName);
        LoadImm(CardMultiBackPrefabPath, typeof(GameObject), CardMultiBackName);
        LoadImm(CardGoldFramePath, typeof(GameObject), CardGoldFrameName);
        LoadImm(CardSilverFramePath, typeof(GameObject), CardSilverFrameName);
        LoadImm(CardNumPrefabPath, typeof(GameObject), CardNumPrefabName);
        m_CountOfResourceToLoad += 3;

        //有星级的需要加载星级特效
        CardTable cardData = CardTable.Get(Tid);
        if (cardData != null)
        {
            LoadImm(CardAppearPath, typeof(GameObject), CardAppearName);
            m_CountOfResourceToLoad++;
        }
    }

    /// <summary>
    /// Slot 0 holds the card material's shader and slot 1 the number material's shader for the
    /// ENone blend type. Any other blend type loads its own pair.
    /// </summary>
    protected override void initShader()
    {
        m_DicCardShaders[ECardBlendType.ENone][0] = m_CardMat.shader;
        m_DicCardShaders[ECardBlendType.ENone][1] = m_CardNums.NumMaterial.shader;

        if (m_BlendType != ECardBlendType.ENone)
        {
            loadShader();
        }
    }

    /// <summary>
    /// Dictionary.Add throws when the key is already present, so this runs at most once per blend
    /// type on a mesh. Each case requests a card shader and a number shader and adds both to the
    /// load counter.
    /// </summary>
    protected override void loadShader()
    {
        m_DicCardShaders.Add(m_BlendType, new Shader[2]);

        switch (m_BlendType)
        {
            case ECardBlendType.EBackgroundBlend:
                LoadImm("Shader/CardMeshBgBlend.shader", typeof(Shader), "ShaderBgBlend_Card");
                LoadImm("Shader/CardNumberBgBlend.shader", typeof(Shader), "ShaderBgBlend_Num");
                m_CountOfResourceToLoad+=2;
                break;
            case ECardBlendType.EColorBlend:
                LoadImm("Shader/CardMeshColorBlend.shader", typeof(Shader), "ShaderColorBlend_Card");
                LoadImm("Shader/CardNumberColorBlend.shader", typeof(Shader), "ShaderColorBlend_Num");
                m_CountOfResourceToLoad += 2;
                break;
        }
    }

    /// <summary>
    /// The prefab is loaded only so that its BoxCollider can be copied; see the ColliderPfName
    /// branch.
    /// </summary>
    public override void AddCollider()
    {
        LoadImm("UI/prefab/Play/Test.prefab", typeof(GameObject), BaseMesh.ColliderPfName);
    }

    public void InitBasicCard()
    {
        LoadImm(CardInfoPrefabPath, typeof(GameObject), CardInfoName);
    }

    /// <summary>
    /// Types 1 and 2 pick a shadow prefab by whether quality is 5; for example, type 2 with quality
    /// 3 loads PtSupportShadowPath. Other types request no shadow, but the counter still grows by
    /// one.
    /// </summary>
    public void InitShadow()
    {
        CardTable cardData = CardTable.Get(Tid);
        if (cardData.m_iType == 1)
        {
            if(cardData.m_iQuality == 5)
                LoadImm(MonsterShadowPath, typeof(GameObject), CardShadowName);
            else
                LoadImm(PtMonsterShadowPath, typeof(GameObject), CardShadowName);
        }
        else if (cardData.m_iType == 2)
        {
            if (cardData.m_iQuality == 5)
                LoadImm(SupportShadowPath, typeof(GameObject), CardShadowName);
            else
                LoadImm(PtSupportShadowPath, typeof(GameObject), CardShadowName);
        }
        m_CountOfResourceToLoad++;
    }

    /// <summary>
    /// Routes each loaded object by the name it was requested under.
    /// </summary>
    protected override void handleLoadedGameObject(GameObject obj, string objName)
    {
        switch (objName)
        {
            case BaseMesh.CardMeshPfName:
                // The material must be assigned before initShader, which reads its shader.
                // m_CardObj must be set before InitShadow, because the shadow branch parents the
                // shadow to it.
                m_CountOfResourceToLoad--;
                m_CardObj = obj;
                m_CardMat = m_CardObj.GetComponent<MeshRenderer>().material;
                m_CardMat.mainTexture = this.m_CardTexture;

                m_CardMat.SetFloat("_Grey", m_CardState == ECardState.EActive ? 0 : 1);
                m_CardMat.SetFloat("_ZScale", 0);

                initCardValue();
                initShader();

                InitShadow();

                //初始化遍历
                traversalGo(obj);

                updateDepth();
                break;
            // The info prefab's number children are hidden as soon as it arrives.
            case CardInfoName:
                this.m_cardInfo = obj;
                InitNumbers();
                FillNum();
                break;
            case CardShadowName:
                this.m_cardShadow = obj;
                this.m_cardShadow.transform.SetParent(m_CardObj.transform);
                break;
            case CardFlash_WhiteName:
                this.m_cardFlash_White = obj;
                this.m_cardFlash_White.SetActive(false);
                break;
            case CardFlash_BlueName:
                this.m_cardFlash_Blue = obj;
                this.m_cardFlash_Blue.SetActive(false);
                break;
            case CardFullFrameName:
                this.m_cardFullFrame = obj;
                this.m_cardFullFrame.SetActive(false);
                break;
            case CardMultiBackName:
                this.m_multiBack = obj;
                this.m_multiBack.gameObject.transform.localScale = new Vector3(0.96f, 0.96f, 0.96f);
                this.m_multiBack.SetActive(false);
                break;
            case CardAppearName:
                this.m_cardAppear = obj;
                this.m_cardAppear.SetActive(false);
                break;
            case CardDragName:
                this.m_cardDrag = obj;
                this.m_cardDrag.SetActive(false);
                break;
            case CardGoldFrameName:
                this.m_cardGoldFrame = obj;
                this.m_cardGoldFrame.SetActive(false);
                break;
            case CardSilverFrameName:
                this.m_cardSilverFrame = obj;
                this.m_cardSilverFrame.SetActive(false);
                break;
            // The count text is cached here; SetNum needs this frame loaded first.
            case CardNumPrefabName:
                this.m_cardNumBackFrame = obj;
                this.m_cardNumBackFrame.SetActive(false);

                //添加特殊处理，对数字进行赋值
                InitNumberAndNew();
                break;
            // Copies the prefab's box onto this object, with the center raised by half the height.
            // For example, center (0,0,0) and size y 4 give center (0,2,0). The prefab instance is
            // destroyed afterwards.
            case BaseMesh.ColliderPfName:
                {
                    BoxCollider c = obj.GetComponent<BoxCollider>();
                    BoxCollider newCollider = this.gameObject.AddComponent<BoxCollider>();
                    newCollider.center = c.center + new Vector3(0f, c.size.y / 2f, 0f);
                    newCollider.size = c.size;
                    GameObject.DestroyObject(obj);
                    break;
                }
            default:
                break;
        }
    }

    /// <summary>
    /// Each Find must succeed, since .gameObject is read straight from its result.
    /// </summary>
    private void InitNumbers()
    {
        //UI卡牌信息通用预制里的数字默认隐藏
        GameObject newflag = this.CardInfo.transform.Find(NumberPath[0]).gameObject;
        GameObject numRight = this.CardInfo.transform.Find(NumberPath[1]).gameObject;
        GameObject numBottom = this.CardInfo.transform.Find(NumberPath[2]).gameObject;

        newflag.gameObject.SetActive(false);
        numRight.gameObject.SetActive(false);
        numBottom.gameObject.SetActive(false);
    }

    //初始化数字显示
    private void InitNumberAndNew()
    {
        this.m_tmpText = this.m_cardNumBackFrame.GetComponentInChildren<TextMeshPro>();
    }

    //设置显示数量
    public void SetNum(int num)
    {
        this.Num = num;
        this.m_tmpText.text = "x" + this.Num.ToString();
    }

    public void FillNum()
    {

    }

    /// <summary>
    /// Shows the multi-back at a fixed local z offset behind the card, then restarts its animation
    /// on layer 0 if an Animator exists.
    /// </summary>
    private void MultiAppear()
    {
        if (null != this.gameObject.GetComponent<BaseMesh>())
        {
            MutiBack.SetActive(true);
            MutiBack.transform.localPosition = new Vector3(0, 0, 0.085f);
        }
        Animator objAni = MutiBack.GetComponent<Animator>();
        if(objAni != null)
        {
            objAni.enabled = true;
            objAni.Play("FX_Card_KaZu_MultiBack",0);
        }
    }

    private void MultiHide()
    {
        if (this.MutiBack != null)
        {
            this.MutiBack.SetActive(false);
        }
    }

    public void RefreshMultiBack()
    {
        if (MultibackShow)
        {
            MultiAppear();
        }
        else
        {
            MultiHide();
        }
    }

    public void RefreshFullFrame()
    {
        if (CardFull_Frame != null)
        {
            CardFull_Frame.SetActive(FullFrameShow);
        }
    }

    /// <summary>
    /// The gold and silver frames are handled as a pair: this shows or hides gold and always hides
    /// silver.
    /// </summary>
    public void RefreshExhaustFrame(bool isShow)
    {
        this.CardGoldFrame.SetActive(isShow);
        this.CardSilverFrame.SetActive(false);
    }

    /// <summary>
    /// The mirror of RefreshExhaustFrame: this shows or hides silver and always hides gold.
    /// </summary>
    public void RefreshLimitFrame(bool isShow)
    {
        this.CardSilverFrame.SetActive(isShow);

        this.CardGoldFrame.SetActive(false);
    }

    public void HideErrorFrames()
    {
        this.CardGoldFrame.SetActive(false);
        this.CardSilverFrame.SetActive(false);

    }

    public void RefreshAppear()
    {
        if (CardAppear != null)
        {
            CardAppear.SetActive(true);
        }
    }

    /// <summary>
    /// Makes the card mesh visible, hides the multi-back at its usual offset, optionally plays the
    /// appear effect, and applies FullFrameShow. The callback runs last.
    /// </summary>
    public void ShowAll(bool needAppear = false, System.Action action = null)
    {
        CardCollectMesh cCard = this.gameObject.GetComponent<CardCollectMesh>();
        cCard.CardObj.SetActive(true);

        cCard.MutiBack.SetActive(false);
        cCard.MutiBack.transform.localPosition = new Vector3(0, 0, 0.085f);

        if (needAppear)
            RefreshAppear();

        RefreshFullFrame();

        if (action != null)
            action();
    }
    /// <summary>
    /// Each overlay is hidden only if it exists, using Unity's null check, which is also false for
    /// destroyed objects. The number material's _ZScale is then set to a small nonzero value, while
    /// the mesh load sets 0.
    /// </summary>
    public void ClearInfo()
    {
        if (CardShadow)
        {
            CardShadow.SetActive(false);
        }

        if (MutiBack)
        {
            MutiBack.SetActive(false);
        }

        if (CardNumBackFrame)
        {
            CardNumBackFrame.SetActive(false);
        }

        if (CardGoldFrame)
        {
            CardGoldFrame.SetActive(false);
        }

        if (CardSilverFrame)
        {
            CardSilverFrame.SetActive(false);
        }

        if (CardNums != null && CardNums.NumMaterial != null)
        {
            CardNums.NumMaterial.SetFloat("_ZScale", 0.005f);
        }
    }

    //根据卡牌类型和品质获取拖拽特效路径
    public static string GetDragPath(uint tid)
    {
        CardTable cardData = CardTable.Get(tid);
        string path = s_drag_effect_path;
        if (cardData != null)
        {
            int quality = cardData.m_iQuality;
            int type = cardData.m_iType;
            if (type == 1)
            {
                if (quality == 1)
                    path = string.Format(path, "01");
                else if (quality >= 2 && quality <= 4)
                    path = string.Format(path, "01B");
                else
                    path = string.Format(path, "01C");
            }
            else
            {
                if (quality == 1)
                    path = string.Format(path, "02");
                else if (quality >= 2 && quality <= 4)
                    path = string.Format(path, "02B");
                else
                    path = string.Format(path, "02C");
            }
        }
        return path;
    }
}
