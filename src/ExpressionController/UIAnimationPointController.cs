/*
 * Plays an Animator state on a UI object found through UITable. The player or enemy path is chosen
 * by whether the resolved gid matches ExpCommand's Gid. A value from the attribute record gates
 * playback. For eLinkHp and eLinkCoin, it must be lower than the same value on the enemy at
 * TargetIndex; for other types it must be nonzero. IsValid and Execute apply the same conditions,
 * and every path through Execute ends with Stop.
 */
using System;
using UnityEngine;
using ExpressionController;

namespace ExpressionController
{
    public class UIAnimationPointController : BasePointController
    {
        private UIAnimationPoint m_point = null;

        public UIAnimationPointController(BasePoint _data, BaseExpressionController _expController, BaseLineController _controller) : base(_data, _expController, _controller)
        {
            m_point = (UIAnimationPoint)m_data;
        }

        public override bool IsValid()
        {
            // Both the UI id and the state name are required. UiName is parsed with
            // Convert.ToUInt32, which throws for non-numeric text.
            if (string.IsNullOrEmpty(m_point.UiName) || string.IsNullOrEmpty(m_point.StateName))
            {
                return false;
            }
            // The gid is the attacker when IsPlayer is set, otherwise the enemy at TargetIndex.
            // The link types below compare it with that same enemy.
            uint gid = m_point.IsPlayer ? m_expController.GetAttacker() : m_expController.GetEnemy(m_point.TargetIndex);
            bool isplayer = SingletonComponent<ExpCommand>.GetInstance().Gid == gid;
            string path = isplayer ? UITable.Get(Convert.ToUInt32(m_point.UiName)).m_sPlayerUIPath : UITable.Get(Convert.ToUInt32(m_point.UiName)).m_sEnemyUIPath;
            GameObject _cGameObj = GameObject.Find(path);
            CommandAttribute _attri = m_expController.GetParameter(gid);
            if (_attri == null)
            {
                return false;
            }

            Vector2 vec = _getValue(_attri);
            // Link types compare against the enemy at TargetIndex. If that enemy has no record,
            // the value is compared with itself and rejected. For example, own Hp 3 against enemy
            // Hp 5 is valid; 5 against 5 is not.
            if (m_point.Type == (int)ExpressionEnum.eType.eLinkHp || m_point.Type == (int)ExpressionEnum.eType.eLinkCoin)
            {
                uint target = m_expController.GetEnemy(m_point.TargetIndex);
                CommandAttribute _targetAttri = m_expController.GetParameter(target);
                Vector2 compared = _getValue(_targetAttri != null ? _targetAttri : _attri);
                if (null == _cGameObj || vec.x >= compared.x)
                {
                    return false;
                }
            }
            else
            {
                // Other types need a nonzero x; a type with no case in _getValue always yields 0
                // and is rejected.
                if (null == _cGameObj || vec.x == 0)
                {
                    return false;
                }
            }
            // The UI object must carry an Animator for the state to be played on.
            Animator _cAni = _cGameObj.GetComponent<Animator>();
            if (null == _cAni)
            {
                return false;
            }
            return base.IsValid();
        }

        protected override void Execute()
        {
            if (string.IsNullOrEmpty(m_point.UiName) || string.IsNullOrEmpty(m_point.StateName))
            {
                Stop();
                return;
            }
            uint gid = m_point.IsPlayer ? m_expController.GetAttacker() : m_expController.GetEnemy(m_point.TargetIndex);
            bool isplayer = SingletonComponent<ExpCommand>.GetInstance().Gid == gid;
            string path = isplayer ? UITable.Get(Convert.ToUInt32(m_point.UiName)).m_sPlayerUIPath : UITable.Get(Convert.ToUInt32(m_point.UiName)).m_sEnemyUIPath;
            GameObject _cGameObj = GameObject.Find(path);
            CommandAttribute _attri = m_expController.GetParameter(gid);
            if (_attri == null)
            {
                Stop();
                return;
            }

            Vector2 vec = _getValue(_attri);
            if (m_point.Type == (int)ExpressionEnum.eType.eLinkHp || m_point.Type == (int)ExpressionEnum.eType.eLinkCoin)
            {
                uint target = m_expController.GetEnemy(m_point.TargetIndex);
                CommandAttribute _targetAttri = m_expController.GetParameter(target);
                Vector2 compared = _getValue(_targetAttri != null ? _targetAttri : _attri);
                // Mirrors the IsValid comparison, so nothing plays when the condition fails, yet
                // the point still stops below.
                if (null != _cGameObj && vec.x < compared.x)
                {
                    Animator _cAni = _cGameObj.GetComponent<Animator>();
                    if (null != _cAni)
                    {
                        // Speed is set before Play, so the state starts at the configured rate.
                        _cAni.speed = m_point.PlaySpeed;
                        _cAni.Play(m_point.StateName);
                    }
                }
            }
            else
            {
                if (null != _cGameObj && vec.x != 0)
                {
                    Animator _cAni = _cGameObj.GetComponent<Animator>();
                    if (null != _cAni)
                    {
                        _cAni.speed = m_point.PlaySpeed;
                        _cAni.Play(m_point.StateName);
                    }
                }
            }
            Stop();
        }

        /// <summary>
        /// Compared with TrailController's version: the link types read the same field as their
        /// plain types, weapon attack is not replaced by durability, and eMaxHp leaves y at zero.
        /// Only x is read in this class.
        /// </summary>
        Vector2 _getValue(CommandAttribute _attri)
        {
            Vector2 vec = Vector2.zero;
            switch (m_point.Type)
            {
                case (int)ExpressionEnum.eType.eHp:
                case (int)ExpressionEnum.eType.eLinkHp:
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
                case (int)ExpressionEnum.eType.eLinkCoin:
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
                        vec.x = _attri.WeaponAttack % 10000;
                        vec.y = _attri.WeaponDur % 10000;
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
                    }
                    break;
                default:
                    break;
            }
            return vec;
        }


    }

}
