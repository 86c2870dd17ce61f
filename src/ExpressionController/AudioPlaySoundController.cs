/*
 * Plays a configured sound effect, optionally gated on one attribute of a unit. Type 0 plays
 * unconditionally. Any other Type reads an attribute of the selected unit's CommandAttribute
 * through _getValue and plays only when it is nonzero. IsValid applies the gate when the line
 * starts, and Execute applies it again at the point's frame, then stops the point in every case.
 */
using System;
using Helper;
using ResData;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


namespace ExpressionController
{
    /// <summary>
    ///  播放音效
    /// </summary>
    public class AudioPlaySoundController : BasePointController
    {
        private AudioPlaySoundPoint m_point;

        public AudioPlaySoundController(BasePoint _data, BaseExpressionController _expController, BaseLineController _controller)
            : base(_data, _expController, _controller)
        {
            m_point = _data as AudioPlaySoundPoint;
        }

        public override bool IsValid()
        {
            // IsPlayer picks the expression's attacker, otherwise the enemy at TargetIndex; that
            // id is the key into the expression's parameter dictionary.
            uint index = m_point.IsPlayer ? m_expController.GetAttacker() : m_expController.GetEnemy(m_point.TargetIndex);

            CommandAttribute parameter = m_expController.GetParameter(index);

            //--- 0直接播放音效
            if (m_point.Type != 0)
            {
                if (null == parameter)
                {
                    return false;
                }

                // A zero value makes the point invalid, and so does a Type that _getValue does not
                // map.
                if (this._getValue(parameter).x == 0)
                {
                    return false;
                }
            }
            return true;
        }

        protected override void Execute()
        {

            uint index = m_point.IsPlayer ? m_expController.GetAttacker() : m_expController.GetEnemy(m_point.TargetIndex);

            CommandAttribute parameter = m_expController.GetParameter(index);


            //--- 0直接播放音效
            if (m_point.Type == 0)
            {
                this._playSound();
            }
            else if (null != parameter)
            {
                if (this._getValue(parameter).x != 0)
                {
                    this._playSound();
                }
            }

            Stop();
        }

        /// <summary>
        /// The AudioID must exist in BGETable; otherwise the expression and audio ids are logged
        /// and nothing plays. The IsMy flag comes from parameter key 999999 and defaults to true.
        /// </summary>
        private bool _playSound()
        {
            uint id = System.Convert.ToUInt32(m_point.AudioID);

            if (!BGETable.IsHas(id))
            {
                Log.LogXy(" <color=red> expression id = " + m_point.ID + " audio id = " + m_point.AudioID + "</color>");
                return false;
            }

            BGETable data = BGETable.Get(id);
            if (null != data)
            {
                bool my = true;
                CommandAttribute parameter = m_expController.GetParameter(999999);
                if (parameter != null)
                {
                    my = parameter.IsMy;
                }
                SingletonComponent<AudioManager>.GetInstance().PlaySound(id, true, my);
            }

            return true;
        }

        private Vector2 _getValue(CommandAttribute _attri)
        {
            // Callers test only x. A Type without a case, such as 8 or 9, leaves the vector at
            // zero, so the sound is suppressed.
            Vector2 val = Vector2.zero;
            switch (m_point.Type)
            {
                case 1:
                    val.x = _attri.Hp;
                    break;
                case 2:
                    val.x = _attri.Attack;
                    break;
                case 3:
                    val.x = _attri.Coin;
                    break;
                case 4:
                    val.x = _attri.Armor;
                    break;
                case 5:
                    // Weapon fields are reduced modulo 10000; for example, a WeaponAttack of 30005
                    // gives 5.
                    val.x = _attri.WeaponAttack % 10000;
                    val.y = _attri.WeaponDur % 10000;
                    break;
                case 6:
                    val.x = _attri.WeaponDur % 10000;
                    break;
                case 7:
                    val.x = _attri.TempAttack;
                    break;
                case 10:
                    val.x = _attri.MaxHp;
                    break;
            }
            return val;
        }
    }
}
