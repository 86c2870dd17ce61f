/*
 * Extends the base card mesh with a card back, a glow effect chosen by card type and an optional
 * ban or pick marker, each loaded as a tagged prefab. initCardPrefab queues the face mesh, its
 * texture and the back. handleLoadedGameObject wires up each object by its tag as it arrives, and
 * the face mesh's arrival in turn queues the glow and, when a CardBpHandle is on the object, the
 * marker. m_CountOfResourceToLoad is raised before each extra load and lowered as that object
 * arrives. IsCardBack, CardState and the two IsShow flags together decide which face and glow are
 * active and whether materials are greyed.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using LuaInterface;

        
    public class CardDungeonsMesh : BaseMesh
    {
		//背面预制体名
        protected const string CardBackPfName = "CardBackObj";
		//背面预制体路径
        protected const string CardBackPrefabPath = "Char/prefab/Ui_TongYong_KaBei.prefab";
		//选卡标记预制体名
        protected const string CardBanPickPfName = "CardBanPickFlag";
		//禁卡标记预制体路径
        protected const string CardBanPrefabPath = "Char/prefab/Ui_ZhiYuan_KaPai_Ban_Mask.prefab";
        //选卡标记预制体路径1
        protected const string CardPickPrefab1Path = "Effect/prefab/Card/FX_DungeonPickCard_XuanZhong01.prefab";
        //选卡标记预制体路径2
        protected const string CardPickPrefab2Path = "Effect/prefab/Card/FX_DungeonPickCard_XuanZhong02.prefab";
        //卡牌特效预制体名
        protected const string CardEffectPfName = "CardEffect";
        //卡牌品质对应的特效路径
        protected static Dictionary<int, string> CardEffectPrefabPaths = new Dictionary<int, string>
        {
            {1, "Effect/prefab/Ui/FX_Ui_ShengWu_KaPai_WhiteGlow.prefab"},
            {2, "Effect/prefab/Ui/FX_Ui_ZhiYuan_KaPai_WhiteGlow.prefab"},
            {3, "Effect/prefab/Ui/FX_Ui_JiNeng_KaPai_WhiteGlow.prefab"},
        };

        /// <summary>
        /// Covers the two loads handled only in this class, the card back and the glow; each lowers
        /// the counter once when it arrives in handleLoadedGameObject.
        /// </summary>
        protected const int ExtraCount = 2;

        private bool m_effectLoaded = false;
        private GameObject m_CardEffectObj;
        private Material m_CardEffectMat;
        private GameObject m_CardBackObjObj;
        private Material m_CardBackMat;
        private GameObject m_CardBanPickObj;
        private bool m_IsShowFrame = true;

        private bool m_IsShowBasic = true;


        /// <summary>
        /// Gates the glow: the glow is active only while this is true, and on load its visibility
        /// is set straight from it. Changing it later does not refresh an already loaded glow.
        /// </summary>
        public bool IsShowFrame {
            get { return m_IsShowFrame;}
            set { m_IsShowFrame = value;}
        }

        /// <summary>
        /// Read only when the face mesh arrives; setting it afterwards neither hides nor shows an
        /// existing face.
        /// </summary>
        public bool IsShowBasic {
            get { return m_IsShowBasic;}
            set { m_IsShowBasic = value;}
        }





        public GameObject CardBackObj { get { return m_CardBackObjObj; } }
        private bool m_IsCardBack = false;
        public bool IsCardBack
        {
            get { return m_IsCardBack; }
            set
            {
                // Swaps which face is active and reapplies greying on the face being shown: _Grey
                // is 0 for Idle and 1 for any other state. Showing the front restores the glow
                // only when the card is Idle and IsShowFrame is on.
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
                    if (m_CardBackObjObj)
                    {
                        // The back material is set whenever the back object exists, since both are
                        // assigned together when the back prefab arrives.
                        m_CardBackObjObj.SetActive(true);
                        m_CardBackMat.SetFloat("_Grey", (m_CardState == ECardState.Idle ? 0 : 1));
                    }
                }
                else
                {

                    if (m_CardObj != null)
                    {
                        m_CardObj.SetActive(true);
                        m_CardMat.SetFloat("_Grey", (m_CardState == ECardState.Idle ? 0 : 1));
                        m_CardNums.NumMaterial.SetFloat("_Grey", (m_CardState == ECardState.Idle ? 0 : 1));
                    }
                    if (m_CardEffectObj)
                    {
                        m_CardEffectObj.SetActive(m_CardState == ECardState.Idle && IsShowFrame);
                    }
                    if (m_CardBackObjObj)
                    {
                        m_CardBackObjObj.SetActive(false);
                    }
                }
                
            }
        }

        public override ECardState CardState
        {
            get { return m_CardState; }
            set
            {
                // Greys only the face currently shown; the hidden face keeps its old _Grey until
                // IsCardBack is set again, which reapplies it. On the front, leaving Idle also
                // hides the glow.
                m_CardState = value;
                if (IsCardBack)
                {
                    if (m_CardBackMat != null)
                    {
                        m_CardBackMat.SetFloat("_Grey", (m_CardState == ECardState.Idle ? 0 : 1));
                    }
                }
                else
                {
                    if (m_CardMat != null)
                    {
                        m_CardMat.SetFloat("_Grey", (m_CardState == ECardState.Idle ? 0 : 1));
                        m_CardNums.NumMaterial.SetFloat("_Grey", (m_CardState == ECardState.Idle ? 0 : 1));
                    }
                    if (m_CardEffectObj)
                    {
                        m_CardEffectObj.SetActive(m_CardState == ECardState.Idle && IsShowFrame);
                    }
                }
                
            }
        }

        //卡牌效果初始化
		protected override void initCardPrefab(uint tid)
		{
            // Without a table row only the back is queued. With a row, the face prefab comes from
            // CardPrefabPaths indexed by type and then quality, and the texture comes from the
            // Char/Card1 folder. The third argument of each load is the tag that
            // handleLoadedGameObject switches on.
            CardTable cardTable = CardTable.Get(tid);
			if (cardTable != null) {
				var path = CardPrefabPaths [cardTable.m_iType] [cardTable.m_iQuality];
				LoadImm (path, typeof(GameObject), BaseMesh.CardMeshPfName);
				LoadImm ("Char/Card1/" + cardTable.m_sTexture, typeof(Texture), CardTextureName);
			}

            // Raised here by ExtraCount, before the glow is queued, because the glow is only
            // requested later from the face mesh's load branch.
            m_CountOfResourceToLoad += ExtraCount;
			LoadImm (CardBackPrefabPath, typeof(GameObject), CardBackPfName);
		}
		//加载卡牌数值
        protected override int getInitCardValue(ECardValueType valueType)
        {
            var data = CardTable.Get(this.Tid);
            // Attack and HP come from the Lua battle mode for this Gid and fall back to the table
            // when the call returns null. For example, a Lua result of [7] gives 7 whatever
            // m_iAttack holds. Coin cost always comes from the table, and any other value type
            // yields 0.
            switch (valueType)
            {
                case ECardValueType.EAttack:
                    var funcResult = LuaManager.GetInstance().CallFunction("GameBattleMode.GetCardInitAtk", Gid);
                    if (funcResult == null)
                    {
                        return data.m_iAttack;
                    }
                    return Convert.ToInt32(funcResult[0]);
                case ECardValueType.EHp:
                    var res = LuaManager.GetInstance().CallFunction("GameBattleMode.GetCardInitHp", Gid);
                    if (res == null)
                    {
                        return data.m_iHP;
                    }
                    return Convert.ToInt32(res[0]);
                case ECardValueType.ENeedCoin:
                    return data.m_iNeedCoin;
            }
            return 0;
        }

		//设置卡牌的可见性
        [NoToLuaAttribute]
        public void SetVisible(bool visible)
        {
            // Hides without deactivating: animators in all children are switched off and every
            // direct child is moved to (-10000, -10000, -10000). Showing puts every direct child
            // back at local zero, so any other local offset a child had is lost.
            var animators = this.gameObject.GetComponentsInChildren<Animator>();

			foreach (Animator animator in animators)
            {
				animator.enabled = visible;
			}

			for (int i = 0; i < transform.childCount; i++)
			{
                var trans = transform.GetChild(i);
                trans.localPosition = visible ? Vector3.zero : new Vector3(-10000, -10000, -10000);
			}
		}

        //设置光效的可见性
        public void SetCardEffectVisible(bool visible)
        {
            if (m_CardEffectObj != null)
            {
                m_CardEffectObj.SetActive(visible);
            }
        }

        //删除光效
        public void RemoveCardEffect()
        {
            if (m_CardEffectObj != null)
            {
                // The material is destroyed separately because it is the per-renderer instance
                // taken from MeshRenderer.material when the glow loaded.
                GameObject.Destroy(m_CardEffectObj);
                GameObject.Destroy(m_CardEffectMat);
                m_CardEffectObj = null;
                m_CardEffectMat = null;
            }
            // Set even when no glow exists yet, so a glow that arrives after this call is hidden
            // by the CardEffectPfName branch, which then clears the flag.
            isEffectDistory = true;
        }

        private bool isEffectDistory = false;

        [NoToLuaAttribute]
        public void RotateCardFromBackToFront(float speed = 360)
        {
            if (IsCardBack)
            {
                // Writes the field rather than IsCardBack, so the back stays active and greying
                // and the glow are left as they were. Both the card and its back are turned 180°
                // about Y, then a CardRotate component is added with the given speed.
                m_IsCardBack = false;
                this.transform.localEulerAngles = new Vector3(0, 180, 0);

                if (m_CardObj != null)
                {
                    m_CardObj.SetActive(true);
                }

                if (m_CardBackObjObj != null)
                {
                    m_CardBackObjObj.transform.localEulerAngles = new Vector3(0, 180, 0);
                }

                CardRotate r = this.gameObject.AddComponent(typeof(CardRotate)) as CardRotate;
                r.Speed = speed;
            }
        }

        [NoToLuaAttribute]
        public void AddBanPickFlag(string prefabPath)
        {
            // Counted up before loading; the CardBanPickPfName branch counts it back down when the
            // marker arrives.
            m_CountOfResourceToLoad++;
            this.Load(prefabPath, typeof(GameObject), CardBanPickPfName);
        }

        [NoToLuaAttribute]
        public void SetBanPickFlagVisible(bool visible, EBanPickState state)
        {
            if (m_CardBanPickObj != null)
            {
                // Does nothing until the marker has loaded. The glow follows the marker for a pick
                // and is inverted for a ban: visible true with Ban hides the glow, while visible
                // true with any other state shows it.
                m_CardBanPickObj.SetActive(visible);
                if (m_CardEffectObj != null)
                {
                    m_CardEffectObj.SetActive(state == EBanPickState.Ban ? !visible : visible);
                }
           }
        }

        public void RemoveBanPickFlag()
        {
            // Only the marker is destroyed; the glow keeps whatever active state
            // SetBanPickFlagVisible last gave it.
            if (m_CardBanPickObj != null)
            {
                GameObject.Destroy(m_CardBanPickObj);
                m_CardBanPickObj = null;
            }

        }


        protected override void handleLoadedGameObject(GameObject obj, string objName)
		{
			// Runs the base handler first; the branches below then act on the tag that was given
			// when each load was queued.
			base.handleLoadedGameObject(obj, objName);
            switch (objName)
            {
                case CardMeshPfName:
                    // The face shows only when the back is not showing and IsShowBasic is on. Its
                    // arrival queues the glow and, if a CardBpHandle is present, either a ban mask
                    // or a pick effect: pick prefab 1 for type 1, prefab 2 otherwise.
                    m_CardObj.SetActive(!this.IsCardBack&&IsShowBasic);
                    //load effect
                    var cardTable = CardTable.Get(Tid);
                    // CardEffectPrefabPaths is keyed by the table's type (m_iType), not its
                    // quality, and only types 1, 2 and 3 have an entry.
                    var effectPath = CardEffectPrefabPaths[cardTable.m_iType];
					LoadImm(effectPath, typeof(GameObject), CardEffectPfName);
                    var bpHandle = this.gameObject.GetComponent<CardBpHandle>();
                    if (bpHandle != null)
                    {
                        if (bpHandle.BanPickState == EBanPickState.Ban)
                        {
                            AddBanPickFlag(CardBanPrefabPath);
                        }
                        else
                        {
                            AddBanPickFlag(cardTable.m_iType == 1 ? CardPickPrefab1Path : CardPickPrefab2Path);
                        }
                    }
                    break;
                case CardEffectPfName:
                    m_CountOfResourceToLoad--;
                    m_CardEffectObj = obj;
                    // The glow is parented under the face at zero local pose. Its final active
                    // state is set below from IsShowFrame, replacing this one, and is forced off
                    // if RemoveCardEffect ran before the glow arrived.
                    m_CardEffectObj.SetActive(!this.IsCardBack);
                    m_CardEffectObj.transform.SetParent(m_CardObj.transform);
					m_CardEffectObj.transform.localPosition = Vector3.zero;
                    m_CardEffectObj.transform.localRotation = Quaternion.identity;
                    m_CardEffectMat = obj.GetComponent<MeshRenderer>().material;
					m_CardEffectMat.renderQueue = m_CardRenderQueue;
                    m_CardEffectMat.SetFloat("_ZScale", 0f);
                    // Random.Range with int bounds excludes the upper bound, so the start time is
                    // one of 0.01 to 0.99 in steps of 0.01.
                    m_CardEffectMat.SetFloat("_StartTime", UnityEngine.Random.Range(1, 100)/100.0f);
                    m_CardEffectObj.gameObject.SetActive(IsShowFrame);
                    if (isEffectDistory)
                    {
                        m_CardEffectObj.gameObject.SetActive(false);
                    }
                    isEffectDistory = false;
                    break;
                case CardBackPfName:
                    m_CountOfResourceToLoad--;
                    m_CardBackObjObj = obj;
                    m_CardBackObjObj.SetActive(this.IsCardBack);
                    //0427 屏掉动画上级说背过效果
                    m_CardBackObjObj.GetComponent<Animator>().enabled = false;
                    m_CardBackMat = m_CardBackObjObj.GetComponent<MeshRenderer>().material;
                    // One queue above the face, so a base queue of 3000 puts the back at 3001;
                    // updateDepth keeps this offset.
                    m_CardBackMat.renderQueue = m_CardRenderQueue + 1;
                    m_CardBackMat.SetFloat("_ZScale", 0f);
                    this.updateDepth();
                    break;
                case CardBanPickPfName:
                    m_CountOfResourceToLoad--;
                    // The marker lives under the face, starts hidden until SetBanPickFlagVisible,
                    // and uses a fixed queue of 4000 that updateDepth does not change.
                    m_CardBanPickObj = obj;
                    m_CardBanPickObj.transform.SetParent(this.m_CardObj.transform);
                    m_CardBanPickObj.SetActive(false);
                    var meshRenderer = m_CardBanPickObj.GetComponent<MeshRenderer>();
                    if (meshRenderer != null)
                    {
                        meshRenderer.material.renderQueue = 4000;
                        meshRenderer.material.SetFloat("_ZScale",0.006f);
                    }

                    break;
            }
		}

        protected override void updateDepth()
        {
            // After the base update, the glow shares m_CardRenderQueue and the back sits one above
            // it; for example, a queue of 3000 gives glow 3000 and back 3001. Materials not yet
            // loaded are skipped.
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
