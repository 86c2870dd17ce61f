/*
 * Shows or hides a scene object by name through TcgMapManager's online scene object calls, then
 * stops immediately. IsValid rejects an empty name; Execute skips the call for one but still
 * stops.
 */
using UnityEngine;

namespace ExpressionController
{
	public class	SceneSetObjectVisiblePointController : BasePointController
	{
		private	SceneSetObjectVisiblePoint	m_point						= null;

		public	SceneSetObjectVisiblePointController( BasePoint _data, BaseExpressionController _expController, BaseLineController _controller ) : base(_data, _expController, _controller)
		{
			this.m_point = this.m_data as SceneSetObjectVisiblePoint;
		}	

        public override bool IsValid()
        {
            if (string.IsNullOrEmpty(this.m_point.GameObjectName))
            {
                return false;
            }

            return base.IsValid();
        }
        protected override void	Execute()
        {
            if (!string.IsNullOrEmpty(this.m_point.GameObjectName))
            {
                if (this.m_point.IsShow)
                {
                    TcgMapManager.GetInstance().ShowOnlineSceneObj(this.m_point.GameObjectName);
                }
                else
                {
                    TcgMapManager.GetInstance().HideOnlineSceneObj(this.m_point.GameObjectName);
                }
			}
			this.Stop();
		}
	}
}
