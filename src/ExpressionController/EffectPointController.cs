/*
 * Plays the visual effect for one step of an expression line, in one of three modes. When From is
 * set, a guided effect is placed in the UI view layer at the position of a UI table row. Otherwise
 * a UI effect shows an attribute value on the canvas, or a world effect is placed at an anchor on
 * the target character. IsStopLine and Execute resolve the same target and repeat the same value
 * tests, so a missing target, a missing attribute or a failed test stops the line. Each loader
 * stores the result of EffectManager.Load in m_goEffect, and Destory removes it.
 */
using UnityEngine;
using ExpressionController;

namespace ExpressionController
{
    public class EffectPointController : BasePointController
    {
        /// <summary>
        /// The step data, cast once in the constructor to the EffectPoint type.
        /// </summary>
        private EffectPoint m_point;
        /// <summary>
        /// Effect object returned by EffectManager.Load. The load callbacks place it, and Destory
        /// destroys it.
        /// </summary>
        private GameObject m_goEffect;
        /// <summary>
        /// True when the resolved target uid equals ExpCommand's Gid, and selects the player or
        /// enemy UI path of a UITable row. It is set by IsStopLine, Execute and the _loadEffect
        /// callback, and IsValid reads whatever value it holds at that moment.
        /// </summary>
        private bool m_isPlayer;

        /// <summary>
        /// Written by traversalGo with the matching descendant it visits last, and read by Execute
        /// as the character anchor.
        /// </summary>
        private GameObject m_anchor;

        public EffectPointController(BasePoint _data, BaseExpressionController _expController, BaseLineController _controller)
        : base(_data, _expController, _controller)
        {
            // m_data comes from the base constructor, and the cast throws InvalidCastException for
            // any other point type.
            m_point = (EffectPoint)m_data;
        }

        /// <summary>
        /// A guided effect, with both From and Prefab set, is valid only while the UI object at the
        /// table path for From exists in the scene. All other cases defer to the base check.
        /// </summary>
        public override bool IsValid()
        {
            if (!string.IsNullOrEmpty(m_point.From) && !string.IsNullOrEmpty(m_point.Prefab))
            {
                // From is parsed as a uint UITable row id, so a non-numeric From throws here.
                string path = m_isPlayer ?
                    UITable.Get(System.Convert.ToUInt32(m_point.From)).m_sPlayerUIPath :
                    UITable.Get(System.Convert.ToUInt32(m_point.From)).m_sEnemyUIPath;
                GameObject startGo = GameObject.Find(path);
                if (null == startGo)
                {
                    return false;
                }
            }

            return base.IsValid();
        }

        /// <summary>
        /// Returns true when the line should stop before this step runs, in the same cases where
        /// Execute would stop it. A From with no Prefab stops at once.
        /// </summary>
        public override bool IsStopLine()
        {

            if (!string.IsNullOrEmpty(m_point.From) && string.IsNullOrEmpty(m_point.Prefab))
            {
                return true;
            }

            // IsPlayer selects the attacker; otherwise the enemy at TargetIndex is the target.
            uint uid = m_point.IsPlayer ?
                m_expController.GetAttacker() : m_expController.GetEnemy(m_point.TargetIndex);

            // m_isPlayer is refreshed here as a side effect, before the checks that follow.
            m_isPlayer = SingletonComponent<ExpCommand>.GetInstance().Gid == uid;

            GameObject go = m_expController.GetObjById(uid);
            CommandAttribute attr = m_expController.GetParameter(uid);
            if (null == go)
            {
                return true;
            }
            // A plain world effect (PT_Effect and not UI) needs no attribute. Every other type,
            // and any UI effect, is gated on the attribute and its value.
            if (m_point.Type != (int)ExpressionPoint.PT_Effect || m_point.IsUI)
            {
                if (attr == null)
                {
                    return true;
                }

                var val = _getValue(attr);

                // 特效为0时停止
                if (m_point.Type == (int)ExpressionPoint.PT_NormalAttackChange ||
                    m_point.Type == (int)ExpressionPoint.PT_NormalDefChange)
                {
                    // The two change types compare the target's value with the same field of the
                    // enemy at TargetIndex. For example, a target value of 5 against an enemy
                    // value of 3 gives 5 >= 3 and stops the line, while 2 against 3 continues.
                    var uidEnemy = m_expController.GetEnemy(m_point.TargetIndex);
                    CommandAttribute attrEnemy = m_expController.GetParameter(uidEnemy);
                    Vector2 valEnemy = _getValue(attrEnemy);
                    if ((int)val.x >= (int)valEnemy.x)
                    {
                        return true;
                    }
                }
                else if ((int)val.x == 0)
                {
                    return true;
                }
            }

            return base.IsStopLine();
        }

        /// <summary>
        /// Runs the step. A set From hands control to _loadStayEffect and nothing else. Otherwise
        /// the target and its anchor are resolved, and the effect is loaded directly as a world
        /// effect or, after the same value tests as IsStopLine, as a UI or world effect.
        /// </summary>
        protected override void Execute()
        {
            if (!string.IsNullOrEmpty(m_point.From))
            {
                // 引导粒子特效
                _loadStayEffect();
                return;
            }

            uint uid = m_point.IsPlayer ? 
                m_expController.GetAttacker() : m_expController.GetEnemy(m_point.TargetIndex);

            m_isPlayer = SingletonComponent<ExpCommand>.GetInstance().Gid == uid;

            GameObject go = m_expController.GetObjById(uid);
            CommandAttribute attr = m_expController.GetParameter(uid);

            GameObject goAnchor = null;
            // Anchor names either a descendant of the target, found by name through traversalGo,
            // or a scene object found by its GameObject.Find path.
            if (!string.IsNullOrEmpty(m_point.Anchor)) 
            {
                if (m_point.AnchorIsCharacter)
                {
                    traversalGo(go, m_point.Anchor);
                    goAnchor = m_anchor;
                }
                else 
                {
                    goAnchor = GameObject.Find(m_point.Anchor);   
                }
            }
            
            // A missing target stops the whole line through the line controller, not just this
            // step, and logs an error.
            if (null == go)
            {
                m_lineController.Stop();
                Debug.LogError("effec point finish");
                return;
            }

            var charc = go.GetComponent<Character>();
            // When no named anchor was found, a target with a Character component supplies one
            // from its CharacterAnchor slot.
            if (null != charc && null == goAnchor)
            {
                goAnchor = charc.GetGoByType((eCharacterAnchor)m_point.CharacterAnchor);
            }

            if (m_point.Type == (int)ExpressionPoint.PT_Effect && !m_point.IsUI)
            {
                _loadEffect(go, goAnchor.transform, charc.gameObject);
            }
            else
            {
                if (attr == null)
                {
                    m_lineController.Stop();
                    Debug.LogError("effec point finish");
                    return;
                }
                // Value used both for the stop tests below and as the label of a UI effect.
                var val = _getValue(attr);
                // 特效为0时停止
                if (m_point.Type == (int)ExpressionPoint.PT_NormalAttackChange ||
                    m_point.Type == (int)ExpressionPoint.PT_NormalDefChange)
                {
                    var uidEnemy = m_expController.GetEnemy(m_point.TargetIndex);
                    CommandAttribute attrEnemy = m_expController.GetParameter(uidEnemy);
                    Vector2 valEnemy = _getValue(attrEnemy);
                    if ((int)val.x >= (int)valEnemy.x)
                    {
                        // A failed test ends the whole line without loading anything.
                        m_lineController.Stop();
                        return;
                    }
                }
                else if ((int)val.x == 0)
                {
                    m_lineController.Stop();
                    return;
                }
                // A UI effect receives the value and the attribute's IsBroken flag for its label;
                // other value types fall back to a world effect on the character.
                if (m_point.IsUI)
                {
                    _loadUIEffect(go, goAnchor.transform, val, attr.IsBroken);
                }
                else
                {
                    _loadEffect(go, goAnchor.transform, charc.gameObject);
                }            
            } 
        }

        /// <summary>
        /// Destroys the spawned effect and clears the field, so calling it a second time does
        /// nothing.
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
        /// Maps the step type to the attribute fields it displays or tests. The main value goes in
        /// x, and y holds the second value used by the two-part labels in _loadUIEffect. Types not
        /// listed give (1, 1).
        /// </summary>
        private Vector2 _getValue(CommandAttribute _attri)
        {
            Vector2 value = Vector2.zero;
            switch (m_point.Type)
            {
                case (int)ExpressionPoint.PT_HP:
                // PT_NormalDefChange reads Hp and PT_NormalAttackChange reads Coin; these are the
                // values compared against the enemy's.
                case (int)ExpressionPoint.PT_NormalDefChange:
                    value.x = _attri.Hp;
                    break;
                case (int)ExpressionPoint.PT_Atk:
                    value.x = _attri.Attack;
                    break;
                case (int)ExpressionPoint.PT_Gold:
                case (int)ExpressionPoint.PT_NormalAttackChange:
                    value.x = _attri.Coin;
                    break;
                case (int)ExpressionPoint.PT_Armor:
                    value.x = _attri.Armor;
                    break;
                case (int)ExpressionPoint.PT_Weapon:
                    // Weapon values keep only the remainder modulo 10000, so 12345 becomes 2345.
                    value.x = _attri.WeaponAttack % 10000;
                    value.y = _attri.WeaponDur % 10000;
                    break;
                case (int)ExpressionPoint.PT_Dur:
                    value.x = _attri.WeaponDur % 10000;
                    break;
                case (int)ExpressionPoint.PT_TempAtk:
                    value.x = _attri.TempAttack;
                    break;
                case (int)ExpressionPoint.PT_MaxHPResume:
                    value.x = _attri.MaxHp;
                    value.y = _attri.Hp;
                    break;
                default:
                    value.x = 1;
                    value.y = 1;
                    break;
            }

            return value;
        }

        /// <summary>
        /// Loads the guided effect at the UI object of the From row. A missing Prefab stops the
        /// whole line, while a missing start object stops only this step and logs a message.
        /// </summary>
        private void _loadStayEffect()
        {
            if (string.IsNullOrEmpty(m_point.Prefab))
            {
                m_lineController.Stop();
                return;
            }
            string path = m_isPlayer ?
                    UITable.Get(System.Convert.ToUInt32(m_point.From)).m_sPlayerUIPath :
                    UITable.Get(System.Convert.ToUInt32(m_point.From)).m_sEnemyUIPath;
            GameObject go = GameObject.Find(path);
            Vector3 startPos = Vector3.zero;
            if (null != go)
            {
                // The start point is converted into UIRoot local space before loading, and the
                // callback reads it through the closure.
                startPos = UIRoot.WorldToLocal(go.transform.position);
                m_goEffect = SingletonComponent<EffectManager>.GetInstance().Load(null, m_point.Prefab, m_point.Prefab, (GameObject _obj) => {
                    // A loaded effect hooks the end of its animation and gets positioned. Without
                    // an AnimationClipPlayFinished the step stops at once.
                    if (_obj != null)
                    {
                        // The effect ends this step when its clip finishes, or at once when it has
                        // no AnimationClipPlayFinished component.
                        var animationPlayfinishedHandler = m_goEffect.GetComponentInChildren<AnimationClipPlayFinished>();
                        if (null == animationPlayfinishedHandler)
                        {
                            Stop();
                        }
                        else
                        {
                            var animator = animationPlayfinishedHandler.GetComponent<Animator>();
                            // Init receives this step's Stop and the current state of animator
                            // layer 0.
                            animationPlayfinishedHandler.Init(Stop, animator.GetCurrentAnimatorStateInfo(0));
                        }
                    }

                    // These placement steps run whether or not the callback received an object:
                    // parent under the view layer, the captured point, unit scale and the UI
                    // layer.
                    m_goEffect.transform.SetParent(UIRoot.GetViewLayer());
                    m_goEffect.transform.localPosition = startPos;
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
        /// Places a UI effect that shows a number. Its parent is UIRoot/Canvas, else any root
        /// Canvas, else the scene root. The effect is positioned at the anchor mapped through
        /// WorldToUI, or at the origin when there is no anchor, with its local z flattened to 0.
        /// The step ends when its clip finishes, or at once if it has no AnimationClipPlayFinished
        /// component.
        /// </summary>
        private void _loadUIEffect(GameObject _go, Transform _tsAnchor, Vector2 _value, bool _isBroken)
        {
            m_goEffect = SingletonComponent<EffectManager>.GetInstance().Load(null, m_point.Prefab, m_point.Prefab, (GameObject obj) => {
                GameObject go = GameObject.Find("UIRoot/Canvas");
                go = null == go ? GameObject.Find("Canvas") : go;
                Vector3 pos = null != _tsAnchor ? m_expController.WorldToUI(_tsAnchor.position) : Vector3.zero;
                m_goEffect.transform.SetParent(null == go ? null : go.transform);
                m_goEffect.transform.position = pos;
                m_goEffect.transform.localPosition = new Vector3(m_goEffect.transform.localPosition.x,
                    m_goEffect.transform.localPosition.y, 0);
                m_goEffect.transform.localRotation = Quaternion.identity;
                m_goEffect.transform.localScale = Vector3.one;
                // The first child of the effect is activated explicitly once the effect is placed.
                m_goEffect.transform.GetChild(0).gameObject.SetActive(true);

                var text = m_goEffect.GetComponentInChildren<UnityEngine.UI.Text>();
                if (null != text)
                {
                    // The default label is the integer part of x, so 7.9 shows as "7".
                    string sValue = ((int)_value.x).ToString();
                    if (m_point.Type == (int)ExpressionPoint.PT_Weapon)
                    {
                        // A weapon shows attack/durability, so (3, 7) reads "3/7". A broken weapon
                        // with 0 attack shows an empty label.
                        if (((int)_value.x).Equals(0) && _isBroken)
                        {
                            sValue = string.Empty;
                        }
                        else 
                        {
                            sValue = ((int)_value.x).ToString()
                                + "/" + ((int)_value.y).ToString();
                        }                        
                    }

                    if (m_point.Type == (int)ExpressionPoint.PT_MaxHPResume)
                    {
                        // PT_MaxHPResume shows hp/max from y and x, so Hp 4 and MaxHp 10 read
                        // "4/10". A max of 0 hides the label.
                        if (((int)_value.x).Equals(0))
                        {
                            sValue = string.Empty;
                        }
                        else
                        {
                            sValue = ((int)_value.y).ToString()
                                + "/" + ((int)_value.x).ToString();
                        }
                    }

                    text.text = sValue;
                }
                var animationPlayfinishedHandler = m_goEffect.GetComponentInChildren<AnimationClipPlayFinished>();
                if (null == animationPlayfinishedHandler)
                {
                    Stop();
                    return;
                }
                var animator = animationPlayfinishedHandler.GetComponent<Animator>();
                animationPlayfinishedHandler.Init(Stop, animator.GetCurrentAnimatorStateInfo(0));
            });
            // The returned object is renamed after the prefab.
            m_goEffect.name = m_point.Prefab;
        }

        /// <summary>
        /// Places a world effect by moving the parent of the loaded object. With IsFollowAnchor
        /// set, that parent is attached under the anchor at its origin; otherwise it is set at the
        /// anchor's position with the target's rotation. The clip end is then hooked to Stop, and
        /// the effect is handed to the target attribute's Func callback when one is present.
        /// </summary>
        private void _loadEffect(GameObject _go, Transform _tsAnchor, GameObject _target)
        {

            m_goEffect = SingletonComponent<EffectManager>.GetInstance().Load(null, m_point.Prefab, m_point.Prefab, (GameObject obj) => {
                if (m_point.IsFollowAnchor)
                {
                    // The loaded object's parent is moved and reparented, not the object itself.
                    obj.transform.parent.SetParent(_tsAnchor);
                    obj.transform.parent.localPosition = Vector3.zero;
                    float scale = 1 / obj.transform.parent.parent.lossyScale.y;
                    obj.transform.parent.localScale = new Vector3(scale, scale, scale);
                    obj.transform.parent.localRotation = Quaternion.identity;                    
                    obj.transform.parent.localScale = Vector3.one;
                }
                else 
                {
                    obj.transform.parent.position = _tsAnchor.position;
                    obj.transform.parent.localScale = Vector3.one;
                    // A non-following effect keeps the target's facing but does not move with it
                    // afterwards.
                    obj.transform.parent.rotation = _target.transform.rotation; 
                }

                var animationPlayfinishedHandler = m_goEffect.GetComponentInChildren<AnimationClipPlayFinished>();
                if (null == animationPlayfinishedHandler)
                {
                    Stop();
                }
                else
                {
                    var animator = animationPlayfinishedHandler.GetComponent<Animator>();
                    animationPlayfinishedHandler.Init(Stop, animator.GetCurrentAnimatorStateInfo(0));
                }

                // The target is resolved again inside the callback, and m_isPlayer is refreshed
                // from it.
                uint uid = m_point.IsPlayer ? m_expController.GetAttacker() : m_expController.GetEnemy(m_point.TargetIndex);
                m_isPlayer = SingletonComponent<ExpCommand>.GetInstance().Gid == uid;
                CommandAttribute attr = m_expController.GetParameter(uid);
                if (attr != null)
                {
                    if (attr.Func != null)
                    {
                        attr.Func.CallBack(m_goEffect);
                    }
                }
            });
            m_goEffect.name = m_point.Prefab;
        }

        /// <summary>
        /// Depth-first search over every descendant of _go for a child named _name. The search
        /// continues after a match, so m_anchor ends up holding the match visited last. The lambda
        /// is first declared as null so that it can call itself.
        /// </summary>
        private void traversalGo(GameObject _go, string _name)
        {
            System.Action<Transform> traversal = null;

            traversal = (Transform tf) =>
            {
                for (int i = 0; i < tf.childCount; ++i)
                {
                    var child = tf.GetChild(i);
                    if (child.name.Equals(_name))
                    {
                        m_anchor = child.gameObject;
                    }
                    traversal(child);
                }
            };

            traversal(_go.transform);
        }
    }
}
