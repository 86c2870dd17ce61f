/*
 * Triggers death handling on one card, chosen by CardIndex from the card list of the attacker or
 * of the enemy at TargetIndex, by calling DoDead on its DeadComponent with the card's transform.
 * The step then ends at once. IsValid rejects the step when the attribute, the index, the card
 * object or its DeadComponent is missing; Execute repeats these checks and quietly skips the call
 * instead.
 */
using System.Collections.Generic;
using UnityEngine;
using ExpressionController;


namespace ExpressionController
{
    public class MonsterDeadPointController : BasePointController
    {
        private MonsterDeadPoint m_point;

        public MonsterDeadPointController(BasePoint _data, BaseExpressionController _expController, BaseLineController _controller)
        : base(_data, _expController, _controller)
        {
            m_point = (MonsterDeadPoint)m_data;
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
            // CardIndex must be below the list count, so with 2 cards index 1 passes and index 2
            // fails.
            if (m_point.CardIndex >= cardlist.Count)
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


            DeadComponent comp = go.GetComponent<DeadComponent>();
            if (null == comp)
                return false;

            return base.IsValid();
        }

        protected override void Execute()
        {
            uint uid = m_point.IsPlayer ?
                m_expController.GetAttacker() : m_expController.GetEnemy(m_point.TargetIndex);

            CommandAttribute attr = m_expController.GetParameter(uid);
            if (attr != null)
            {
                List<uint> cardlist = attr.Cards;
                if (m_point.CardIndex < cardlist.Count)
                {
                    GameObject go = m_expController.GetObjById(cardlist[m_point.CardIndex]);
                    if (null != go)
                    {
                        DeadComponent comp = go.GetComponent<DeadComponent>();
                        if (null != comp)
                            comp.DoDead(go.transform);
                    }
                }
            }

            // Stop runs whether or not DoDead was called, so this step never waits for anything
            // DoDead starts.
            Stop();
        }       
    }
}
