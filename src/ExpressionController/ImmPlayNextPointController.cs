/*
 * Starts the next queued expression through ExpCommand.PlayNext, sets m_isPlayNextExpression on
 * the current expression controller, and ends this step in the same call.
 */
using UnityEngine;
using ExpressionController;


namespace ExpressionController
{
    public class ImmPlayNextPointController : BasePointController
    {
        private ImmPlayNextPoint m_point;

        public ImmPlayNextPointController(BasePoint _data, BaseExpressionController _expController, BaseLineController _controller)
        : base(_data, _expController, _controller)
        {
            m_point = (ImmPlayNextPoint)m_data;
        }

        protected override void Execute()
        {
            SingletonComponent<ExpCommand>.GetInstance().PlayNext();

            m_expController.m_isPlayNextExpression = true;
            Stop();
        }
    }
}
