/*
 * Checks that a card listed in the target's attribute record exists in the scene with a CardMesh,
 * then completes at once. The target gid is the attacker when IsPlayer is set, otherwise the enemy
 * at TargetIndex. Execute repeats the same card lookup and ends with Stop.
 */
using System;
using UnityEngine;
using ExpressionController;


namespace ExpressionController
{
    public class SilencePointController : BasePointController
    {
        private SilencePoint m_point;

        public SilencePointController(BasePoint _data, BaseExpressionController _expController, BaseLineController _controller) : base(_data, _expController, _controller)
        {
            m_point = (SilencePoint)_data;
        }
        public override bool IsValid()
        {
            uint gid = m_point.IsPlayer ? m_expController.GetAttacker() : m_expController.GetEnemy(m_point.TargetIndex);
            CommandAttribute _attri = m_expController.GetParameter(gid);
            if (_attri == null)
            {
                return false;
            }
            if (_attri.Cards == null)
            {
                return false;
            }
            else
            {
                // CardIndex must be below Cards.Count: with three cards, indices 0 to 2 pass and 3
                // is rejected.
                if (m_point.CardIndex >= _attri.Cards.Count)
                {
                    return false;
                }
            }
            // Cards holds object ids, so the entry at CardIndex is resolved through the expression
            // controller like any other gid.
            UnityEngine.GameObject go = m_expController.GetObjById(_attri.Cards[m_point.CardIndex]);
            if (null == go)
            {
                return false;
            }
            // GetComponent looks only on the card object itself, not in its children.
            CardMesh _cmptCardMesh = go.GetComponent<CardMesh>();
            if (_cmptCardMesh == null)
            {
                return false;
            }

            return base.IsValid();
        }

        protected override void Execute()
        {
            uint gid = m_point.IsPlayer ? m_expController.GetAttacker() : m_expController.GetEnemy(m_point.TargetIndex);
            CommandAttribute _attri = m_expController.GetParameter(gid);
            if (_attri != null)
            {
                UnityEngine.GameObject go = m_expController.GetObjById(_attri.Cards[m_point.CardIndex]);
                if (null != go)
                {
                    CardMesh _cmptCardMesh = go.GetComponent<CardMesh>();
                }
            }
            // The point finishes here even when no record or object was found.
            Stop();
        }
    }

}
