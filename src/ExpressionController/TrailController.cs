/*
 * Flies an effect prefab along a configured curve between two endpoints. An endpoint whose From/To
 * is empty or "-1" is a character, located by an anchor path or an anchor type on its Character
 * component. Any other From/To is a numeric UITable id naming a UI element, using the player path
 * when the gid matches ExpCommand's Gid and the enemy path otherwise. IsValid checks that both
 * endpoints resolve. When a UI endpoint is involved and the point has a value type, IsStopLine and
 * Execute stop the whole line if that value is zero. Execute loads the prefab asynchronously and
 * finishes through the tween's completion callback.
 */
using System;
using UnityEngine;
using ExpressionController;


namespace ExpressionController
{
    public class TrailController : BasePointController
    {
        private TrailPoint m_point;
        /// <summary>
        /// Effect instance loaded by Execute. Destory destroys it, so an effect still flying when
        /// the controller is torn down disappears with it.
        /// </summary>
        private GameObject m_goEffect;
        public TrailController(BasePoint _data, BaseExpressionController _expController, BaseLineController _controller) : base(_data, _expController, _controller)
        {
            m_point = (TrailPoint)m_data;
        }

        public override bool IsValid()
        {
            // Attack is the source gid: the attacker for player points, else the enemy at
            // AttackIndex. target is always the enemy at TargetIndex. The attribute record is read
            // from the attacker for player points and from the target otherwise.
            uint Attack = m_point.IsPlayer ? m_expController.GetAttacker() : m_expController.GetEnemy(m_point.AttackIndex);
            uint target = m_expController.GetEnemy(m_point.TargetIndex);
            CommandAttribute _attri = m_expController.GetParameter(m_point.IsPlayer ? Attack : target);

            Vector3 from = Vector3.zero;
            Vector3 to = Vector3.zero;
            bool fromValid = false;
            bool toValid = false;
            // An empty or "-1" From means a character start, which is valid only if its object has
            // a Character component.
            if (string.IsNullOrEmpty(m_point.From) || m_point.From == "-1")
            {
                GameObject go = m_expController.GetObjById(Attack);
                if (null != go)
                {
                    Character _cChar = go.GetComponent<Character>();
                    if (null != _cChar)
                    {
                        fromValid = true;
                    }
                }

            }
            else
            {
                // Any other From is parsed as a numeric UITable id; int.Parse throws on
                // non-numeric text.
                UITable uiname = UITable.Get((uint)int.Parse(m_point.From));
                // The player UI path is used only when Attack equals ExpCommand's Gid; every other
                // gid uses the enemy path.
                string path = IsPlayer(Attack) ? uiname.m_sPlayerUIPath : uiname.m_sEnemyUIPath;
                GameObject ui = GameObject.Find(path);
                if (null != ui)
                {
                    fromValid = true;
                }
            }

            if (string.IsNullOrEmpty(m_point.To) || m_point.To == "-1")
            {
                GameObject go = m_expController.GetObjById(target);
                if (null != go)
                {
                    Character _cChar = go.GetComponent<Character>();
                    if (null != _cChar)
                    {
                        toValid = true;
                    }
                }
            }
            else
            {
                UITable uiname = UITable.Get((uint)int.Parse(m_point.To));
                string path = IsPlayer(target) ? uiname.m_sPlayerUIPath : uiname.m_sEnemyUIPath;
                GameObject ui = GameObject.Find(path);
                if (null != ui)
                {
                    toValid = true;
                }
            }
            // Both ends must resolve and a prefab must be named before the base check runs.
            if (!fromValid || !toValid)
            {
                return false;
            }
            if (string.IsNullOrEmpty(m_point.Prefab))
            {
                return false;
            }
            return base.IsValid();
        }

        /// <summary>
        /// Base teardown runs first, then the loaded effect object is destroyed.
        /// </summary>
        public override void Destory()
        {
            base.Destory();
            GameObject.Destroy(m_goEffect);
        }

        /// <summary>
        /// Only the From/To strings are inspected here. A UI endpoint on either side makes the
        /// point's value decide: a nonzero Type with a missing record, or with a zero first value,
        /// stops the line.
        /// </summary>
        public override bool IsStopLine()
        {
            uint Attack = m_point.IsPlayer ? m_expController.GetAttacker() : m_expController.GetEnemy(m_point.AttackIndex);
            uint target = m_expController.GetEnemy(m_point.TargetIndex);
            CommandAttribute _attri = m_expController.GetParameter(m_point.IsPlayer ? Attack : target);

            bool fromUI = false;
            bool toUI = false;
            if (string.IsNullOrEmpty(m_point.From) || m_point.From == "-1")
            {
            }
            else
            {
                fromUI = true;
            }

            if (string.IsNullOrEmpty(m_point.To) || m_point.To == "-1")
            {
            }
            else
            {
                toUI = true;
            }

            if (fromUI || toUI)
            {
                // Type 0 is eNone, which skips the value test entirely.
                if (m_point.Type != 0)
                {
                    if (_attri == null)
                    {
                        return true;
                    }
                    // Only x is tested. For eWeaponAndDur, _getValue moves durability into x when
                    // weapon attack is zero, so attack 0 with durability 2 keeps the line running.
                    if (_getValue(_attri).x == 0)
                    {
                        return true;
                    }
                }
            }

            return base.IsStopLine();
        }

        protected override void Execute()
        {
            uint Attack = m_point.IsPlayer ? m_expController.GetAttacker() : m_expController.GetEnemy(m_point.AttackIndex);
            uint target = m_expController.GetEnemy(m_point.TargetIndex);
            CommandAttribute _attri = m_expController.GetParameter(m_point.IsPlayer ? Attack : target);
            // Anchors are set only for character endpoints; UI endpoints write straight into
            // from/to in UI-local space.
            Transform aFrom = null;
            Transform aTo = null;

            Vector3 from = Vector3.zero;
            Vector3 to = Vector3.zero;
            bool fromValid = false;
            bool toValid = false;
            bool fromUI = false;
            bool toUI = false;
            if (string.IsNullOrEmpty(m_point.From)|| m_point.From == "-1")
            {
                GameObject go = m_expController.GetObjById(Attack);
                if (null != go)
                {
                    Character _cChar = go.GetComponent<Character>();
                    if (null != _cChar)
                    {
                        fromValid = true;
                        // An explicit child path takes precedence over the anchor enum, and
                        // TraversalFindChild searches below the character's transform.
                        if (!string.IsNullOrEmpty(m_point.AnchorPathFrom))
                        {
                            aFrom = Utils.TraversalFindChild(go.transform, m_point.AnchorPathFrom);
                        }
                        else
                        {
                            aFrom = _cChar.GetGoByType((eCharacterAnchor)m_point.FromAnchor).transform;
                        }
                    }
                }
                else
                {
                    Log.LogXy("<color=red>attacker未找到</color>");
                }
            }
            else
            {
                fromUI = true;
                UITable uiname = UITable.Get((uint)int.Parse(m_point.From));
                string path = IsPlayer(Attack) ? uiname.m_sPlayerUIPath : uiname.m_sEnemyUIPath;
                GameObject ui = GameObject.Find(path);
                if (null != ui)
                {
                    fromValid = true;
                    // UI positions are converted into the UI root's local space, which matches the
                    // effect's placement when it is parented under the view layer.
                    from = UIRoot.WorldToLocal(ui.transform.position);
                }
                else
                {
                    Log.LogXy("<color=red>ui起点未找到</color>");
                }
            }

            if (string.IsNullOrEmpty(m_point.To) || m_point.To == "-1")
            {
                GameObject go = m_expController.GetObjById(target);
                if (null != go)
                {
                    Character _cChar = go.GetComponent<Character>();
                    if (null != _cChar)
                    {
                        toValid = true;
                        if (!string.IsNullOrEmpty(m_point.AnchorPathTo))
                        {
                            aTo = Utils.TraversalFindChild(go.transform, m_point.AnchorPathTo);
                        }
                        else
                        {
                            aTo = _cChar.GetGoByType((eCharacterAnchor)m_point.ToAnchor).transform;
                        }
                    }
                }
                else
                {
                    Log.LogXy("<color=red>target未找到</color>");
                }
            }
            else
            {
                toUI = true;
                UITable uiname = UITable.Get((uint)int.Parse(m_point.To));
                string path = IsPlayer(target) ? uiname.m_sPlayerUIPath : uiname.m_sEnemyUIPath;
                GameObject ui = GameObject.Find(path);
                if (null != ui)
                {
                    toValid = true;
                    to = UIRoot.WorldToLocal(ui.transform.position);
                }
                else
                {
                    Log.LogXy("<color=red>ui终点未找到 :</color>");
                }
            }
            // A missing end logs and ends only this point, whereas the value test below stops the
            // whole line controller.
            if (!fromValid || !toValid)
            {
                Log.LogXy("<color=red>轨迹首尾不完整</color>");
                Stop();
                return;
            }
            // Character anchors are turned into positions only now, because the conversion depends
            // on the opposite end. An anchor is converted into UI-local space when the other end
            // is UI, otherwise its world position is used, so from and to always share one space.
            if (aFrom)
            {
                from = toUI ? UIRoot.WorldToLocal(aFrom) : aFrom.position;
            }
            if (aTo)
            {
                to = fromUI ? UIRoot.WorldToLocal(aTo) : aTo.position;
            }
           

            // Same value test as IsStopLine, but here it calls the line controller's Stop rather
            // than this point's.
            if ( fromUI || toUI)
            {
                if (m_point.Type != 0)
                {
                    if (_attri == null)
                    {
                        m_lineController.Stop();
                        return;
                    }
                    if (_getValue(_attri).x == 0)
                    {
                        m_lineController.Stop();
                        return;
                    }
                }
            }
            Log.LogXy(" from :" + from);
            Log.LogXy(" to :" + to);

            if (!string.IsNullOrEmpty(m_point.Prefab))
            {
                // The callback runs once the prefab has loaded and works on m_goEffect, the object
                // Load returned, rather than its _obj argument.
                m_goEffect = SingletonComponent<EffectManager>.GetInstance().Load(null, m_point.Prefab, m_point.Prefab, delegate (GameObject _obj)
                {
                    // With any UI endpoint, the effect is parented to the UI view layer, placed at
                    // from in local space and given unit scale. Otherwise it is placed at from in
                    // world space.
                    if (toUI || fromUI)
                    {
                        m_goEffect.transform.SetParent(UIRoot.GetViewLayer());
                        m_goEffect.transform.localPosition = from;
                        m_goEffect.transform.localScale = Vector3.one;
                    }
                    else
                    {
                        m_goEffect.transform.position = from;
                    }

                    // Reuses a TweenLocal already on the prefab, or adds one if there is none.
                    TweenLocal _cTween = m_goEffect.GetComponent<TweenLocal>();
                    if (_cTween == null)
                    {
                        _cTween = m_goEffect.AddComponent<TweenLocal>();
                    }
                    if (m_point.Trail != null && m_point.Trail.Count > 0)
                    {
                        if (toUI || fromUI)
                        {
                            // Stop is the tween's completion callback, so the point finishes when
                            // the flight ends. The final flag is false for UI-space moves and true
                            // for world-space ones.
                            _cTween.InterV3_Trail(from, to, m_point.Duration, m_point.Trail, Stop, false);
                        }
                        else
                        {
                            _cTween.InterV3_Trail(from, to, m_point.Duration, m_point.Trail, Stop, true);
                        }
                    }
                    else
                    {
                        // Without trail points there is no curve to follow, so the point stops at
                        // once and the loaded effect stays where it was placed.
                        Log.LogXy("<color=red>轨迹曲线未配置</color>");
                        Stop();
                    }
                });
            }
        }
        /// <summary>
        /// Compares the gid with the one held by the ExpCommand singleton; this picks between the
        /// player and enemy UI paths.
        /// </summary>
        private bool IsPlayer(uint gid)
        {
            return SingletonComponent<ExpCommand>.GetInstance().Gid == gid;
        }

        /// <summary>
        /// Maps Type to a value pair for the stop tests, which read only x. The y component carries
        /// durability or current Hp for the weapon and max-hp types. Types without a case,
        /// including eNone and the link types, return (0,0).
        /// </summary>
        Vector2 _getValue(CommandAttribute _attri)
        {
            Vector2 vec = Vector2.zero;
            switch (m_point.Type)
            {
                case (int)ExpressionEnum.eType.eHp:
                    {
                        vec.x = _attri.Hp;
                    }
                    break;
                case (int)ExpressionEnum.eType.eAttack:
                    {
                        vec.x = _attri.Attack;
                    }
                    break;
                case (int)ExpressionEnum.eType.eCoin:
                    {
                        vec.x = _attri.Coin;
                    }
                    break;
                case (int)ExpressionEnum.eType.eArmor:
                    {
                        vec.x = _attri.Armor;
                    }
                    break;
                case (int)ExpressionEnum.eType.eWeaponAndDur:
                    {
                        // Weapon values are taken modulo 10000, so 10003 gives 3. If attack is
                        // then zero, durability is copied into x: attack 0 with durability 2
                        // yields (2,2).
                        vec.x = _attri.WeaponAttack % 10000;
                        vec.y = _attri.WeaponDur % 10000;
                        if (vec.x == 0)
                            vec.x = vec.y;
                    }
                    break;
                case (int)ExpressionEnum.eType.eDurable:
                    {
                        vec.x = _attri.WeaponDur % 10000;
                    }
                    break;
                case (int)ExpressionEnum.eType.eTmpAttack:
                    {
                        vec.x = _attri.TempAttack;
                    }
                    break;
                case (int)ExpressionEnum.eType.eMaxHp:
                    {
                        vec.x = _attri.MaxHp;
                        vec.y = _attri.Hp;
                    }
                    break;
                default:
                    break;
            }
            return vec;
        }


    }
}
