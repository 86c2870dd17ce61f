/*
 * Runs a named child expression inside this point. Init looks it up through ExpressionManager and
 * starts a new BaseExpressionController with the parent's cameras, attacker, enemies, parameters
 * and id. Update then drives the child with frame deltas, and the child's finish callback stops
 * this point.
 */
using UnityEngine;


namespace ExpressionController
{
    public class CommandPointController : BasePointController
    {
        private CommandPoint m_point;

        private BaseExpressionController m_childController;

        private int m_oldFrame;

        public CommandPointController(BasePoint _data, BaseExpressionController _expController, BaseLineController _controller)
            : base(_data, _expController, _controller)
        {
            m_point = (CommandPoint)m_data;
        }

        public override void Init()
        {
            base.Init();
            if (string.IsNullOrEmpty(m_point.Commad))
            {
                return;
            }
            // The delta baseline starts at the point's own Time, so the child's first step is
            // measured from when this point becomes due.
            m_oldFrame = m_point.Time;
            Expression childExp = SingletonComponent<ExpressionManager>.GetInstance().onGet(m_point.Commad);
            if (childExp != null)
            {
                Log.LogXy("<color=#87CEEB> play child command " + childExp.Id + "   [" + Time.timeSinceLevelLoad + "]</color>");
                m_childController = new BaseExpressionController(childExp, m_expController.GetUICamera(), m_expController.Get3DCamera());
                m_childController.Play(m_expController.GetAttacker(),
                    m_expController.GetAllEnemy(),
                    m_expController.GetAllParameter(),
                    _finished, m_expController.m_id);
            }
        }

        public override void Update(int _frame)
        {
            // Replaces the base update: once the frame reaches Time and the point has not ended,
            // the child receives the frames elapsed since the last call, so Time 10 followed by
            // frames 10 and 13 forwards 0 and then 3.
            if (m_playMode != ePlayMode.eEnd && _frame >= m_data.Time)
            {
                m_playMode = ePlayMode.ePlay;
                _expressionUpdate(_frame - m_oldFrame);
                m_oldFrame = _frame;
            }
        }

        private void _expressionUpdate(int _frame)
        {
            if (m_childController != null)
            {
                m_childController.Update(_frame);
            }
        }

        private void _finished(int _id, bool _isPlayNext)
        {

            Log.LogXy("<color=#836FFF> command " + SingletonComponent<ExpressionManager>.GetInstance().onGet(m_point.Commad).Id + " play finished    [" + Time.timeSinceLevelLoad + "]</color>");
            Stop();

        }
    }
}
