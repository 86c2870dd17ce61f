/*
 * Detaches a character and places it on a scene anchor found by name, copying the anchor's
 * position and local rotation and applying a uniform Scale, then stops at once.
 */
using UnityEngine;

namespace ExpressionController
{
    public class ChangeHeroToCheckPointController : BasePointController
    {
        private ChangeHeroToCheckPoint m_point;

        public ChangeHeroToCheckPointController(BasePoint _data, BaseExpressionController _expController, BaseLineController _controller)
            : base(_data, _expController, _controller)
        {
            m_point = (ChangeHeroToCheckPoint)m_data;
        }

        public override bool IsValid()
        {
            uint _charId = m_point.IsPlayer ? m_expController.GetAttacker() : m_expController.GetEnemy(m_point.TargetIndex);
            GameObject _go = m_expController.GetObjById(_charId);
            if (null == _go)
            {
                return false;
            }

            return base.IsValid();
        }



        protected override void Execute()
        {
            uint _charId = m_point.IsPlayer ? m_expController.GetAttacker() : m_expController.GetEnemy(m_point.TargetIndex);
            GameObject _go = m_expController.GetObjById(_charId);
            if (null == _go)
            {
                Stop();
                return;
            }
            GameObject _findObj = null;
            // CheckPoint 0 uses the object Player1 for the player side and Player2 otherwise; any
            // other value builds a hierarchy path, so IsPlayer with CheckPoint 3 gives
            // Point_1/3/_HeroPosition.
            if (m_point.CheckPoint == 0)
            {
                string findName = "Player" + (m_point.IsPlayer ? 1 : 2);
                _findObj = GameObject.Find(findName);
                if (null == _findObj)
                {
                    Debug.LogError("not found anchor " + findName);
                }
            }
            else
            {
                _findObj = GameObject.Find("Point_" + (m_point.IsPlayer ? 1 : 2) + "/" + m_point.CheckPoint + "/_HeroPosition");
            }

            // A missing anchor ends the point without moving the character.
            if (null == _findObj)
            {

                Stop();
                return;
            }
            // After SetParent(null) the character's local values are world values, so the copied
            // localRotation is the anchor's rotation relative to the anchor's own parent.
            _go.transform.SetParent(null);
            _go.transform.position = _findObj.transform.position;
            _go.transform.localScale = new Vector3(m_point.Scale, m_point.Scale, m_point.Scale);
            _go.transform.localRotation = _findObj.transform.localRotation;
            Debug.LogError(_go.name + "  " + m_point.Scale);

            Stop();
        }

    }
}
