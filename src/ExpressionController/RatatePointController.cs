/*
 * Turns one unit about the Y axis to face another and records a Y angle for
 * ResetRatatePointController. The From side picks the main unit when FromIsPlayer is set and
 * otherwise the enemy at FromTargetIndex. The To side is chosen the same way, so both may resolve
 * to the same unit.
 */
using UnityEngine;

namespace ExpressionController
{
	public class	RatatePointController : BasePointController
	{
		private	RatatePoint	m_point						= null;

		public	RatatePointController( BasePoint _data, BaseExpressionController _expController, BaseLineController _controller ) : base(_data, _expController, _controller)
		{
			this.m_point = this.m_data as RatatePoint;
		}	

        public override bool IsValid()
        {
            uint attacker = this.m_point.FromIsPlayer ? this.m_expController.GetAttacker() : this.m_expController.GetEnemy(this.m_point.FromTargetIndex);
            uint defender = this.m_point.ToIsPlayer ? this.m_expController.GetAttacker() : this.m_expController.GetEnemy(this.m_point.ToTargetIndex);

            GameObject target1 = this.m_expController.GetObjById(attacker);
            GameObject target2 = this.m_expController.GetObjById(defender);

            if (null == target1 || null == target2)
            {
                return false;
            }

            return base.IsValid();
        }
        protected override void	Execute()
        {
            uint attacker = this.m_point.FromIsPlayer ? this.m_expController.GetAttacker() : this.m_expController.GetEnemy(this.m_point.FromTargetIndex);
            uint defender = this.m_point.ToIsPlayer ? this.m_expController.GetAttacker() : this.m_expController.GetEnemy(this.m_point.ToTargetIndex);

            GameObject target1 = this.m_expController.GetObjById(attacker);
            GameObject target2 = this.m_expController.GetObjById(defender);

            if (null == target1 || null == target2)
            {
                this.Stop();
            }
            else
            {
                // Reuses the unit's TweenYRatate component or adds one, so later rotations share
                // it.
                TweenYRatate ratate = target1.GetComponent<TweenYRatate>();
                if (null == ratate)
                {
                    ratate = target1.AddComponent<TweenYRatate>();
                }
                // The value that InterRotYToByTime returns is kept on the shared expression
                // controller. It is one field, so each later run overwrites it, and
                // ResetRatatePointController turns back to whatever was stored last. Stop runs
                // when the rotation finishes.
                this.m_expController.m_originEulerAnglesY = ratate.InterRotYToByTime(target2, this.m_point.RatateSpeed, this.Stop);
            }
        }
    }
}
