/*
 * Hides or shows a unit by moving it between the Character and Invisible layers with
 * ShiftLayer.SetLayer.
 */
using UnityEngine;

namespace ExpressionController
{
	public class	SetInvisiblePointController : BasePointController
	{
		private	SetInvisiblePoint	m_point						= null;

		public	SetInvisiblePointController( BasePoint _data, BaseExpressionController _expController, BaseLineController _controller ) : base(_data, _expController, _controller)
		{
			this.m_point = this.m_data as SetInvisiblePoint;
		}	

         public override bool IsValid()
        {
            // Non-player points always use the enemy at index 0; this point has no target index.
            uint attacker = this.m_point.IsPlayer ? this.m_expController.GetAttacker() : this.m_expController.GetEnemy(0);
            GameObject target = this.m_expController.GetObjById(attacker);
            if (null == target)
            {
                return false;
            }

            return base.IsValid();
        }
        protected override void	Execute()
        {
            uint attacker = this.m_point.IsPlayer ? this.m_expController.GetAttacker() : this.m_expController.GetEnemy(0);
            GameObject target = this.m_expController.GetObjById(attacker);
            if (this.m_point.IsVisible)
            {
                ShiftLayer.SetLayer(target, LayerMask.NameToLayer("Character"));
            }
            else
            {
                // A unit on Invisible is not drawn by a camera whose mask holds only Character, as
                // SetCameraCullingMaskPointController sets.
                ShiftLayer.SetLayer(target, LayerMask.NameToLayer("Invisible"));
            }
        }
    }
}
