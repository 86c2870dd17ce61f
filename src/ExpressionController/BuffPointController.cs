/*
 * Applies a buff to one combatant, at most once per buff id. The target is the attacker when
 * IsPlayer is set, otherwise the enemy at TargetIndex. IsValid rejects an empty BuffID, a missing
 * target object or Character, or a buff id already in the Character's DicBuffs. Execute plays the
 * buff as its own expression through ExpressionManager and records the returned id in DicBuffs,
 * which is what later blocks a duplicate.
 */
using UnityEngine;

namespace ExpressionController
{
    //Buff Point控件
    public class BuffPointController : BasePointController
    {
        //Buff Point 数据
        private BuffPoint m_point = null;

        public BuffPointController(BasePoint _data, BaseExpressionController _expController, BaseLineController _controller)
            : base(_data, _expController, _controller)
        {
            m_point = (BuffPoint)m_data;
        }

        public override bool IsValid()
        {
            if (string.IsNullOrEmpty(m_point.BuffID))
                return false;

            uint uID = m_point.IsPlayer ? m_expController.GetAttacker() : m_expController.GetEnemy(m_point.TargetIndex);
            GameObject cardObj = m_expController.GetObjById(uID);
            if (null == cardObj)
            {
                return false;
            }
            Character character = cardObj.GetComponent<Character>();
            if (null == character)
            {
                return false;
            }

            if (character.DicBuffs.ContainsKey(m_point.BuffID))
                return false;

            return base.IsValid();
        }

        protected override void Execute()
        {
            uint uID = m_point.IsPlayer ? m_expController.GetAttacker() : m_expController.GetEnemy(m_point.TargetIndex);
            GameObject cardObj = m_expController.GetObjById(uID);
            Character character = cardObj.GetComponent<Character>();
            // Checked again here because DicBuffs.Add throws on a key that is already present.
            if (!character.DicBuffs.ContainsKey(m_point.BuffID))
            {
                int buddId = ExpressionManager.GetInstance().PlaySingle(m_point.BuffID, m_expController.GetAttacker(), m_expController.GetAllEnemy(), m_expController.GetAllParameter(), null, false);
                character.DicBuffs.Add(m_point.BuffID, buddId);
            }
            Stop();
        }
    }
}
