/*
 * Moves a chosen unit to its checkpoint slot. It either goes straight to the slot or walks leg by
 * leg through the slot's child markers. IsValid and Execute both call _getTo, which finds the slot
 * object and, as a side effect, refills the m_listTo queue and the m_lisPos list from its
 * children. When children exist, Execute sums the path length, divides it by a time taken from the
 * map table or the point, and starts _move. _move chains tweens by passing itself as the
 * completion callback until the queue is empty; without children, a single tween runs to the slot
 * with Stop as its callback.
 */
using DG.Tweening;
using LuaInterface;
using UnityEngine;

namespace ExpressionController
{
	public class	MoveByTimePointController : BasePointController
	{
		/// <summary>
		/// Must hold a MoveByTimePoint; the as-cast gives null for any other point type.
		/// </summary>
		private	MoveByTimePoint	m_point				= null;
		/// <summary>
		/// Child markers of the slot still to visit, in child order; _move dequeues one per leg.
		/// </summary>
		private System.Collections.Generic.Queue<GameObject> m_listTo = new System.Collections.Generic.Queue<GameObject>();
        /// <summary>
        /// Positions of the same children, filled alongside m_listTo and used only to total the
        /// path length before the first leg.
        /// </summary>
        private System.Collections.Generic.List<Vector3> m_lisPos = new System.Collections.Generic.List<Vector3>();
        /// <summary>
        /// One shared speed for every leg of the child path, set in Execute before _move starts.
        /// </summary>
        private float m_speed;
        public	MoveByTimePointController( BasePoint _data, BaseExpressionController _expController, BaseLineController _controller ) : base(_data, _expController, _controller)
        {
			this.m_point = this.m_data as MoveByTimePoint;
		}	

        public override bool IsValid()
        {
            // Player points pick the controller's main unit and other points pick the enemy at
            // TargetIndex; every method here repeats this choice.
            uint attacker = this.m_point.IsPlayer ? this.m_expController.GetAttacker() : this.m_expController.GetEnemy(this.m_point.TargetIndex);
            GameObject target = this.m_expController.GetObjById(attacker);
            // Execute reads CheckPoint from this parameter and _getTo builds slot paths from it,
            // so a unit without one is rejected before _getTo runs.
            if (null == this.m_expController.GetParameter(attacker))
            {
                return false;
            }
            // Also called for its side effect of rebuilding the child queues; Execute rebuilds
            // them again.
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
            else
            {
                // A non-empty queue means the slot has child markers, so the unit walks them in
                // order instead of going straight to the slot.
                if (m_listTo.Count > 0)
                {
                    Vector3 currentPos = target.transform.position;

                    // The path starts at the unit's current position and adds each leg between
                    // consecutive markers; e.g. from (0,0,0) through (3,0,0) and (3,4,0) the total
                    // is 3 + 4 = 7.
                    float totalDis = 0;
                    for (int i = 0; i < m_lisPos.Count; i++)
                    {
                        totalDis += Mathf.Abs(Vector3.Distance(currentPos, m_lisPos[i]));

                        currentPos = m_lisPos[i];
                    }
                    // When the current map has a table row, it supplies the whole walk time per
                    // checkpoint; otherwise the point's TotalTime is used.
                    var tableData = MapTable.Get(TcgMapManager.GetInstance().CurrentSceneMapId);
                    if (tableData == null)
                    {
                        // With the example length 7 and TotalTime 2, every leg moves at speed 3.5.
                        m_speed = totalDis / m_point.TotalTime ;
                    }
                    else
                    {
                        // CheckPoint is 1-based here: checkpoint 1 reads element 0 of
                        // m_vsSlotMoveTime, and the entry goes through Convert.ToSingle.
                        m_speed = totalDis / System.Convert.ToSingle(tableData.m_vsSlotMoveTime[this.m_expController.GetParameter(attacker).CheckPoint - 1]);
                    }
                    // Starts only the first leg; the rest follow from _move's own callbacks.
                    _move();
                }
                else
                {
                    TweenMove tweenMove1 = target.GetComponent<TweenMove>();
                    if (null == tweenMove1)
                    {
                        tweenMove1 = target.AddComponent<TweenMove>();
                    }
                    // The speed is distance over TotalTime, so the move lasts about TotalTime
                    // whatever the distance; e.g. 6 units over 2 gives 3. The distance is measured
                    // before the model-scale offset below is added.
                    float disMove = Vector3.Distance(toTarget.transform.position, target.transform.position);
                    float speed = Mathf.Abs(disMove / m_point.TotalTime);
                    Vector3 targetPos = toTarget.transform.position;
                    CommandAttribute parameter = this.m_expController.GetParameter(attacker);
                    if (parameter.Tid != 0)
                    {
                        HeroTable tableData = HeroTable.Get(parameter.Tid);
                        if (tableData != null)
                        {
                            // The hero's model scale shifts the end point by scale minus one on X
                            // and Y; scales 1.2 and 1 give an offset of (0.2, 0, 0), and scales of
                            // exactly 1 leave it unchanged.
                            float offsetX = float.Parse(tableData.m_vsModelScale[0]) - 1;
                            float offsetY = float.Parse(tableData.m_vsModelScale[1]) - 1;
                            if (offsetX != 0 || offsetY != 0)
                            {
                                targetPos += new Vector3(offsetX, offsetY, 0);
                            }
                        }
                    }
                    // Stop ends the point only when this single tween completes.
                    tweenMove1.InterMove(target.transform.position, targetPos, speed, this.Stop, this.m_point.Curve);
                }
            }
        }
        /// <summary>
        /// Finds the slot under Point_1 for player points or under Point_2 otherwise, named by the
        /// unit's CheckPoint, e.g. Point_1/2/_HeroPosition for checkpoint 2. If the slot is
        /// missing, it returns the Display/3 object and leaves m_listTo and m_lisPos as they were.
        /// If the slot is found, it clears both and refills them from the slot's direct children in
        /// child order.
        /// </summary>
        private GameObject _getTo()
        {
            uint attacker = this.m_point.IsPlayer ? this.m_expController.GetAttacker() : this.m_expController.GetEnemy(this.m_point.TargetIndex);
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
                m_lisPos.Clear();
                if (toTarget.transform.childCount > 0)
                {
                    for (int i = 0; i < toTarget.transform.childCount; i++)
                    {
                        m_listTo.Enqueue(toTarget.transform.GetChild(i).gameObject);
                        m_lisPos.Add(toTarget.transform.GetChild(i).position);
                    }
                }
            }
            return toTarget;
        }

        /// <summary>
        /// Each call dequeues one marker and tweens the unit from where it now stands to that
        /// marker at m_speed, passing _move as the completion callback, so the legs run one after
        /// another. When the queue is empty, it records CheckPoint as the Character's
        /// CheckPointIndex and calls Stop; the single-tween path in Execute does not set that
        /// index.
        /// </summary>
        private void _move() {
            uint attacker = this.m_point.IsPlayer ? this.m_expController.GetAttacker() : this.m_expController.GetEnemy(this.m_point.TargetIndex);
            GameObject target = this.m_expController.GetObjById(attacker);
            if (m_listTo.Count > 0) {
                var toTarget = m_listTo.Dequeue();
                TweenMove tweenMove = target.GetComponent<TweenMove>();
                if (null == tweenMove)
                {
                    tweenMove = target.AddComponent<TweenMove>();
                }
                Vector3 targetPos = toTarget.transform.position;
                CommandAttribute parameter = this.m_expController.GetParameter(attacker);
                // Applies the same model-scale offset as the single-tween path, to each marker in
                // turn.
                if (parameter.Tid != 0)
                {
                    HeroTable tableData = HeroTable.Get(parameter.Tid);
                    if (tableData != null)
                    {
                        float offsetX = float.Parse(tableData.m_vsModelScale[0]) - 1;
                        float offsetY = float.Parse(tableData.m_vsModelScale[1]) - 1;
                        if (offsetX != 0 || offsetY != 0)
                        {
                            targetPos += new Vector3(offsetX, offsetY, 0);
                        }
                    }
                }
                tweenMove.InterMove(target.transform.position, targetPos, m_speed, _move, this.m_point.Curve);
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
