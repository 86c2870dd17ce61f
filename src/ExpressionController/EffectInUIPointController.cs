/*
 * Loads a UI effect for an expression step and removes it on teardown. When ExpressionManager's
 * editor flag is set, the effect is attached to the front view layer. Otherwise it is loaded under
 * the attacker's attribute TsParent. Its local position and scale are reset once loading
 * completes.
 */
using UnityEngine;

namespace ExpressionController
{
    public class EffectInUIPointController : BasePointController
    {
        private EffectInUIPoint m_point;
        private GameObject m_goEffect;

        public EffectInUIPointController(BasePoint _data, BaseExpressionController _expController, BaseLineController _controller)
            : base(_data, _expController, _controller) 
        {
            m_point = _data as EffectInUIPoint;
        }

        protected override void Execute()
        {
            if (SingletonComponent<ExpressionManager>.GetInstance().m_isEditor)
            {
                // The load callback sets the parent because this load passes no parent.
                m_goEffect = SingletonComponent<EffectManager>.GetInstance().Load(null, m_point.Prefab,m_point.Prefab, delegate (GameObject _obj) {
                    m_goEffect.transform.SetParent(UIRoot.GetFrontViewLayer());
                    m_goEffect.transform.localPosition = Vector3.zero;
                    m_goEffect.transform.localScale = Vector3.one;
                });
            }
            else
            {
                // Outside the editor the attacker's attributes supply the parent passed to Load,
                // so they must exist for this call.
                CommandAttribute attri = m_expController.GetParameter(m_expController.GetAttacker());
                m_goEffect = SingletonComponent<EffectManager>.GetInstance().Load(attri.TsParent, m_point.Prefab,m_point.Prefab, delegate (GameObject _obj) {
                    m_goEffect.transform.localPosition = Vector3.zero;
                    m_goEffect.transform.localScale = Vector3.one;
                });
            }
        }

        /// <summary>
        /// Destroys the effect and clears the field, so a repeat call does nothing.
        /// </summary>
        public override void Destory()
        {
            if (null != m_goEffect)
            {
                GameObject.Destroy(m_goEffect);
                m_goEffect = null;
            }
        }
    }
}
