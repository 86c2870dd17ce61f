/*
 * Destroys a scene object named by Index. Without IsFollowAnchor, the object is found by Index
 * alone. With IsFollowAnchor, it is found as a child under the player UI path of the UITable entry
 * given in AnchorName. IsValid and Execute share the same checks, and Execute stops the point
 * whether or not an object was found.
 */
using System;
using UnityEngine;
using ExpressionController;


namespace ExpressionController
{
    public class UnLoadPrefabPointController : BasePointController
    {
        private UnLoadPrefabPoint m_point;
        public UnLoadPrefabPointController(BasePoint _data, BaseExpressionController _expController, BaseLineController _controller) : base(_data, _expController, _controller)
        {
            m_point = (UnLoadPrefabPoint)_data;
        }

        public override bool IsValid()
        {
            if (!string.IsNullOrEmpty(m_point.AnchorName))
            {
                // AnchorName is parsed with Convert.ToUInt32, which throws for non-numeric text;
                // an unknown id yields no entry and rejects the point.
                UITable _cTable = UITable.Get(Convert.ToUInt32(m_point.AnchorName));
                if (_cTable == null)
                {
                    return false;
                }

                // Following an anchor requires a player UI path; the enemy path is never consulted
                // here.
                if (m_point.IsFollowAnchor && string.IsNullOrEmpty(_cTable.m_sPlayerUIPath))////是否跟随UI
                {
                    return false;
                }
            }
            if (string.IsNullOrEmpty(m_point.Index))
            {
                return false;
            }


            return base.IsValid();
        }

        protected override void Execute()
        {
            GameObject go = null;
            if (string.IsNullOrEmpty(m_point.Index))
            {
                Stop();
                return;
            }
            if (!string.IsNullOrEmpty(m_point.AnchorName))
            {
                UITable _cTable = UITable.Get(Convert.ToUInt32(m_point.AnchorName));
                if (_cTable == null)
                {
                    Stop();
                    return;
                }
                if (m_point.IsFollowAnchor)
                {
                    if (string.IsNullOrEmpty(_cTable.m_sPlayerUIPath))
                    {
                        Stop();
                        return;
                    }
                    // For example, player path "UIRoot/Canvas/Hand" with Index "Fx" searches for
                    // "UIRoot/Canvas/Hand/Fx".
                    go = GameObject.Find(_cTable.m_sPlayerUIPath + "/" + m_point.Index);
                }
                else
                {
                    // Without IsFollowAnchor, the anchor entry is only checked for existence and
                    // the search uses Index alone.
                    go = GameObject.Find(m_point.Index);
                }
            }
            else
            {
                go = GameObject.Find(m_point.Index);
            }
            GameObject.Destroy(go);
            Stop();
        }
    }

}
