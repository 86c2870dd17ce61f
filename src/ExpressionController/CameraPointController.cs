/*
 * Calls the Lua function GameShowMode.PlayWinCameraAnim through LuaManager and ends the point in
 * the same call, not when that animation ends.
 */
using UnityEngine;

namespace ExpressionController
{
    //镜头动画Point控件
    public class CameraPointController : BasePointController
    {
        //镜头动画Point 数据
        private CameraPoint m_point = null;

        public CameraPointController(BasePoint _data, BaseExpressionController _expController, BaseLineController _controller)
            : base(_data, _expController, _controller)
        {
            m_point = (CameraPoint)m_data;
        }
        //摄像机动画
        protected override void Execute()
        {
            Singleton<LuaManager>.GetInstance().CallFunction("GameShowMode.PlayWinCameraAnim");
            Stop();
        }
    }
}
