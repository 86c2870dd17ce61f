/*
 * Starts a camera shake through CameraMgr with the point's Duration, Force and Rate, then stops
 * the point straight away, leaving the shake's length to CameraMgr.
 */
using UnityEngine;

namespace ExpressionController
{
    //抖动镜头Point控件
    public class CameraShakerPointController : BasePointController
    {
        //抖动镜头Point 数据
        private CameraShakerPoint m_point = null;

        public CameraShakerPointController(BasePoint _data, BaseExpressionController _expController, BaseLineController _controller)
            : base(_data, _expController, _controller)
        {
            m_point = (CameraShakerPoint)m_data;
        }

        protected override void Execute()
        {
            Chronicle.CameraMgr.Instance.ShowShaker(m_point.Duration, m_point.Force, m_point.Rate);
            Stop();
        }
    }
}
