/*
 * Moves a character under a named anchor transform inside the big hero's hierarchy and sets its
 * local offset, uniform scale and euler rotation. IsValid and Execute make the same three lookups:
 * the hero object by BigHero.s_BigHeroID, the character picked by IsPlayer or TargetIndex, and the
 * anchor found by the recursive FindChild. Execute calls Stop right after applying the transform,
 * so the point takes effect in a single step.
 */
using UnityEngine;

namespace ExpressionController
{
    public class ChangeHeroParentPointController : BasePointController
    {
        private ChangeHeroParentPoint m_point;

        public ChangeHeroParentPointController(BasePoint _data, BaseExpressionController _expController, BaseLineController _controller)
            : base(_data, _expController, _controller)
        {
            m_point = (ChangeHeroParentPoint)m_data;
        }

        public override bool IsValid()
        {
            GameObject _heroObj = m_expController.GetObjById((uint)BigHero.s_BigHeroID);
            if (null == _heroObj)
            {
                return false;
            }
            uint _charId = m_point.IsPlayer ? m_expController.GetAttacker() : m_expController.GetEnemy(m_point.TargetIndex);
            GameObject _go = m_expController.GetObjById(_charId);
            if (null == _go)
            {
                return false;
            }
            Transform _findTs = null;
            FindChild(_heroObj.transform, m_point.Anchor, ref _findTs);

            if (null == _findTs)
            {
                return false;
            }
            return base.IsValid();
        }

        protected override void Execute()
        {
            GameObject _heroObj = m_expController.GetObjById((uint)BigHero.s_BigHeroID);
            if (null == _heroObj)
            {
                Stop();
                return;
            }
            uint _charId = m_point.IsPlayer ? m_expController.GetAttacker() : m_expController.GetEnemy(m_point.TargetIndex);
            GameObject _go = m_expController.GetObjById(_charId);
            if (null == _go)
            {
                Stop();
                return;
            }
            Transform _findTs = null;
            FindChild(_heroObj.transform, m_point.Anchor, ref _findTs);

            if (null == _findTs)
            {
                Stop();
                return;
            }

            // SetParent keeps the world position by default, but the next three lines overwrite
            // local position, scale and rotation, so only the anchor-relative values count.
            _go.transform.SetParent(_findTs);

            _go.transform.localPosition = new Vector3(m_point.OffsetX, m_point.OffsetY, m_point.OffsetZ);

            _go.transform.localScale = new Vector3(m_point.Scale, m_point.Scale, m_point.Scale);

            _go.transform.localEulerAngles = new Vector3(m_point.RationX, m_point.RationY, m_point.RationZ);

            Stop();
        }

        /// <summary>
        /// Depth-first search that checks the node itself before its children, in child order, and
        /// returns on the first exact name match; when nothing matches, _anchor keeps the value the
        /// caller passed in.
        /// </summary>
        protected bool FindChild(Transform _ts, string _findName, ref Transform _anchor)
        {
            if (_ts.name.Equals(_findName))
            {
                _anchor = _ts;
                return true;
            }

            for (int i = 0; i < _ts.childCount; i++)
            {
                if (FindChild(_ts.GetChild(i), _findName, ref _anchor))
                {
                    return true;
                }
            }
            return false;
        }

    }
}
