/*
 * Runs one of two load steps chosen by PrefabType. ANguide calls the Lua function
 * GuideManager.Call with the attacker's PrefabName and ends the step. Resources loads the prefab
 * at PrefabPath through EffectManager and places it by a UITable anchor row or by fixed
 * coordinates, ending the step inside the load callback. IsValid applies the same attacker, anchor
 * and Index checks before the base check.
 */
using UnityEngine;
using ExpressionController;

namespace ExpressionController
{
    public class LoadPrefabPointController : BasePointController
    {
        private LoadPrefabPoint m_point;
        /// <summary>
        /// Object returned by EffectManager.Load, renamed after Index once loading is requested.
        /// </summary>
        private GameObject m_goPrefab;
        /// <summary>
        /// UI object found at the anchor row's player path in Execute, and read later by the load
        /// callback.
        /// </summary>
        private GameObject m_anchor;
        /// <summary>
        /// True when the anchor row has a player UI path. Without it, the callback ignores the
        /// anchor and uses the fixed PosX, PosY and PosZ world position.
        /// </summary>
        private bool m_isValidTbData;

        public LoadPrefabPointController(BasePoint _data, BaseExpressionController _expController, BaseLineController _controller)
        : base(_data, _expController, _controller)
        {
            m_point = (LoadPrefabPoint)m_data;
        }

        public override bool IsValid()
        {
            // The guide type needs only the attacker's attribute, which supplies the name passed
            // to Lua.
            if (m_point.PrefabType == (int)eLoadPrefabType.ANguide)
            {
                uint attacker = m_expController.GetAttacker();
                CommandAttribute attrPlayer = m_expController.GetParameter(attacker);
                if (null == attrPlayer) {
                    return false;
                }
                return base.IsValid();
            }
            else
            {

                if (!string.IsNullOrEmpty(m_point.AnchorName))
                {
                    // AnchorName is parsed as a uint row id. An unknown row logs the name and
                    // fails the step.
                    UITable tb = UITable.Get(System.Convert.ToUInt32(m_point.AnchorName));
                    if (null == tb)
                    {
                        Debug.LogError(m_point.AnchorName);
                        return false;
                    }

                    // The anchor object must already exist only when the prefab will be attached
                    // under it.
                    if (!string.IsNullOrEmpty(tb.m_sPlayerUIPath) && m_point.IsFollowAnchor)
                    {
                        if (null == GameObject.Find(tb.m_sPlayerUIPath))
                        {
                            Debug.LogError(m_point.AnchorName);
                            return false;
                        }

                    }

                }

                // An empty Index fails here, matching the stop in Execute.
                if (string.IsNullOrEmpty(m_point.Index))
                {
                    return false;
                }

            }
            
            return base.IsValid();
        }

        protected override void Execute()
        {
            if (m_point.PrefabType == (int)eLoadPrefabType.ANguide)
            {

                uint attacker = m_expController.GetAttacker();
                CommandAttribute attrPlayer = m_expController.GetParameter(attacker);
                if (null != attrPlayer) {
                    LuaInterface.LuaTable mgr = Singleton<LuaManager>.GetInstance().GetLuaTable("GuideManager", true);
                    Singleton<LuaManager>.GetInstance().CallFunction("GuideManager.Call", mgr, attrPlayer.PrefabName, null);
                }
                Stop();

            } else if (m_point.PrefabType == (int)eLoadPrefabType.Resources) {
                // Reset on every run so that a previous anchor row does not carry over.
                m_isValidTbData = false;

                UITable tb = null;
                if (!string.IsNullOrEmpty(m_point.AnchorName))
                {
                    tb = UITable.Get(System.Convert.ToUInt32(m_point.AnchorName));
                    if (null == tb)
                    {
                        Stop();
                        return;
                    }

                    if (!string.IsNullOrEmpty(tb.m_sPlayerUIPath))
                    {
                        m_isValidTbData = true;
                    }

                    // The anchor object is looked up whenever the row has a UI path; it is required only when the prefab follows it.
                    if (!string.IsNullOrEmpty(tb.m_sPlayerUIPath))
                    {
                        // A missing anchor is tolerated when the prefab does not follow it; the
                        // callback then uses the fixed position.
                        m_anchor = GameObject.Find(tb.m_sPlayerUIPath);
                        if (null == m_anchor && m_point.IsFollowAnchor)
                        {
                            Debug.LogError("not found anchor");
                            Stop();
                            return;
                        }
                    }

                }

                if (string.IsNullOrEmpty(m_point.Index))
                {
                    Stop();
                    return;
                }

                m_goPrefab = SingletonComponent<EffectManager>.GetInstance().Load(null, m_point.PrefabPath, m_point.PrefabPath, (GameObject obj) =>
                {
                    // The loaded object's parent is placed in one of four ways. With no UI path,
                    // it goes to the fixed world position. When it follows the anchor, it becomes
                    // the anchor's child with the position as a local offset, so (0, 50, 0) sits
                    // 50 units along the anchor's local y. With the anchor not found, it goes to
                    // the fixed world position. Otherwise it goes to the anchor's world position.
                    if (!m_isValidTbData)
                    {
                        obj.transform.parent.position = new Vector3(m_point.PosX, m_point.PosY, m_point.PosZ);
                    }
                    else if (m_point.IsFollowAnchor)
                    {
                        obj.transform.parent.SetParent(m_anchor.transform);
                        obj.transform.parent.localPosition = new Vector3(m_point.PosX, m_point.PosY, m_point.PosZ);                      
                    }
                    else if (null == m_anchor)
                    {
                        obj.transform.parent.position = new Vector3(m_point.PosX, m_point.PosY, m_point.PosZ);
                    }
                    else
                    {
                        obj.transform.parent.position = m_anchor.transform.position;
                    }

                    obj.transform.parent.localScale = Vector3.one;
                    obj.transform.parent.rotation = Quaternion.identity;

                    // The step ends as soon as the prefab is placed, not when any animation on it
                    // finishes.
                    Stop();
                });
                m_goPrefab.name = m_point.Index;
            }
            
            
        }
    }
}
