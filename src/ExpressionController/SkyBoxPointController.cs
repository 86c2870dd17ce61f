/*
 * Passes the point's show flag and speed to the SkyBoxManager singleton's InBattle and finishes at
 * once, with no validity checks of its own.
 */
using UnityEngine;
using ExpressionController;

namespace ExpressionController
{
    public class SkyBoxPointController : BasePointController
    {
        private SkyBoxPoint m_point;

        public SkyBoxPointController(BasePoint _data, BaseExpressionController _expController, BaseLineController _controller) : base(_data, _expController, _controller)
        {
            m_point = (SkyBoxPoint)m_data;
        }

        protected override void Execute()
        {
            SingletonComponent<SkyBoxManager>.GetInstance().InBattle(m_point.IsShow, m_point.Speed);
            Stop();

        }
    }

}
