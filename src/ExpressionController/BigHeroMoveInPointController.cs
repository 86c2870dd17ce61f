/*
 * Triggers the move-in of the object registered under BigHero.s_BigHeroID. IsValid reports the
 * point unusable unless that object exists and carries a Character. Execute repeats the lookup,
 * calls MoveObjIn on the Character when it is found, and finishes the point in the same call
 * without waiting for the move.
 */
using UnityEngine;

namespace ExpressionController
{
    //大英雄移入Point控件
    public class BigHeroMoveInPointController : BasePointController
    {
        //大英雄移入Point 数据
        private BigHeroMoveInPoint m_point = null;

        public BigHeroMoveInPointController(BasePoint _data, BaseExpressionController _expController, BaseLineController _controller)
            : base(_data, _expController, _controller)
        {
            // The cast requires the point data to be a BigHeroMoveInPoint; any other BasePoint
            // type throws InvalidCastException here.
            m_point = (BigHeroMoveInPoint)_data;
        }

        public override bool IsValid()
        {
            GameObject obj = m_expController.GetObjById((uint)BigHero.s_BigHeroID);
            if (null == obj)
            {
                return false;
            }
            Character character = obj.GetComponent<Character>();
            if (null == character)
            {
                return false;
            }

            return base.IsValid();
        }

        protected override void Execute()
        {
            GameObject obj = m_expController.GetObjById((uint)BigHero.s_BigHeroID);
            if (null != obj)
            {
                Character character = obj.GetComponent<Character>();
                if(null != character)
                {
                    character.MoveObjIn();
                }
            }
            Stop();
        }
    }
}
