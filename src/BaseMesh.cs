/*
 * Builds a card on this character from CardTable data. Start sets the layer and asks for the card
 * mesh prefab and its texture, and the load callbacks connect the two in whichever order they
 * arrive. When the mesh arrives, card values are laid out into numbered slots, the prefab's
 * shaders are recorded and render queues are applied. State, blend type and value setters then
 * restyle the card and number materials. Both materials derive their render queues from the shared
 * m_CardRenderQueue base. Blend shaders are loaded on demand, cached per blend type and applied as
 * each one arrives.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class BaseMesh : Character
{
    /// <summary>
    /// Gap between the render queues of adjacent card indices. updateDepth uses offsets +1 and +3
    /// inside each step, so with base Q card 0 takes Q+1 and Q+3 and card 1 takes Q+6 and Q+8, and
    /// the two never interleave.
    /// </summary>
    protected const int StepRenderQueue = 5;
    /// <summary>
    /// Tags passed to Load and matched again in the load callbacks to tell which resource has
    /// arrived.
    /// </summary>
    protected const string CardMeshPfName = "CBMesh";
    protected const string ColliderPfName = "Collision";
    protected const string CardTextureName = "CardTexture";
    /// <summary>
    /// Prefab path keyed first by CardTable m_iType, then by m_iQuality. A type or quality not
    /// listed makes initCardPrefab throw KeyNotFoundException; type 3 lists quality 1 only.
    /// </summary>
    protected static Dictionary<int, Dictionary<int, string>> CardPrefabPaths = new Dictionary<int, Dictionary<int, string>>
        {
            { 1, new Dictionary<int, string> { { 1, "Char/prefab/Ui_ShengWu_KaPai.prefab" }, { 2, "Char/prefab/Ui_ShengWu_KaPai02.prefab" }, { 3, "Char/prefab/Ui_ShengWu_KaPai02.prefab" }, { 4, "Char/prefab/Ui_ShengWu_KaPai02.prefab" }, { 5, "Char/prefab/Ui_ShengWu_KaPai03.prefab" } } },
            { 2, new Dictionary<int, string> { { 1, "Char/prefab/Ui_ZhiYuan_KaPai.prefab" }, { 2, "Char/prefab/Ui_ZhiYuan_KaPai02.prefab" }, { 3, "Char/prefab/Ui_ZhiYuan_KaPai02.prefab" }, { 4, "Char/prefab/Ui_ZhiYuan_KaPai02.prefab" }, { 5, "Char/prefab/Ui_ZhiYuan_KaPai03.prefab" } } },
            { 3, new Dictionary<int, string> { { 1, "Char/prefab/Ui_JiNeng_KaPai.prefab" } } },
        };

    /// <summary>
    /// Base render queue for this card; SetDepth recomputes it and updateDepth derives both
    /// material queues from it.
    /// </summary>
    protected int m_CardRenderQueue = 3100;
    protected GameObject m_CardObj;
    protected Material m_CardMat;
    protected Texture m_CardTexture;
    /// <summary>
    /// For each blend type, slot 0 holds the card mesh shader and slot 1 the number shader.
    /// initShader fills the ENone entry with the prefab's own shaders so switching back restores
    /// them; loadShader creates the other entries.
    /// </summary>
    protected Dictionary<ECardBlendType, Shader[]> m_DicCardShaders = new Dictionary<ECardBlendType, Shader[]> { { ECardBlendType.ENone, new Shader[2] } };

    protected CardNums m_CardNums;
    /// <summary>
    /// Current values keyed by type; SetCardValue always writes ERWAttack and ERWWear together.
    /// </summary>
    protected Dictionary<ECardValueType, int> m_DicCardValues = new Dictionary<ECardValueType, int>();

    protected ECardState m_CardState = new ECardState();
    protected ECardBlendType m_BlendType = ECardBlendType.ENone;


    public GameObject CardObj
    {
        get
        {
            return m_CardObj;
        }
        set
        {
            m_CardObj = value;
        }
    }
    public Texture CardTexture { get { return m_CardTexture; } }
    public CardNums CardNums { get { return m_CardNums; } }
    /// <summary>
    /// Greys both materials (_Grey 1) unless the state is Available. Before the mesh has loaded
    /// only the field changes, and handleLoadedGameObject applies it later.
    /// </summary>
    public virtual ECardState CardState
    {
        get { return this.m_CardState; }
        set
        {
            m_CardState = value;
            if (m_CardMat != null)
            {
                m_CardMat.SetFloat("_Grey", m_CardState == ECardState.Available ? 0 : 1);
                //Num材质
                m_CardNums.NumMaterial.SetFloat("_Grey", m_CardState == ECardState.Available ? 0 : 1);
            }
        }
    }
    public virtual ECardBlendType BlendType
    {
        get
        {
            return m_BlendType;
        }
        set
        {
            m_BlendType = value;
            Shader[] shaders;
            // Once the mesh exists, a cached shader pair is applied at once, while an uncached
            // type starts loading its two shaders for handleLoadedShader to apply. Before the mesh
            // exists only the field is stored, and initShader picks it up.
            if (m_CardObj != null && m_DicCardShaders.TryGetValue(m_BlendType, out shaders))
            {
                updateShader();
            }
            else if (m_CardObj != null)
            {
                loadShader();
            }
        }
    }

    public virtual void Start()
    {
        // Counts the mesh prefab and the card texture; each handler decrements it once when its
        // resource arrives.
        m_CountOfResourceToLoad = 2;

        gameObject.layer = LayerMask.NameToLayer("Card");
        initCardPrefab(Tid);
    }

    /// <summary>
    /// Looks up the prefab path and texture name from CardTable; if the row is missing nothing is
    /// loaded and the counter stays at 2.
    /// </summary>
    protected virtual void initCardPrefab(uint tid)
    {
        var cardT = CardTable.Get(tid);
        if (cardT != null)
        {
            var prefabPath = CardPrefabPaths[cardT.m_iType][cardT.m_iQuality];
            Load(prefabPath, typeof(GameObject), CardMeshPfName);
            Load("Char/Card1/" + cardT.m_sTexture, typeof(Texture), CardTextureName);
        }
    }

    protected override void handleLoadedGameObject(GameObject obj, string objName)
    {
        switch (objName)
        {
            // The texture may have arrived first, so it is applied here as well. initCardValue
            // must run before initShader and updateDepth, because both read the m_CardNums it
            // creates.
            case CardMeshPfName:
                m_CountOfResourceToLoad--;
                m_CardObj = obj;
                m_CardMat = m_CardObj.GetComponent<MeshRenderer>().material;
                m_CardMat.mainTexture = m_CardTexture;
                m_CardMat.SetFloat("_Grey", m_CardState == ECardState.Available ? 0 : 1);
                //卡牌mesh Z轴深度矫正
                m_CardMat.SetFloat("_ZScale",0);
                initAnim(obj);
                initCardValue();
                initShader();
                traversalGo(obj);
                updateDepth();
                break;
            // Copies the temporary prefab's box collider onto this object, shifted up by half its
            // height (size.y 2 raises center y by 1), then destroys the temporary object.
            case ColliderPfName:
                var boxCollFrom = obj.GetComponent<BoxCollider>();
                var boxCollTo = gameObject.AddComponent<BoxCollider>();
                boxCollTo.center = boxCollFrom.center + new Vector3(0, boxCollFrom.size.y / 2, 0);
                boxCollTo.size = boxCollFrom.size;
                DestroyObject(obj);
                break;
        }
    }
    protected override void handleLoadedTexture(Texture texture, string texName)
    {
        switch (texName)
        {
            // If the mesh has not arrived yet the texture is only stored, and
            // handleLoadedGameObject assigns it later.
            case CardTextureName:
                m_CountOfResourceToLoad--;
                m_CardTexture = texture;
                if (m_CardMat != null)
                {
                    m_CardMat.mainTexture = m_CardTexture;
                }
                break;
        }
    }
    /// <summary>
    /// Names match the tags given in loadShader. Each arrival fills one slot of its blend entry and
    /// reapplies the shaders immediately.
    /// </summary>
    protected override void handleLoadedShader(Shader shader, string shaderName)
    {
        base.handleLoadedShader(shader, shaderName);
        switch (shaderName)
        {
            case ("ShaderBgBlend_Card"):
                m_DicCardShaders[ECardBlendType.EBackgroundBlend][0] = shader;
                break;
            case ("ShaderBgBlend_Num"):
                m_DicCardShaders[ECardBlendType.EBackgroundBlend][1] = shader;
                break;
            case ("ShaderColorBlend_Card"):
                m_DicCardShaders[ECardBlendType.EColorBlend][0] = shader;
                break;
            case ("ShaderColorBlend_Num"):
                m_DicCardShaders[ECardBlendType.EColorBlend][1] = shader;
                break;
        }
        updateShader();
    }


    /// <summary>
    /// Returns 0 for a type that was never laid out or set.
    /// </summary>
    public int GetCardValue(ECardValueType type)
    {
        int value;
        return m_DicCardValues.TryGetValue(type, out value) ? value : 0;
    }

    /// <summary>
    /// ERWAttack is folded into ERWWear so the pair is always updated and shown together, with
    /// value1 stored as attack and value2 as wear. Other types store only value1.
    /// </summary>
    public void SetCardValue(ECardValueType type, int value1, int value2 = 0)
    {
        type = type == ECardValueType.ERWAttack ? ECardValueType.ERWWear : type;
        if (type == ECardValueType.ERWWear)
        {
            m_DicCardValues[ECardValueType.ERWAttack] = value1;
            m_DicCardValues[ECardValueType.ERWWear] = value2;
            m_CardNums.SetValue(type, value1, value2);
        }
        else
        {
            m_DicCardValues[type] = value1;
            m_CardNums.SetValue(type, value1);

            //修改血量、攻击显示颜色
            if (type == ECardValueType.EHp)
            {
                // Colours the number against the CardTable base: equal is white, below base green,
                // above red. For example, base HP 5 shown as 3 turns green. Attack and coin cost
                // both use _Color1.
                var init = CardTable.Get(this.Tid).m_iHP;
                m_CardNums.NumMaterial.SetColor("_Color2", init == value1 ? Color.white : init > value1 ? Color.green : Color.red);
            }
            if (type == ECardValueType.EAttack)
            {
                var init = CardTable.Get(this.Tid).m_iAttack;
                m_CardNums.NumMaterial.SetColor("_Color1", init == value1 ? Color.white : init > value1 ? Color.green : Color.red);
            }
            if (type == ECardValueType.ENeedCoin)
            {
                var init = CardTable.Get(this.Tid).m_iNeedCoin;
                m_CardNums.NumMaterial.SetColor("_Color1", init == value1 ? Color.white : init > value1 ? Color.green : Color.red);
            }

        }
    }

    /// <summary>
    /// Normal cards show attack in slot 0 and HP in slot 1, support cards show coin cost in slot 0,
    /// and other types show nothing there. Extra values fill slots 2 and 3 in list order, skipping
    /// zeros. m_DicCardValues must start empty, since Dictionary.Add throws on a repeated key.
    /// </summary>
    protected void initCardValue()
    {
        var table = CardTable.Get(Tid);
        var slotValues = new Dictionary<ECardValueType, int>();
        //1位置显示
        switch ((ECardType)table.m_iType)
        {
            case ECardType.ENormal:
                slotValues.Add(ECardValueType.EAttack, 0);
                slotValues.Add(ECardValueType.EHp, 1);
                m_DicCardValues.Add(ECardValueType.EAttack, getInitCardValue(ECardValueType.EAttack));
                m_DicCardValues.Add(ECardValueType.EHp, getInitCardValue(ECardValueType.EHp));
                break;
            case ECardType.ESupport:
                slotValues.Add(ECardValueType.ENeedCoin, 0);
                m_DicCardValues.Add(ECardValueType.ENeedCoin, getInitCardValue(ECardValueType.ENeedCoin));
                break;
        }
        //2位置起显示 

        int startSlot = 2;
        var kvs = new List<KeyValuePair<ECardValueType, int>>
        {
            new KeyValuePair<ECardValueType, int>(ECardValueType.ERCoin, table.m_iRCoin),
            new KeyValuePair<ECardValueType, int>(ECardValueType.ERCurHP, table.m_iRCurHP),
            new KeyValuePair<ECardValueType, int>(ECardValueType.ERWWear, table.m_iRWWear),
            new KeyValuePair<ECardValueType, int>(ECardValueType.ERArmor, table.m_iArmor),
            new KeyValuePair<ECardValueType, int>(ECardValueType.ERAttack, table.m_iRAttack),
        };
        foreach (var kv in kvs)
        {
            // Stops once two extras hold slots 2 and 3. For example, RCoin 0, RCurHP 3, RWWear 2,
            // Armor 1 puts RCurHP in slot 2 and RWWear in slot 3, and Armor is not shown.
            if (startSlot > 3) break;
            if (kv.Value != 0)
            {
                slotValues.Add(kv.Key, startSlot++);
                m_DicCardValues.Add(kv.Key, kv.Value);
                if (kv.Key == ECardValueType.ERWWear)//互斥而已
                {
                    // ERWAttack gets a value but no slot of its own; it is shown together with
                    // ERWWear.
                    m_DicCardValues.Add(ECardValueType.ERWAttack, table.m_iRWAttack);
                }
            }
        }
        // Expects the card prefab to have a child named "Number" with a MeshFilter.
        var number = m_CardObj.transform.Find("Number");
        m_CardNums = new CardNums(number.GetComponent<MeshFilter>());
        foreach (var pair in slotValues)
        {
            if (pair.Key == ECardValueType.ERWWear)//互斥而已
            {
                // The two-value overload shows attack and wear together in the single ERWWear
                // slot.
                m_CardNums.AddSingleNum(m_DicCardValues[ECardValueType.ERWAttack], m_DicCardValues[ECardValueType.ERWWear], ECardValueType.ERWWear, pair.Value);
            }
            else
            {
                m_CardNums.AddSingleNum(m_DicCardValues[pair.Key], pair.Key, pair.Value);
            }
        }

        //卡牌属性数字Z轴深度矫正
        m_CardNums.NumMaterial.SetFloat("_ZScale", 0.005f);
        m_CardNums.RefreshAll();
    }

    /// <summary>
    /// Starting values for slots 0 and 1; a derived class can override this to supply other values.
    /// Unlisted types give 0.
    /// </summary>
    protected virtual int getInitCardValue(ECardValueType valueType)
    {
        var table = CardTable.Get(Tid);
        switch (valueType)
        {
            case ECardValueType.EAttack:
                return table.m_iAttack;
            case ECardValueType.EHp:
                return table.m_iHP;
            case ECardValueType.ENeedCoin:
                return table.m_iNeedCoin;
            default:
                return 0;
        }

    }

    /// <summary>
    /// Computes the same slot layout and values as initCardValue from table data alone, with no
    /// instance, and returns the slots as Key and the values as Value. Unlike initCardValue it
    /// reads table values directly instead of calling getInitCardValue.
    /// </summary>
    static public KeyValuePair<Dictionary<ECardValueType, int>, Dictionary<ECardValueType, int>> GetCardValueSlots(uint tid)
    {
        var table = CardTable.Get(tid);
        var slotValues = new Dictionary<ECardValueType, int>();
        var values = new Dictionary<ECardValueType, int>();
        //1位置显示
        switch ((ECardType)table.m_iType)
        {
            case ECardType.ENormal:
                slotValues.Add(ECardValueType.EAttack, 0);
                slotValues.Add(ECardValueType.EHp, 1);
                values.Add(ECardValueType.EAttack, table.m_iAttack);
                values.Add(ECardValueType.EHp, table.m_iHP);
                break;
            case ECardType.ESupport:
                slotValues.Add(ECardValueType.ENeedCoin, 0);
                values.Add(ECardValueType.ENeedCoin, table.m_iNeedCoin);
                break;
        }
        //2位置起显示
        int startSlot = 2;
        var kvs = new List<KeyValuePair<ECardValueType, int>>
        {
            new KeyValuePair<ECardValueType, int>(ECardValueType.ERCoin, table.m_iRCoin),
            new KeyValuePair<ECardValueType, int>(ECardValueType.ERCurHP, table.m_iRCurHP),
            new KeyValuePair<ECardValueType, int>(ECardValueType.ERWWear, table.m_iRWWear),
            new KeyValuePair<ECardValueType, int>(ECardValueType.ERArmor, table.m_iArmor),
            new KeyValuePair<ECardValueType, int>(ECardValueType.ERAttack, table.m_iRAttack),
        };
        foreach (var kv in kvs)
        {
            if (startSlot > 3) break;
            if (kv.Value != 0)
            {
                slotValues.Add(kv.Key, startSlot++);
                values.Add(kv.Key, kv.Value);
                if (kv.Key == ECardValueType.ERWWear)//互斥而已
                {
                    values.Add(ECardValueType.ERWAttack, table.m_iRWAttack);
                }
            }
        }
        return new KeyValuePair<Dictionary<ECardValueType, int>, Dictionary<ECardValueType, int>>(slotValues, values);
    }

    /// <summary>
    /// Render queue is the enum's value plus cardIndex * 5, so index 3 adds 15. Cards in the
    /// checkpoint queue under a "Point_1" ancestor get a further 100.
    /// </summary>
    public void SetDepth(int cardIndex, ERenderQueue renderQueue = ERenderQueue.CardInHandStartQueue)
    {
        m_CardRenderQueue = Convert.ToInt32(renderQueue) + cardIndex * StepRenderQueue;
        
        //直接放在自己阵营探索队列时重叠位置层级调整
		if (renderQueue == ERenderQueue.CardInCheckPointQueue && isMy())
        {
            m_CardRenderQueue = m_CardRenderQueue + 100;
        }
		
        updateDepth();
    }

    /// <summary>
    /// True when the great-grandparent transform is named "Point_1"; a missing ancestor at any
    /// level gives false.
    /// </summary>
    private bool isMy()
    {
        if (transform.parent != null &&
            transform.parent.parent != null &&
            transform.parent.parent.parent != null &&
            transform.parent.parent.parent.gameObject.name.Equals("Point_1"))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Flattens the number mesh depth that initCardValue set to 0.005.
    /// </summary>
    public void ClearNumsZScale()
    {
        if (m_CardNums != null)
            m_CardNums.SetZScale(0);
    }

    /// <summary>
    /// 设置显示队列,同时负责调整Number显示队列
    /// </summary>
    protected virtual void updateDepth()
    {
        // The card mesh goes one above the base and the numbers three above, so a card's numbers
        // draw after its mesh.
        if (m_CardMat)
        {
            m_CardMat.renderQueue = m_CardRenderQueue + 1;
        }
        if (m_CardNums != null)
        {
            m_CardNums.NumMaterial.renderQueue = m_CardRenderQueue + 3;
        }
    }

    public virtual void AddCollider()
    {
        // The loaded result arrives in handleLoadedGameObject under ColliderPfName.
        Load("UI/prefab/Play/Test.prefab", typeof(GameObject), ColliderPfName);
    }

    #region Shader

    /// <summary>
    /// Runs once the mesh and numbers exist. It records their current shaders as the ENone pair,
    /// then loads blend shaders if a blend type was set earlier.
    /// </summary>
    protected virtual void initShader()
    {
        m_DicCardShaders[ECardBlendType.ENone][0] = m_CardMat.shader;
        m_DicCardShaders[ECardBlendType.ENone][1] = m_CardNums.NumMaterial.shader;


        if (m_BlendType != ECardBlendType.ENone)
        {
            loadShader();
        }

    }

    protected virtual void loadShader()
    {
        // The entry is added first so handleLoadedShader has slots to fill. Dictionary.Add throws
        // if the type is already present, and the BlendType setter calls this only for uncached
        // types.
        m_DicCardShaders.Add(m_BlendType, new Shader[2]);
        switch (m_BlendType)
        {
            case (ECardBlendType.EBackgroundBlend):
                Load("Shader/CardMeshBgBlend.shader", typeof(Shader), "ShaderBgBlend_Card");
                Load("Shader/CardNumberBgBlend.shader", typeof(Shader), "ShaderBgBlend_Num");
                break;
            case (ECardBlendType.EColorBlend):
                Load("Shader/CardMeshColorBlend.shader", typeof(Shader), "ShaderColorBlend_Card");
                Load("Shader/CardNumberColorBlend.shader", typeof(Shader), "ShaderColorBlend_Num");
                break;
        }
    }

    /// <summary>
    /// ENone restores white colour and state-based grey. Both blend types force grey whatever the
    /// state and set fixed colours and shader parameters shared by card and numbers. Afterwards the
    /// render queues are reapplied from m_CardRenderQueue.
    /// </summary>
    private void updateShader()
    {
        switch (m_BlendType)
        {
            case ECardBlendType.ENone:
                m_CardMat.shader = m_DicCardShaders[m_BlendType][0];
                m_CardMat.SetColor("_Color",Color.white);
                m_CardMat.SetFloat("_Grey", m_CardState == ECardState.Available ? 0 : 1);

                Shader numShaderBgB = m_DicCardShaders[m_BlendType][1];
                m_CardNums.NumMaterial.shader = numShaderBgB;
                m_CardNums.NumMaterial.SetColor("_Color", Color.white);
                m_CardNums.NumMaterial.SetFloat("_Grey", m_CardState == ECardState.Available ? 0 : 1);
                break;
            case ECardBlendType.EBackgroundBlend:
                var colorBg = new Color(0.87451f, 0.698039f, 0.54902f, 1);
                m_CardMat.shader = m_DicCardShaders[m_BlendType][0];
                m_CardMat.SetColor("_Color", colorBg);
                m_CardMat.SetFloat("_Grey", 1);
                m_CardMat.SetFloat("_AlphaScale", 0.5f);
                m_CardMat.SetInt("_SrcBlend", 5);
                m_CardMat.SetInt("_DstBlend", 10);

                numShaderBgB = m_DicCardShaders[m_BlendType][1];
                m_CardNums.NumMaterial.shader = numShaderBgB;
                m_CardNums.NumMaterial.SetColor("_Color", colorBg);
                m_CardNums.NumMaterial.SetFloat("_Grey", 1);
                m_CardNums.NumMaterial.SetFloat("_AlphaScale", 0.5f);
                m_CardNums.NumMaterial.SetInt("_SrcBlend", 5);
                m_CardNums.NumMaterial.SetInt("_DstBlend", 10);
                break;
            case ECardBlendType.EColorBlend:
                var color = new Color(0.513725f, 0.87843f, 1, 1);
                m_CardMat.shader = m_DicCardShaders[m_BlendType][0];
                m_CardMat.SetColor("_Color", color);
                m_CardMat.SetFloat("_Grey", 1);
                m_CardMat.SetFloat("_Middle", 0.5f);
                m_CardMat.SetFloat("_NoiseStrength", 0);

                Shader numShader = m_DicCardShaders[m_BlendType][1];
                m_CardNums.NumMaterial.shader = numShader;
                m_CardNums.NumMaterial.SetColor("_Color", color);
                m_CardNums.NumMaterial.SetFloat("_Grey", 1);
                m_CardNums.NumMaterial.SetFloat("_Middle", 0.5f);
                m_CardNums.NumMaterial.SetFloat("_NoiseStrength", 0);
                break;
        }
        updateDepth();
    }
    #endregion

}
