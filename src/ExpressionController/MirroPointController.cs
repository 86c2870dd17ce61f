/*
 * Sets the local scale of the attacker, or of the enemy at TargetIndex, to the step's X, Y and Z,
 * then ends the step at once. IsValid rejects the step when that object is missing.
 */
using UnityEngine;
using ExpressionController;


namespace ExpressionController
{
    public class MirroPointController : BasePointController
    {
        private MirroPoint m_point;

        public MirroPointController(BasePoint _data, BaseExpressionController _expController, BaseLineController _controller)
        : base(_data, _expController, _controller)
        {
            m_point = (MirroPoint)m_data;
        }

        public override bool IsValid()
        {
            uint uid = m_point.IsPlayer ? 			
                m_expController.GetAttacker() : m_expController.GetEnemy(m_point.TargetIndex);

            GameObject go = m_expController.GetObjById(uid);
            if (null == go)
            {
                return false;
            }
            return base.IsValid();
        }

        protected override void Execute()
        {
            uint uid = m_point.IsPlayer ? 
                m_expController.GetAttacker() : m_expController.GetEnemy(m_point.TargetIndex);

            GameObject go = m_expController.GetObjById(uid);
            if (null != go)
            {
                // The values replace the current scale rather than multiplying it, so (-1, 1, 1)
                // mirrors the object along its local x axis.
                go.transform.localScale = new Vector3(m_point.X, m_point.Y, m_point.Z);
            }
            // Stop runs even when the object was not found.
            Stop();
        }
    }
}
