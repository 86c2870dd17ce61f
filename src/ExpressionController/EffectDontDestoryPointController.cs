/*
 * Spawns a configured effect for one expression step and keeps it until teardown, when Destory
 * removes it. A set From places the effect at a UI slot read from UITable. Otherwise the target is
 * picked from IsPlayer and TargetIndex, an anchor is resolved, and a world effect or a UI number
 * label is loaded. IsStopLine and Execute share the same value checks. Only the UI-slot path calls
 * Stop from its load callback; the world path instead passes the effect to the target's attribute
 * Func. m_isPlayer is written by IsStopLine, Execute and _loadEffect and read by IsValid and
 * _loadStayEffect.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace ExpressionController
{
    public class EffectDontDestoryPointController : BasePointController
    {
        /// <summary>
        /// Point data cast with "as", so it is null when the constructor receives another point
        /// type.
        /// </summary>
        private EffectDontDestoryPoint m_point;
        /// <summary>
        /// Instance returned by the last Load call; Destory removes it.
        /// </summary>
        private GameObject m_goEffect;
        private bool m_isPlayer;					// 是否是主角
		/// <summary>
		/// Written by traversalGo only on a name match, then read by Execute as the anchor parent.
		/// </summary>
		private GameObject m_anchor;


        public EffectDontDestoryPointController(BasePoint _data, BaseExpressionController _expController, BaseLineController _controller) 
            : base(_data, _expController, _controller)
        {
            m_point = _data as EffectDontDestoryPoint;
        }

        /// <summary>
        /// Blocks the step only when a configured UI start slot is not found; the path side comes
        /// from m_isPlayer as last set, false before any set.
        /// </summary>
        public override bool IsValid()
        {
            if (!string.IsNullOrEmpty(m_point.From) && !string.IsNullOrEmpty(m_point.Prefab))
            {
                string strName = m_isPlayer ? UITable.Get(Convert.ToUInt32(m_point.From)).m_sPlayerUIPath : UITable.Get(Convert.ToUInt32(m_point.From)).m_sEnemyUIPath;
                GameObject goFrom = GameObject.Find(strName);
                if (null == goFrom)
                {
                    return false;
                }
            }
            return base.IsValid();
        }

        /// <summary>
        /// Halts the line for From without a Prefab, for a missing target, or for a state or UI
        /// effect that lacks attributes or fails its value check; it also refreshes m_isPlayer.
        /// </summary>
        public override bool IsStopLine()
        {
            if (!string.IsNullOrEmpty(m_point.From) && string.IsNullOrEmpty(m_point.Prefab))
            {
                return true;
            }

            uint gid = m_point.IsPlayer ? m_expController.GetAttacker() : m_expController.GetEnemy(m_point.TargetIndex);
            m_isPlayer = gid == SingletonComponent<ExpCommand>.GetInstance().Gid;
            GameObject go = m_expController.GetObjById(gid);
            CommandAttribute attri = m_expController.GetParameter(gid);
            if (null == go)
            {
                return true;
            }
            // Only state-change and UI effects need attributes, so plain world effects skip
            // straight to the base check.
            if (m_point.Type != eEffectType.Normal || m_point.IsUI)
            {
                if (null == attri)
                {
                    return true;
                }

                Vector2 vecValue = _getValue(attri);
                // The target's value is compared with the enemy at TargetIndex and the line stops
                // once it is at least as large, e.g. 3 against 4 continues and 4 against 4 stops.
                // Other types stop on a truncated 0, which default types (always 1) never hit.
                if (m_point.Type == eEffectType.ModifyAttack || m_point.Type == eEffectType.ToValue)
                {
                    uint enemyId = m_expController.GetEnemy(m_point.TargetIndex);
                    CommandAttribute attriEnemy = m_expController.GetParameter(enemyId);

                    Vector2 vecEnemy = _getValue(attriEnemy);
                    if ((int)vecValue.x >= (int)vecEnemy.x)
                    {
                        return true;
                    }
                }
                else if ((int)vecValue.x == 0)
                {
                    return true;
                }
            }
            return base.IsStopLine();
        }

        /// <summary>
        /// Dispatches to the UI-slot, world or UI-label path. A missing target or missing
        /// attributes stop the line with a log, and a failed value check stops it without one.
        /// </summary>
        protected override void Execute()
        {
            if (!string.IsNullOrEmpty(m_point.From))
            {
                _loadStayEffect();
                return;
            }

            uint gid = m_point.IsPlayer ? m_expController.GetAttacker() : m_expController.GetEnemy(m_point.TargetIndex);
            m_isPlayer = gid == SingletonComponent<ExpCommand>.GetInstance().Gid;
            GameObject go = m_expController.GetObjById(gid);
            CommandAttribute attri = m_expController.GetParameter(gid);

            // 锚点对象
            GameObject goAnchorParent = null;
            // A named Anchor takes priority, searched inside the target or by scene path; the
            // Character's typed anchor fills in only when nothing was found.
            if (!string.IsNullOrEmpty(m_point.Anchor))
            {
                if (m_point.AnchorIsCharacter)
                {
					// When no descendant matches, m_anchor keeps its earlier value, which then
					// becomes the anchor.
					traversalGo(go, m_point.Anchor);
					goAnchorParent = m_anchor;
                }
                else
                {
                    goAnchorParent = GameObject.Find(m_point.Anchor);
                }
            }

            if (null == go)
            {
                // Stops the entire line, not just this point.
                m_lineController.Stop();
                Debug.LogError("effec point finish");
                return;
            }

            // 目标对象是角色就要获取角色的锚点对象
            Character character = go.GetComponent<Character>();
            if (null != character && null == goAnchorParent)
            {
                goAnchorParent = character.GetGoByType((eCharacterAnchor)m_point.CharacterAnchor);
            }

            // 状态改变无需挂载在角色身上
            if (m_point.Type == eEffectType.Normal && !m_point.IsUI)
            {
                // Normal world effects do not read attributes; the Character's object provides the
                // rotation for non-following placement.
                _loadEffect(go, goAnchorParent.transform, character.gameObject);
            }
            else
            {
                if (null == attri)
                {
                    m_lineController.Stop();
                    Debug.LogError("effec point finish");
                    return;
                }

                // 检查状态值
                Vector2 vecValue = _getValue(attri);
                // The same checks as IsStopLine, rerun at execution time with current attribute
                // values.
                if (m_point.Type == eEffectType.ModifyAttack || m_point.Type == eEffectType.ToValue)
                {
                    uint enemyId = m_expController.GetEnemy(m_point.TargetIndex);
                    CommandAttribute attriEnemy = m_expController.GetParameter(enemyId);

                    Vector2 vecEnemy = _getValue(attriEnemy);
                    if ((int)vecValue.x >= (int)vecEnemy.x)
                    {
                        m_lineController.Stop();
                        return;
                    }
                }
                else if ((int)vecValue.x == 0)
                {
                    m_lineController.Stop();
                    return;
                }

                if (m_point.IsUI)
                {
                    _loadUIEffect(go, goAnchorParent.transform, vecValue, attri.IsBroken);
                }
                else
                {
                    _loadEffect(go, goAnchorParent.transform, character.gameObject);
                }
            }
        }

        /// <summary>
        /// Destroys the spawned effect and clears the field, so a second call does nothing.
        /// </summary>
        public override void Destory()
        {
            if (null != m_goEffect)
            {
                GameObject.Destroy(m_goEffect);
                m_goEffect = null;
            }
        }

        /// <summary>
        /// Returns x as the main value. y is set only for weapon attack/durability and for LongHp,
        /// and unlisted types give (1, 1).
        /// </summary>
        private Vector2 _getValue(CommandAttribute _attri)
        {
            Vector2 vecValue = Vector2.zero;
            switch (m_point.Type)
            {
                case eEffectType.ChangeHp:
                case eEffectType.ToValue:
                    vecValue.x = _attri.Hp;
                    break;
                case eEffectType.ChangeAtt:
                    vecValue.x = _attri.Attack;
                    break;
                case eEffectType.ChangeCount:
                case eEffectType.ModifyAttack:
                    vecValue.x = _attri.Coin;
                    break;
                case eEffectType.ChangeArmor:
                    vecValue.x = _attri.Armor;
                    break;
                case eEffectType.ChangeWeaponAttDur:
                    // Keeps the last four digits, e.g. 25007 gives 5007.
                    vecValue.x = _attri.WeaponAttack % 10000;
                    vecValue.y = _attri.WeaponDur % 10000;
                    break;
                case eEffectType.ChangeWeaponDur:
                    vecValue.x = _attri.WeaponDur % 10000;
                    break;
                case eEffectType.AtkLast:
                    vecValue.x = _attri.TempAttack;
                    break;
                case eEffectType.LongHp:
                    // LongHp puts MaxHp in x and Hp in y; the label shows them as Hp/MaxHp.
                    vecValue.x = _attri.MaxHp;
                    vecValue.y = _attri.Hp;
                    break;
                default:
                    vecValue.x = 1;
                    vecValue.y = 1;
                    break;
            }
            return vecValue;
        }
        
        /// <summary>
        /// Needs a Prefab, or the line stops. The slot position is converted to UIRoot local space
        /// before loading, and a missing slot calls Stop and logs.
        /// </summary>
        private void _loadStayEffect()
        {
            if (string.IsNullOrEmpty(m_point.Prefab))
            {
                m_lineController.Stop();
                return;
            }

            string strName = m_isPlayer ? UITable.Get(Convert.ToUInt32(m_point.From)).m_sPlayerUIPath : UITable.Get(Convert.ToUInt32(m_point.From)).m_sEnemyUIPath;
            GameObject goFrom = GameObject.Find(strName);
            Vector3 posFrom = Vector3.zero;
            if (null != goFrom)
            {
                posFrom = UIRoot.WorldToLocal(goFrom.transform.position);
                m_goEffect = SingletonComponent<EffectManager>.GetInstance().Load(null, m_point.Prefab,m_point.Prefab, delegate (GameObject _obj)
                {
                    // The step calls Stop at once without a clip-finish component, otherwise when
                    // the current animator state completes; placement below runs even for a null
                    // object.
                    if (null != _obj)
                    {
                        AnimationClipPlayFinished playFinished = m_goEffect.GetComponentInChildren<AnimationClipPlayFinished>();
                        if (null == playFinished)
                        {
                            Stop();
                        }
                        else
                        {
                            Animator animator = playFinished.GetComponent<Animator>();
                            playFinished.Init(Stop, animator.GetCurrentAnimatorStateInfo(0));
                        }
                    }

                    m_goEffect.transform.SetParent(UIRoot.GetViewLayer());
                    m_goEffect.transform.localPosition = posFrom;
                    m_goEffect.transform.localScale = Vector3.one;
                    // The instance is moved onto the UI layer so it renders with the view layer it
                    // was parented to.
                    ShiftLayer.SetLayer(m_goEffect, LayerMask.NameToLayer("UI"));
                });
            }
            else
            {
                Stop();
                Log.LogXy("<color=red>ui起点未找到</color>");
            }
        }
        
        /// <summary>
        /// Parents the effect to the canvas over the anchor and writes the label; it never calls
        /// Stop.
        /// </summary>
        private void _loadUIEffect(GameObject _go, Transform _tsAnchor, Vector2 _value, bool _isBroken)
        {
            m_goEffect = SingletonComponent<EffectManager>.GetInstance().Load(null, m_point.Prefab,m_point.Prefab, delegate (GameObject obj)
            {
                GameObject goCanvas = GameObject.Find("UIRoot/Canvas");
                goCanvas = (null == goCanvas ? GameObject.Find("Canvas") : goCanvas);
                // The world position is set first and the local z is then zeroed; without an
                // anchor the effect sits at the origin.
                Vector3 pos = null != _tsAnchor ? m_expController.WorldToUI(_tsAnchor.position) : Vector3.zero;
                m_goEffect.transform.SetParent(null == goCanvas ? null : goCanvas.transform);
                m_goEffect.transform.position = pos;
                m_goEffect.transform.localPosition = new Vector3(m_goEffect.transform.localPosition.x, m_goEffect.transform.localPosition.y, 0);
                m_goEffect.transform.localRotation = Quaternion.identity;
                m_goEffect.transform.localScale = Vector3.one;

                // Activated first because GetComponentInChildren skips inactive objects by
                // default.
                m_goEffect.transform.GetChild(0).gameObject.SetActive(true);
                Text text = m_goEffect.GetComponentInChildren<Text>();
                if (null != text)
                {
                    // Weapon labels read "attack/durability", e.g. "12/3", and are empty for a
                    // broken weapon with 0 attack. LongHp labels read "Hp/MaxHp", e.g. "18/30",
                    // and are empty when MaxHp is 0.
                    string strValue = ((int)_value.x).ToString();
                    if (m_point.Type == eEffectType.ChangeWeaponAttDur)
                    {
                        if (((int)_value.x).Equals(0) && _isBroken)
                        {
                            strValue = string.Empty;
                        }
                        else
                        {
                            strValue = ((int)(_value.x)).ToString() + "/" + ((int)(_value.y)).ToString();
                        }
                    }
                    if (m_point.Type == eEffectType.LongHp)
                    {
                        if (((int)_value.x).Equals(0))
                        {
                            strValue = string.Empty;
                        }
                        else
                        {
                            strValue = ((int)(_value.y)).ToString() + "/" + ((int)(_value.x)).ToString();
                        }
                    }
                    text.text = strValue;
                }
            });
            m_goEffect.name = m_point.Prefab;
        }

        /// <summary>
        /// Places the loaded object's parent transform and then passes the instance to the target's
        /// attribute Func, when there is one, instead of calling Stop.
        /// </summary>
        private void _loadEffect(GameObject _go, Transform _tsAnchor, GameObject _target)
        {
            m_goEffect = SingletonComponent<EffectManager>.GetInstance().Load(null, m_point.Prefab,m_point.Prefab, delegate (GameObject obj)
            {
                if (m_point.IsFollowAnchor)
                {
                    obj.transform.parent.SetParent(_tsAnchor);
                    obj.transform.parent.localPosition = Vector3.zero;
                    // The holder now sits under the anchor, so this cancels the anchor's vertical
                    // scale: lossy scale 4 gives 0.25.
                    float scale = 1 / obj.transform.parent.parent.lossyScale.y;
                    obj.transform.parent.localScale = new Vector3(scale, scale, scale);
                    obj.transform.parent.localRotation = Quaternion.identity;
                }
                else
                {
                    // Placed once in world space with the target's rotation, without following
                    // later anchor movement.
                    obj.transform.parent.position = _tsAnchor.position;
                    obj.transform.parent.localScale = Vector3.one;
                    obj.transform.parent.rotation = _target.transform.rotation;
                }

                uint gid = m_point.IsPlayer ? m_expController.GetAttacker() : m_expController.GetEnemy(m_point.TargetIndex);
                // m_isPlayer is refreshed after loading with the same rule as in Execute.
                m_isPlayer = gid == SingletonComponent<ExpCommand>.GetInstance().Gid;
                CommandAttribute attri = m_expController.GetParameter(gid);
                // The attributes are fetched again here rather than reused from Execute.
                if (null != attri && null != attri.Func)
                {
                    attri.Func.CallBack(m_goEffect);
                }
            });
            m_goEffect.name = m_point.Prefab;
        }

		/// <summary>
		/// Depth-first search below _go in which each child is tested before its children. Every
		/// match overwrites m_anchor, so the last match visited wins.
		/// </summary>
		private void traversalGo(GameObject _go, string _name)
		{
			Action<Transform> traversal = null;
			traversal = delegate(Transform tf) {
				for (int i = 0; i < tf.childCount; i++) {
					Transform tsChild = tf.GetChild(i);
					if (tsChild.name.Equals(_name)) {
						m_anchor = tsChild.gameObject;
					}

					traversal(tsChild);
				}
			};
			traversal(_go.transform);
		}
    }
}
