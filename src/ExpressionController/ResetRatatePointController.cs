/*
 * Turns the chosen unit about the Y axis back to the angle stored in m_originEulerAnglesY, at
 * RatateSpeed, and stops when the turn completes. It depends on a RatatePointController having run
 * earlier on the same expression controller. That is the only code here that writes the angle.
 */
using UnityEngine;

namespace ExpressionController
{
	public class	ResetRatatePointController : BasePointController
	{
		private	ResetRatatePoint	m_point						= null;

		public	ResetRatatePointController( BasePoint _data, BaseExpressionController _expController, BaseLineController _controller ) : base(_data, _expController, _controller)
		{
			this.m_point = this.m_data as ResetRatatePoint;
		}	

        public override bool IsValid()
        {
            uint attacker = this.m_point.IsPlayer ? this.m_expController.GetAttacker() : this.m_expController.GetEnemy(this.m_point.TargetIndex);
            GameObject target = this.m_expController.GetObjById(attacker);
            // Only the unit's scene object is checked; the stored angle is not.
            if (null == target)
            {
                return false;
            }

            return base.IsValid();
        }
        protected override void	Execute()
        {
            uint attacker = this.m_point.IsPlayer ? this.m_expController.GetAttacker() : this.m_expController.GetEnemy(this.m_point.TargetIndex);
            GameObject target = this.m_expController.GetObjById(attacker);

            if (null == target)
            {
                this.Stop();
            }
            else
            {
                TweenYRatate ratate = target.GetComponent<TweenYRatate>();
                if (null == ratate)
                {
                    ratate = target.AddComponent<TweenYRatate>();
                }
                ratate.InterRotYToByTime(this.m_expController.m_originEulerAnglesY, this.m_point.RatateSpeed, this.Stop);
            }
        }
    }
}
