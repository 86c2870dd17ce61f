/*
 * Either narrows the scene camera to render only the Character layer or has UIRoot restore the
 * culling mask.
 */
using Chronicle;
using UnityEngine;

namespace ExpressionController
{
	public class	SetCameraCullingMaskPointController : BasePointController
	{
		private	SetCameraCullingMaskPoint	m_point						= null;

		public	SetCameraCullingMaskPointController( BasePoint _data, BaseExpressionController _expController, BaseLineController _controller ) : base(_data, _expController, _controller)
		{
			this.m_point = this.m_data as SetCameraCullingMaskPoint;
		}	

		protected override void	Execute()
		{
			if (this.m_point.IsChangeCullingMask)
			{
                // GetMask turns the layer names into a bit mask, so every other layer drops out of
                // the scene camera's view.
                CameraMgr.Instance.SceneCamera.cullingMask = LayerMask.GetMask(new string[]
                {
				    "Character"
                });
			}
			else
			{
				UIRoot.ResetCullingMask();
			}
		}
	}
}
