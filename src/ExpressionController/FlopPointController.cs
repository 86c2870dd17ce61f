/*
 * Flips one card from the card list of the attacker, or of the enemy at TargetIndex, from back to
 * front. CardIndex selects the card, and the step ends without waiting for the rotation. IsValid
 * rejects the step when the attribute, the card list, the index, the card object or its CardMesh
 * is missing.
 */
using System.Collections.Generic;
using UnityEngine;
using ExpressionController;


namespace ExpressionController
{
    public class FlopPointController : BasePointController
    {
        private FlopPoint m_point;

        public FlopPointController(BasePoint _data, BaseExpressionController _expController, BaseLineController _controller)
        : base(_data, _expController, _controller)
        {
            m_point = (FlopPoint)m_data;
        }

        public override bool IsValid()
        {
            uint uid = m_point.IsPlayer ?
                m_expController.GetAttacker() : m_expController.GetEnemy(m_point.TargetIndex);           

            CommandAttribute attr = m_expController.GetParameter(uid);
            if (attr == null)
            {
                return false;
            }

            List<uint> cardlist = attr.Cards;
            // CardIndex must be below Count. With 3 cards, indices 0 to 2 pass and 3 fails.
            if (null == cardlist || cardlist.Count < 1 || cardlist.Count <= m_point.CardIndex)
            {
                return false;
            }

            // Card entries are object ids, resolved to scene objects through the expression
            // controller.
            GameObject go = m_expController.GetObjById(cardlist[m_point.CardIndex]);
            if (null == go)
            {
                return false;
            }

            CardMesh mesh = go.GetComponent<CardMesh>();
            if (null == mesh)
            {
                return false;
            }
            return base.IsValid();
        }
        /// <summary>
        /// Repeats the null checks from IsValid and stops the step on any failure instead of flipping.
        /// </summary>
        protected override void Execute()
        {
            uint uid = m_point.IsPlayer ?
                m_expController.GetAttacker() : m_expController.GetEnemy(m_point.TargetIndex);  

            CommandAttribute attr = m_expController.GetParameter(uid);
            if (attr == null)
            {
                Stop();
                return;
            }

            List<uint> cardlist = attr.Cards;
            if (null == cardlist || cardlist.Count < 1)
            {
                Stop();
                return;                
            }

            GameObject go = m_expController.GetObjById(cardlist[m_point.CardIndex]);
            if (null != go)
            {
                CardMesh mesh = go.GetComponent<CardMesh>();
                if (null != mesh)
                {
                    mesh.RotateCardFromBackToFront(m_point.RatateSpeed);
                }
            }
            // Stop runs whether or not a card was found and flipped.
            Stop();
        }
    }
}
