/*
 * Moves a chosen unit to its checkpoint slot at the fixed Speed from the point data, walking the
 * slot's child markers in order when it has any. _getTo finds the slot and refills the m_listTo
 * queue with the slot's children, and both IsValid and Execute call it. Execute then does one of
 * two things. It either starts _move, which chains one tween per marker by passing itself as the
 * callback, or runs one tween to the slot that calls Stop on completion.
 */
using DG.Tweening;
using LuaInterface;
using UnityEngine;

namespace ExpressionController
{
	public class	MovePointController : BasePointController
	{
		private	MovePoint	m_point				= null;
		/// <summary>
		/// Child markers still to visit, in child order; _move dequeues one per leg.
		/// </summary>
		private System.Collections.Generic.Queue<GameObject> m_listTo = new System.Collections.Generic.Queue<GameObject>();
		public	MovePointController( BasePoint _data, BaseExpressionController _expController, BaseLineController _controller ) : base(_data, _expController, _controller)
		{
			this.m_point = this.m_data as MovePoint;
		}	

		public override bool IsValid()
		{
            uint attacker = this.m_point.IsPlayer ? this.m_expController.GetAttacker() : this.m_expController.GetEnemy(this.m_point.TargetIndex);
            GameObject target = this.m_expController.GetObjById(attacker);
            var toTarget = this._getTo();

			if (null == target || null == toTarget)
			{
				return false;
			}

			return base.IsValid();
		}
        protected override void	Execute()
        {   
            uint attacker = this.m_point.IsPlayer ? this.m_expController.GetAttacker() : this.m_expController.GetEnemy(this.m_point.TargetIndex);
            GameObject target = this.m_expController.GetObjById(attacker);
            var toTarget = this._getTo();
            
            if (null == target || null == toTarget)
            {
                this.Stop();
            }
            else if(m_listTo.Count > 0)
            {
                this._move();
            }
            else
            {
                TweenMove tweenMove1 = target.GetComponent<TweenMove>();
                if (null == tweenMove1)
                {
                    tweenMove1 = target.AddComponent<TweenMove>();
                }
                // The end point is the slot's position as it is, with no model-scale offset, and
                // the speed comes straight from the point.
                tweenMove1.InterMove(target.transform.position, toTarget.transform.position, this.m_point.Speed, this.Stop, this.m_point.Curve);
            }
        }
        /// <summary>
        /// Returns null when the unit has no parameter, because the slot path needs its CheckPoint.
        /// Player points look under Point_1 and others under Point_2. If the slot is missing,
        /// Display/3 is returned and the queue keeps its earlier contents; otherwise the queue is
        /// cleared and refilled with the slot's direct children.
        /// </summary>
        private GameObject _getTo()
        {
            uint attacker = this.m_point.IsPlayer ? this.m_expController.GetAttacker() : this.m_expController.GetEnemy(this.m_point.TargetIndex);
            if (null == this.m_expController.GetParameter(attacker))
            {
                return null;
            }
            GameObject toTarget = null;
            if (this.m_point.IsPlayer)
            {
                toTarget = GameObject.Find("Point_1/" + this.m_expController.GetParameter(attacker).CheckPoint.ToString() + "/_HeroPosition");
            }
            else
            {
                toTarget = GameObject.Find("Point_2/" + this.m_expController.GetParameter(attacker).CheckPoint.ToString() + "/_HeroPosition");
            }
            if (toTarget == null)
            {
                toTarget = GameObject.Find("Display/3");
            }
            else
            {
                m_listTo.Clear();
                if (toTarget.transform.childCount > 0)
                {
                    for (int i = 0; i < toTarget.transform.childCount; i++)
                    {
                        m_listTo.Enqueue(toTarget.transform.GetChild(i).gameObject);
                    }
                }
            }
            return toTarget;
        }
        /// <summary>
        /// Each call tweens from the unit's current position to the next dequeued marker at Speed
        /// and names itself as the callback. Once the queue is empty, it stores CheckPoint in the
        /// Character's CheckPointIndex and stops the point.
        /// </summary>
        private void _move()
        {
            uint attacker = this.m_point.IsPlayer ? this.m_expController.GetAttacker() : this.m_expController.GetEnemy(this.m_point.TargetIndex);
            GameObject target = this.m_expController.GetObjById(attacker);
            if (m_listTo.Count > 0)
            {
                var toTarget = m_listTo.Dequeue();
                TweenMove tweenMove1 = target.GetComponent<TweenMove>();
                if (null == tweenMove1)
                {
                    tweenMove1 = target.AddComponent<TweenMove>();
                }
                tweenMove1.InterMove(target.transform.position, toTarget.transform.position, this.m_point.Speed, this._move, this.m_point.Curve);
            }
            else
            {
                Character character = target.GetComponent<Character>();
                character.CheckPointIndex = this.m_expController.GetParameter(attacker).CheckPoint;
                this.Stop();
            }
        }
    }
}
