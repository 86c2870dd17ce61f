/*
 * Plays one character animation at a point of an expression line. The target unit is the attacker
 * when IsPlayer is set, otherwise the enemy at TargetIndex. IsValid checks that the unit's object
 * has a Character and, unless Type is 0, that a parameter entry exists. Execute uses the animation
 * type and the unit's CommandAttribute to decide whether the animation plays, may send it to a
 * separate big-hero object, and ends the point with Stop.
 */
using System;
using UnityEngine;


namespace ExpressionController
{
    public class AnimationPointController : BasePointController
    {
        AnimationPoint m_point;

        public AnimationPointController(BasePoint _data, BaseExpressionController _expController,
            BaseLineController _controller)
            : base(_data, _expController, _controller)
        {
            m_point = (AnimationPoint)m_data;
        }

        public override bool IsValid()
        {
            uint id = m_point.IsPlayer ? m_expController.GetAttacker() : m_expController.GetEnemy(m_point.TargetIndex);
            GameObject character_go = m_expController.GetObjById(id);
            if (null == character_go)
            {
                return false;
            }

            Character _character = character_go.GetComponent<Character>();
            if (null == _character)
            {
                return false;
            }
            CommandAttribute _param = m_expController.GetParameter(id);
            // A Type of 0 is accepted without a CommandAttribute; any other type needs one.
            if (_param == null && m_point.Type != 0)
            {
                return false;
            }
            return true;
        }

        protected override void Execute()
        {
            uint id = m_point.IsPlayer ? m_expController.GetAttacker() : m_expController.GetEnemy(m_point.TargetIndex);
            GameObject character_go = m_expController.GetObjById(id);
            if (null != character_go)
            {
                // Gates the normal path below; types not handled in the switch leave it false, so
                // nothing plays for them.
                bool validData = false;
                uint bigHeroId = 0;

                // Each case plays only when a related value is nonzero. For example, ANIM_HURT
                // with Hp 0 is skipped, and ANIM_EQUIP plays when either WeaponAttack or WeaponDur
                // is nonzero (attack 0 with durability 2 plays).
                switch (m_point.Type)
                {
                    // Always plays, and is the only case that reads BigHeroId; a missing parameter
                    // entry leaves it 0.
                    case AnimationType.ANIM_START:
                        validData = true;

                        CommandAttribute _params = m_expController.GetParameter(id);
                        if (_params != null)
                        {
                            bigHeroId = _params.BigHeroId;
                        }
                        break;
                    case AnimationType.ANIM_FOCUS:
                        {
                            CommandAttribute _param = m_expController.GetParameter(id);
                            if (_param == null)
                            {
                                validData = false;
                            }
                            else
                            {
                                validData = (_param.Armor == 0 ? false : true);
                            }
                        }
                        break;
                    case AnimationType.ANIM_HURT:
                        {
                            CommandAttribute _param = m_expController.GetParameter(id);
                            if (_param == null)
                            {
                                validData = false;
                            }
                            else
                            {
                                validData = (_param.Hp == 0 ? false : true);
                            }
                        }
                        break;
                    case AnimationType.ANIM_ATTACK:
                        {
                            CommandAttribute _param = m_expController.GetParameter(id);
                            if (_param == null)
                            {
                                validData = false;
                            }
                            else
                            {
                                validData = (_param.Attack == 0 ? false : true);
                            }
                        }
                        break;
                    case AnimationType.ANIM_LOSE:
                        {
                            CommandAttribute _param = m_expController.GetParameter(id);
                            if (_param == null)
                            {
                                validData = false;
                            }
                            else
                            {
                                validData = (_param.Coin == 0 ? false : true);
                            }
                        }
                        break;
                    case AnimationType.ANIM_EQUIP:
                        {
                            CommandAttribute _param = m_expController.GetParameter(id);
                            if (_param == null)
                            {
                                validData = false;
                            }
                            else
                            {
                                validData = (_param.WeaponAttack == 0 && _param.WeaponDur == 0 ? false : true);
                            }
                        }
                        break;
                    case AnimationType.ANIM_DUR:
                        {
                            CommandAttribute _param = m_expController.GetParameter(id);
                            if (_param == null)
                            {
                                validData = false;
                            }
                            else
                            {
                                validData = (_param.WeaponDur == 0 ? false : true);
                            }
                        }
                        break;
                    case AnimationType.ANIM_ADDHP:
                        {
                            CommandAttribute _param = m_expController.GetParameter(id);
                            if (_param == null)
                            {
                                validData = false;
                            }
                            else
                            {
                                validData = (_param.MaxHp == 0 ? false : true);
                            }
                        }
                        break;
                }

                // The big-hero branch needs a nonzero BigHeroId, which only ANIM_START sets, plus
                // IsBigHero on the point. It ignores validData and plays on the object found for
                // BigHeroId instead of on the unit.
                if (bigHeroId != 0 && m_point.IsBigHero)
                {
                    Log.LogXy("播放大角色动画 " + id);

                    GameObject _go = m_expController.GetObjById(bigHeroId);
                    if (null != _go)
                    {
                        Character _c = _go.GetComponent<Character>();
                        if (_c != null)
                        {
                            if (string.IsNullOrEmpty(m_point.AnimLayerName))
                            {
                                _c.PlayAnim(m_point.AnimName);
                            }
                            else
                            {
                                // With a layer name the big hero uses PlayTranAnim, while the
                                // normal path below uses the two-argument PlayAnim.
                                _c.PlayTranAnim(m_point.AnimName, m_point.AnimLayerName);
                            }
                        }
                    }
                }
                else
                {
                    Log.LogXy("播放动画 " + id);

                    Character _c = character_go.GetComponent<Character>();
                    if (_c != null && validData)
                    {
                        if (string.IsNullOrEmpty(m_point.AnimLayerName))
                        {
                            _c.PlayAnim(m_point.AnimName);
                        }
                        else
                        {
                            _c.PlayAnim(m_point.AnimName, m_point.AnimLayerName);
                        }
                    }
                }
            }
            // Runs whether or not anything played, including when the unit's object is missing, so
            // the point never waits for the animation.
            Stop();
        }
    }
}
