/*
 * Shows or hides the attacker, or the enemy at TargetIndex, by setting its active state to IsShow,
 * then ends the step at once. IsValid rejects the step while that object cannot be found.
 */
using UnityEngine;
using ExpressionController;


namespace ExpressionController
{
    public class HidePointController : BasePointController
    {
        private HidePoint m_point;

        public HidePointController(BasePoint _data, BaseExpressionController _expController, BaseLineController _controller)
        : base(_data, _expController, _controller)
        {
            m_point = (HidePoint)m_data;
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
                // SetActive(false) also hides every child of the object and stops Update calls on
                // its components.
                go.SetActive(m_point.IsShow);
            }

            Stop();
        }      
    }
}
