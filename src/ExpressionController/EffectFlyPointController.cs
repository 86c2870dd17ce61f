/*
 * Flies an effect from a source character to a target character and removes it when the flight
 * ends. The source is the attacker or the enemy at AttackIndex, and the target is the enemy at
 * TargetIndex. IsValid and Execute both require both objects. Once the effect is loaded, a tween
 * on it moves it either in UI space through screen positions or in world space, with Stop as the
 * completion callback. The overridden Stop destroys the effect before the base Stop runs, so
 * finishing the tween also removes the effect.
 */
using UnityEngine;

namespace ExpressionController
{
    public class EffectFlyPointController : BasePointController
    {
        /// <summary>
        /// Point data cast with "as"; it is null for another point type.
        /// </summary>
        private EffectFlyPoint m_point;
        private GameObject m_goEffect;

        public EffectFlyPointController(BasePoint _data, BaseExpressionController _expController, BaseLineController _controller) 
            : base(_data, _expController, _controller) 
        {
            m_point = _data as EffectFlyPoint;
        }

        /// <summary>
        /// Refuses the step unless both the source and the target object exist.
        /// </summary>
        public override bool IsValid()
        {
            uint gidAttacker = m_point.IsPlayer ? m_expController.GetAttacker() : m_expController.GetEnemy(m_point.AttackIndex);
            uint gidDefender = m_expController.GetEnemy(m_point.TargetIndex);
            GameObject goFrom = m_expController.GetObjById(gidAttacker);
            GameObject goTarget = m_expController.GetObjById(gidDefender);
            if (null == goFrom || null == goTarget)
            {
                return false;
            }
            return base.IsValid();
        }

        protected override void Execute()
        {
            uint gidAttacker = m_point.IsPlayer ? m_expController.GetAttacker() : m_expController.GetEnemy(m_point.AttackIndex);
            uint gidDefender = m_expController.GetEnemy(m_point.TargetIndex);
            GameObject goFrom = m_expController.GetObjById(gidAttacker);
            GameObject goTarget = m_expController.GetObjById(gidDefender);
            // The same lookup as IsValid, repeated because objects may vanish between the two
            // calls; a missing one calls Stop.
            if (null == goFrom || null == goTarget)
            {
                Stop();
                return;
            }

            Transform tsFromAnchor = goFrom.transform;
            Transform tsToAnchor = goTarget.transform;
            Character charaFrom = goFrom.GetComponent<Character>();
            Character charaTo = goTarget.GetComponent<Character>();
            // Typed anchors are used only when both ends are Characters; otherwise both ends fall
            // back to the root transforms.
            if (null != charaFrom && null != charaTo)
            {
                tsFromAnchor = charaFrom.GetGoByType((eCharacterAnchor)m_point.FromAnchor).transform;
                tsToAnchor = charaTo.GetGoByType((eCharacterAnchor)m_point.ToAnchor).transform;
            }

            m_goEffect = SingletonComponent<EffectManager>.GetInstance().Load(null, m_point.Prefab,m_point.Prefab, delegate (GameObject obj) {
                // UI flights convert both anchors to screen positions and tween the local
                // position; world flights tween the world position directly.
                if (m_point.IsUI)
                {
                    m_goEffect.transform.localPosition = m_expController.GetScreenPosition(tsFromAnchor.position);
                    m_goEffect.transform.eulerAngles = tsFromAnchor.eulerAngles;
                    // An existing tween component is reused so a prefab that already carries one
                    // is not given a second.
                    TweenLocal tween = m_goEffect.GetComponent<TweenLocal>();
                    if (null == tween)
                    {
                        tween = m_goEffect.AddComponent<TweenLocal>();
                    }
                    // The curve is passed only when Speed is 0, so a nonzero Speed always tweens
                    // with a null curve.
                    if (m_point.Speed != 0)
                    {
                        tween.InterV3(m_goEffect.transform.localPosition, m_expController.GetScreenPosition(tsToAnchor.position), m_point.Speed, Stop, null);
                    }
                    else
                    {
                        tween.InterV3(m_goEffect.transform.localPosition, m_expController.GetScreenPosition(tsToAnchor.position), m_point.Speed, Stop, m_point.Curve);
                    }
                }
                else
                {
                    m_goEffect.transform.position = tsFromAnchor.position;
                    TweenMove tween = m_goEffect.GetComponent<TweenMove>();
                    if (null == tween)
                    {
                        tween = m_goEffect.AddComponent<TweenMove>();
                    }
                    if (m_point.Speed != 0)
                    {
                        tween.InterV3(m_goEffect.transform.position, tsToAnchor.transform.position, m_point.Speed, Stop, null);
                    }
                    else
                    {
                        tween.InterV3(m_goEffect.transform.position, tsToAnchor.transform.position, m_point.Speed, Stop, m_point.Curve);
                    }
                }
            });
        }

        /// <summary>
        /// Removes the effect before the base Stop, so a tween end or an early exit both clear it;
        /// the field is not reset.
        /// </summary>
        public override void Stop()
        {
            if (null != m_goEffect)
            {
                GameObject.Destroy(m_goEffect);
            }
            base.Stop();
        }
    }
}
