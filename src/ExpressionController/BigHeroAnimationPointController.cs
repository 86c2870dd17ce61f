/*
 * Plays a transition animation on the big hero's Character when the point's IsPlayer flag and the
 * attacker parameter's IsShowExpression differ. IsValid checks the parameter and that the object
 * for BigHero.s_BigHeroID exists with a Character. Execute repeats the parameter check at the
 * point's frame before playing AnimName on AnimLayerName.
 */
using Helper;
using ResData;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


namespace ExpressionController
{
    /// <summary>
    /// 4d动作（卡牌交换动作）
    /// </summary>
    public class BigHeroAnimationPointController : BasePointController
    {
        private BigHeroAnimationPoint m_point;

        public BigHeroAnimationPointController(BasePoint _data, BaseExpressionController _expController, BaseLineController _controller)
            : base(_data, _expController, _controller)
        {
            m_point = _data as BigHeroAnimationPoint;
        }

        public override bool IsValid()
        {
            //--- 必须是被交换的 而且checkBox没选中 才执行
            CommandAttribute attri = m_expController.GetParameter(m_expController.GetAttacker());
            if (attri == null)
            {
                return false;
            }

            // Rejects when IsPlayer equals IsShowExpression. For example, IsPlayer true with
            // IsShowExpression false passes, while both true is rejected.
            if ( (m_point.IsPlayer && attri.IsShowExpression) || (!m_point.IsPlayer && !attri.IsShowExpression) )
            {
                return false;
            }

            //--- 卡牌
            GameObject obj = m_expController.GetObjById((uint)BigHero.s_BigHeroID);
            if (null == obj)
            {
                return false;
            }

            if (null == obj.GetComponent<Character>())
            {
                return false;
            }

            return true;
        }

        protected override void Execute()
        {
            //--- 必须是被交换的 而且checkBox没选中 才执行
            CommandAttribute attri = m_expController.GetParameter(m_expController.GetAttacker());
            if (attri == null)
            {
                Stop();
                return;
            }

            if ((m_point.IsPlayer && attri.IsShowExpression) || (!m_point.IsPlayer && !attri.IsShowExpression))
            {
                Stop();
                return;
            }


            // A missing object or Character here only skips the animation; the point still stops.
            GameObject objCard = m_expController.GetObjById((uint)BigHero.s_BigHeroID);
            if (null != objCard)
            {
                Character character = objCard.GetComponent<Character>();
                if (null != character)
                {
                    //--- 播放那个动画
                    character.PlayTranAnim(m_point.AnimName, m_point.AnimLayerName);
                }
            }


            // Stop ends the point whether or not the animation started, so the line is not held
            // open.
            Stop();
        }

    }
}
