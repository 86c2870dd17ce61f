/*
 * Flips the card of the enemy at TargetIndex from back to front at the step's rotation speed, then
 * ends the step at once without waiting for the flip. IsValid requires the enemy object and its
 * CardMesh, and Execute checks both again before flipping.
 */
using UnityEngine;
using ExpressionController;


namespace ExpressionController
{
    public class EnemyCardFloopPointController : BasePointController
    {
        private EnemyCardFloopPoint m_point;

        public EnemyCardFloopPointController(BasePoint _data, BaseExpressionController _expController, BaseLineController _controller)
        : base(_data, _expController, _controller)
        {
            m_point = (EnemyCardFloopPoint)m_data;
        }

        public override bool IsValid()
        {
            GameObject go = m_expController.GetObjById(m_expController.GetEnemy(m_point.TargetIndex));
            if (null == go)
            {
                return false;
            }

            CardMesh mesh = go.GetComponent<CardMesh>();
            if (null == mesh)
            {
                return false;
            }
            return base.IsValid();
        }

        protected override void Execute()
        {
            GameObject go = m_expController.GetObjById(m_expController.GetEnemy(m_point.TargetIndex));
            if (null != go)
            {
                CardMesh mesh = go.GetComponent<CardMesh>();
                if (null != mesh)
                {
                    mesh.RotateCardFromBackToFront(m_point.RatateSpeed);
                }
            }
            // Stop runs even when the object or mesh is missing, so the line moves on in every
            // case.
            Stop();
        }           
    }
}
