/*
 * Flies a UI effect prefab from the attacker's MoveFrom point to its MoveTo point over Duration
 * with a DOTween DOMove, and stops the point when the move completes. IsStopLine ends the line
 * when no Prefab is set, and Destory removes the effect.
 */
using UnityEngine;
using DG.Tweening;

namespace ExpressionController
{
    public class Effect2To3PointController : BasePointController
    {
        private Effect2To3Point m_point;

        private GameObject m_goEffect;

        public Effect2To3PointController(BasePoint _data, BaseExpressionController _expController, BaseLineController _controller)
            : base(_data, _expController, _controller)
        {
            m_point = (Effect2To3Point)m_data;
        }

        public override bool IsStopLine()
        {
            if (string.IsNullOrEmpty(m_point.Prefab))
            {
                return true;
            }
            return base.IsStopLine();
        }

        protected override void Execute()
        {
            var param = m_expController.GetParameter(m_expController.GetAttacker());
            _loadUIEffect(param.MoveFrom, param.MoveTo);
        }

        public override void Destory()
        {
            if (null != m_goEffect)
            {
                GameObject.Destroy(m_goEffect);
                m_goEffect = null;
            }
        }

        private void _loadUIEffect(Vector3 _vStart, Vector3 _vEnd)
        {
            m_goEffect = SingletonComponent<EffectManager>.GetInstance().Load(null, m_point.Prefab,
                      m_point.Prefab, (GameObject obj) =>
                      {
                          m_goEffect.transform.SetParent(UIRoot.GetFrontViewLayer());
                          // MoveFrom is taken as a world point and converted into the local space
                          // of the front view layer.
                          m_goEffect.transform.localPosition = UIRoot.GetFrontViewLayer().InverseTransformPoint(_vStart);
                          m_goEffect.transform.localRotation = Quaternion.identity;
                          m_goEffect.transform.localScale = Vector3.one;                          

                          // MoveTo is projected to screen pixels by the scene camera and then
                          // unprojected by the front UI camera; the screen z, the depth from the
                          // scene camera, becomes the distance the UI camera uses.
                          Vector3 _vTo = UIRoot.m_uiFrontCamera.ScreenToWorldPoint(Chronicle.CameraMgr.Instance.SceneCamera.WorldToScreenPoint(_vEnd));
                          m_goEffect.transform.DOMove(_vTo, m_point.Duration).onComplete = Stop;
                      });
            m_goEffect.name = m_point.Prefab;
        }
    }
}
