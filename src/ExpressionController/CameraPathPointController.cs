/*
 * Moves the scene camera to the checkpoint stored in the attacker's command parameters and ends
 * the point in the same call, without waiting for the camera to arrive.
 */
using UnityEngine;

namespace ExpressionController
{
    //路径镜头Point控件
    public class CameraPathPointController : BasePointController
    {
        //路径镜头Point 数据
        private CameraPathPoint m_point = null;

        public CameraPathPointController(BasePoint _data, BaseExpressionController _expController, BaseLineController _controller)
            : base(_data, _expController, _controller)
        {
            m_point = (CameraPathPoint)m_data;
        }

        protected override void Execute()
        {
            Chronicle.CameraMgr.Instance.MoveCameraTo(m_expController.GetParameter(m_expController.GetAttacker()).CheckPoint); Stop();
        }
    }
}
