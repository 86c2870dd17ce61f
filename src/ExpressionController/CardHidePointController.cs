/*
 * Shows or hides one card, chosen by CardIndex from the Cards list in the target's command
 * parameters; the target is the attacker when IsPlayer is set, otherwise the enemy at TargetIndex.
 */
using UnityEngine;

namespace ExpressionController
{
    //卡牌显示隐藏Point控件
    public class CardHidePointController : BasePointController
    {
        //卡牌显示隐藏Point 数据
        private CardHidePoint m_point = null;

        public CardHidePointController(BasePoint _data, BaseExpressionController _expController, BaseLineController _controller)
            : base(_data, _expController, _controller)
        {
            m_point = (CardHidePoint)m_data;
        }

        public override bool IsValid()
        {
            uint uID = m_point.IsPlayer ? m_expController.GetAttacker() : m_expController.GetEnemy(m_point.TargetIndex);
            CommandAttribute attr = m_expController.GetParameter(uID);
            if (attr == null)
            {
                return false;
            }
            var list = attr.Cards;
            // A CardIndex past the end of Cards is not checked any further and still passes;
            // Execute then changes nothing.
            if (m_point.CardIndex < list.Count)
            {
                GameObject cardObj = m_expController.GetObjById(list[m_point.CardIndex]);
                if (null == cardObj)
                {
                    return false;
                }
            }
            return base.IsValid();
        }

        public override bool IsStopLine()
        {
            // TargetIndex is compared with the enemy count even when IsPlayer is set; for example
            // with 2 enemies, TargetIndex 2 stops the line.
            if (m_point.TargetIndex >= m_expController.GetEnemyCount())
            {
                return true;
            }
            return base.IsStopLine();
        }

        protected override void Execute()
        {
            if (m_point.TargetIndex >= m_expController.GetEnemyCount())
            {
                // The same out-of-range case stops the whole expression through m_expController
                // instead of only this point.
                m_expController.Stop();
                return;
            }
            uint uID = m_point.IsPlayer ? m_expController.GetAttacker() : m_expController.GetEnemy(m_point.TargetIndex);
            CommandAttribute attr = m_expController.GetParameter(uID);
            if (attr != null)
            {
                var list = attr.Cards;
                if (m_point.CardIndex < list.Count)
                {
                    GameObject cardObj = m_expController.GetObjById(list[m_point.CardIndex]);
                    if (null != cardObj)
                    {
                        // IsShow true activates the card object, and false deactivates it.
                        cardObj.SetActive(m_point.IsShow);
                    }
                }
            }
            Stop();
        }
    }
}
