/*
 * Stops every buff expression recorded on the chosen character's Character component and then
 * empties its buff table. IsValid requires both the object and that component, and Execute relies
 * on them without checking again.
 */
using UnityEngine;
using System.Collections.Generic;


namespace ExpressionController
{
    public class ClearBuffPointController : BasePointController
    {
        private ClearBuffPoint m_point;

        public ClearBuffPointController(BasePoint _data, BaseExpressionController _expController, BaseLineController _controller)
            : base(_data, _expController, _controller)
        {
            m_point = (ClearBuffPoint)m_data;
        }

        public override bool IsValid()
        {
            uint _charId = m_point.IsPlayer ? m_expController.GetAttacker() : m_expController.GetEnemy(m_point.TargetIndex);
            GameObject _go = m_expController.GetObjById(_charId);
            if (null == _go)
            {
                return false;
            }
            Character _c = _go.GetComponent<Character>();
            if (null == _c)
            {
                return false;
            }

            return base.IsValid();
        }



        protected override void Execute()
        {
            uint _charId = m_point.IsPlayer ? m_expController.GetAttacker() : m_expController.GetEnemy(m_point.TargetIndex);
            GameObject _go = m_expController.GetObjById(_charId);

            Character _c = _go.GetComponent<Character>();
            // Each value in DicBuffs is an id passed to ExpressionManager.Stop; the dictionary is
            // cleared only after the loop because changing it while enumerating would throw.
            foreach (KeyValuePair<string, int> item in _c.DicBuffs)
            {
                SingletonComponent<ExpressionManager>.GetInstance().Stop(item.Value);
            }
            _c.DicBuffs.Clear();
        
            Stop();
        }

    }
}
