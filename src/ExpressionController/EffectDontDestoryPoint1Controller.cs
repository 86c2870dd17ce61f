/*
 * Spawns a configured effect for one expression step and decides whether that step, or its whole
 * line, should go ahead. When From is set, the effect is placed at a UI slot read from UITable.
 * Otherwise the target is picked from IsPlayer and TargetIndex and an anchor is resolved, then
 * either a world effect or a UI effect with a number label is loaded. IsStopLine and Execute run
 * the same value checks, so Execute also halts any line that IsStopLine would halt. The load
 * callbacks call Stop at once or hand it to an AnimationClipPlayFinished component. m_isPlayer is
 * shared state: IsStopLine, Execute and the _loadEffect callback write it, and IsValid and
 * _loadStayEffect read it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace ExpressionController
{
    public class EffectDontDestoryPoint1Controller : BasePointController
    {
        /// <summary>
        /// Point data cast from the constructor argument with "as", so it is null when the data is
        /// another point type.
        /// </summary>
        private EffectDontDestoryPoint1 m_point;
        /// <summary>
        /// Instance returned by the last EffectManager.Load call; each load callback positions it
        /// and searches it for a clip-finish component.
        /// </summary>
        private GameObject m_goEffect;
        /// <summary>
        /// True when the resolved target gid equals ExpCommand's Gid; it chooses between the player
        /// and enemy UI paths of a UITable row.
        /// </summary>
        private bool m_isPlayer;
        /// <summary>
        /// Result slot for traversalGo, which writes it only when a child name matches.
        /// </summary>
        private GameObject m_anchor;

        public EffectDontDestoryPoint1Controller(BasePoint _data, BaseExpressionController _expController, BaseLineController _controller)
            : base(_data, _expController, _controller)
        {
            m_point = _data as EffectDontDestoryPoint1;
        }

        /// <summary>
        /// Fails only when a UI start slot (From plus Prefab) is configured but no scene object has
        /// that path; otherwise the base check decides. m_isPlayer holds whatever IsStopLine or
        /// Execute last stored, and before either runs it is false, which selects the enemy path.
        /// </summary>
        public override bool IsValid()
        {
            if (!string.IsNullOrEmpty(m_point.From) && !string.IsNullOrEmpty(m_point.Prefab))
            {
                // From is parsed as a uint row id for UITable, so non-numeric text throws from
                // Convert.ToUInt32.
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
        /// Returns true to halt the line when From is set without a Prefab, when the target object
        /// is missing, or when a state or UI effect has no attributes or fails its value check.
        /// </summary>
        public override bool IsStopLine()
        {
            if (!string.IsNullOrEmpty(m_point.From) && string.IsNullOrEmpty(m_point.Prefab))
            {
                return true;
            }

            // Also refreshes m_isPlayer as a side effect, so later IsValid and _loadStayEffect
            // calls pick the UI path for the current side.
            uint gid = m_point.IsPlayer ? m_expController.GetAttacker() : m_expController.GetEnemy(m_point.TargetIndex);
            m_isPlayer = gid == SingletonComponent<ExpCommand>.GetInstance().Gid;
            GameObject go = m_expController.GetObjById(gid);
            CommandAttribute attri = m_expController.GetParameter(gid);
            if (null == go)
            {
                return true;
            }
            // Plain world effects need no attributes, so only state-change and UI effects reach
            // the value checks.
            if (m_point.Type != eEffectType.Normal || m_point.IsUI)
            {
                if (null == attri)
                {
                    return true;
                }

                // ModifyAttack and ToValue compare the target's value with the enemy at
                // TargetIndex and stop once it reaches or passes it: 5 against 8 continues, while
                // 8 against 8 stops. Other types stop when the value is 0. Types that fall into
                // _getValue's default always read 1, so this check never stops them.
                Vector2 vecValue = _getValue(attri);
                if (m_point.Type == eEffectType.ModifyAttack || m_point.Type == eEffectType.ToValue)
                {
                    uint enemyId = m_expController.GetEnemy(m_point.TargetIndex);
                    CommandAttribute attriEnemy = m_expController.GetParameter(enemyId);

                    Vector2 vecEnemy = _getValue(attriEnemy);
                    // Both sides are truncated before comparing, so 7.9 against 8 compares 7 with
                    // 8 and the line continues.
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
        /// A set From takes the whole step through _loadStayEffect. Otherwise the target is
        /// resolved, an anchor is chosen and the effect kind is dispatched, with the same stop
        /// rules as IsStopLine.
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
            // Anchor priority: a named Anchor is searched inside the target's hierarchy or across
            // the scene by path. The Character's typed anchor is used only when that search gives
            // nothing.
            if (!string.IsNullOrEmpty(m_point.Anchor))
            {
                if (m_point.AnchorIsCharacter)
                {
                    // traversalGo leaves m_anchor untouched when no child matches, so
                    // goAnchorParent then takes whatever value the field already held.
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
                // A missing target halts the whole line through the line controller, not just this
                // point.
                m_lineController.Stop();
                Debug.LogError("effec point finish");
                return;
            }

            // 目标对象是角色就要获取角色的锚点对象
            Character character = go.GetComponent<Character>();
            if (null != character && null == goAnchorParent)
            {
                // CharacterAnchor is stored as a number and cast to eCharacterAnchor to pick the
                // anchor object.
                goAnchorParent = character.GetGoByType((eCharacterAnchor)m_point.CharacterAnchor);
            }

            // 状态改变无需挂载在角色身上
            if (m_point.Type == eEffectType.Normal && !m_point.IsUI)
            {
                // Normal world effects ignore attributes; the Character's object supplies the
                // rotation when the effect does not follow the anchor.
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
                // Same comparison as in IsStopLine, repeated here because the values may have
                // changed since that check; a failing check stops the line without logging.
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
                    // IsBroken is passed through so the weapon label can be blanked for a broken
                    // weapon with 0 attack.
                    _loadUIEffect(go, goAnchorParent.transform, vecValue, attri.IsBroken);
                }
                else
                {
                    _loadEffect(go, goAnchorParent.transform, character.gameObject);
                }
            }
        }

        /// <summary>
        /// The body is empty, so the spawned effect stays in the scene when the line is torn down.
        /// </summary>
        public override void Destory()
        {

        }

        /// <summary>
        /// Maps the effect type to the attribute values shown or checked. x is the main value and y
        /// is filled only for ChangeWeaponAttDur and LongHp. Unlisted types give (1, 1).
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
                    // The modulo keeps the last four digits, e.g. a WeaponAttack of 12003 gives
                    // 2003.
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
                    // Here x is MaxHp and y is current Hp, and _loadUIEffect prints them as y/x.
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
        /// A From without a Prefab halts the line. A missing slot object calls Stop and logs
        /// instead of loading.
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
                // The slot's position is converted into UIRoot local space before loading, so the
                // effect lands where the slot was at request time.
                posFrom = UIRoot.WorldToLocal(goFrom.transform.position);
                m_goEffect = SingletonComponent<EffectManager>.GetInstance().Load(null, m_point.Prefab,m_point.Prefab, delegate (GameObject _obj)
                {
                    // A loaded effect ends the step through its clip-finish component if there
                    // is one, otherwise at once, and is placed at the slot.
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

                    // Parenting, placement and the UI layer are applied even when the callback's
                    // object is null.
                    m_goEffect.transform.SetParent(UIRoot.GetViewLayer());
                    m_goEffect.transform.localPosition = posFrom;
                    m_goEffect.transform.localScale = Vector3.one;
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
        /// Parents the loaded effect to the UI canvas, places it over the anchor, writes the value
        /// label and then calls Stop directly or on clip finish.
        /// </summary>
        private void _loadUIEffect(GameObject _go, Transform _tsAnchor, Vector2 _value, bool _isBroken)
        {
            m_goEffect = SingletonComponent<EffectManager>.GetInstance().Load(null, m_point.Prefab,m_point.Prefab, delegate (GameObject obj)
            {
                GameObject goCanvas = GameObject.Find("UIRoot/Canvas");
                // Falls back to a root-level "Canvas"; with neither present the effect is left
                // unparented.
                goCanvas = (null == goCanvas ? GameObject.Find("Canvas") : goCanvas);
                // Without an anchor the effect goes to the origin. The world position is set first
                // and the local z is then zeroed to keep the effect at canvas depth.
                Vector3 pos = null != _tsAnchor ? m_expController.WorldToUI(_tsAnchor.position) : Vector3.zero;
                m_goEffect.transform.SetParent(null == goCanvas ? null : goCanvas.transform);
                m_goEffect.transform.position = pos;
                m_goEffect.transform.localPosition = new Vector3(m_goEffect.transform.localPosition.x, m_goEffect.transform.localPosition.y, 0);
                m_goEffect.transform.localRotation = Quaternion.identity;
                m_goEffect.transform.localScale = Vector3.one;

                // The first child is activated before the Text search because
                // GetComponentInChildren skips inactive objects by default.
                m_goEffect.transform.GetChild(0).gameObject.SetActive(true);
                Text text = m_goEffect.GetComponentInChildren<Text>();
                if (null != text)
                {
                    // The default label is the truncated x. For weapons, attack 12 with durability
                    // 3 shows "12/3", and attack 0 on a broken weapon shows nothing. For LongHp,
                    // MaxHp 30 with Hp 18 shows "18/30", and MaxHp 0 shows nothing.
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

                // With no clip-finish component the step calls Stop at once; otherwise Stop runs
                // when the animator's current state finishes.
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
            });
            // The name is set on the instance returned by Load, after the callback has been
            // registered.
            m_goEffect.name = m_point.Prefab;
        }

        /// <summary>
        /// Moves the loaded object's parent rather than the object itself, so the prefab is placed
        /// through its holder transform.
        /// </summary>
        private void _loadEffect(GameObject _go, Transform _tsAnchor, GameObject _target)
        {
            m_goEffect = SingletonComponent<EffectManager>.GetInstance().Load(null, m_point.Prefab,m_point.Prefab, delegate (GameObject obj)
            {
                // A following effect is reparented under the anchor and moves with it; otherwise
                // it is placed once in world space.
                if (m_point.IsFollowAnchor)
                {
                    obj.transform.parent.SetParent(_tsAnchor);
                    obj.transform.parent.localPosition = Vector3.zero;
                    // The holder's parent is now the anchor, so this cancels the anchor's vertical
                    // scale: an anchor with lossy scale 2 gives a local scale of 0.5.
                    float scale = 1 / obj.transform.parent.parent.lossyScale.y;
                    obj.transform.parent.localScale = new Vector3(scale, scale, scale);
                    obj.transform.parent.localRotation = Quaternion.identity;
                }
                else
                {
                    obj.transform.parent.position = _tsAnchor.position;
                    obj.transform.parent.localScale = Vector3.one;
                    // The rotation is copied from the target character, not from the anchor.
                    obj.transform.parent.rotation = _target.transform.rotation;
                }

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

                // m_isPlayer is recomputed after loading with the same rule as in Execute.
                uint gid = m_point.IsPlayer ? m_expController.GetAttacker() : m_expController.GetEnemy(m_point.TargetIndex);
                m_isPlayer = gid == SingletonComponent<ExpCommand>.GetInstance().Gid;
            });
            m_goEffect.name = m_point.Prefab;
        }

        /// <summary>
        /// Depth-first search of _go's descendants, excluding _go itself, that writes m_anchor on
        /// each name match, so the last match in visiting order wins.
        /// </summary>
        private void traversalGo(GameObject _go, string _name)
        {
            Action<Transform> traversal = null;
            traversal = delegate (Transform tf)
            {
                for (int i = 0; i < tf.childCount; i++)
                {
                    Transform tsChild = tf.GetChild(i);
                    // Each child is checked before its own children. If child A holds a "Hit" node
                    // and a later sibling B is named "Hit", B wins.
                    if (tsChild.name.Equals(_name))
                    {
                        m_anchor = tsChild.gameObject;
                    }

                    traversal(tsChild);
                }
            };
            traversal(_go.transform);
        }
    }
}
