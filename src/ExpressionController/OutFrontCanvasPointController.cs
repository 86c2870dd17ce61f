/*
 * Moves UI objects from the front view layer under other UI parents, pairing them by position in
 * two '#'-separated lists of UITable ids. m_uiParentName names the parents, found with
 * GameObject.Find on each row's path. UiName names the objects, found under
 * UIRoot.GetFrontViewLayer(). IsValid builds both lists, logging any path it cannot find, and
 * accepts only when both are non-empty and equal in length. Execute builds them again without
 * logging and reparents item i under parent i.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ExpressionController
{
    public class OutFrontCanvasPointController : BasePointController
    {
        private OutFrontCanvasPoint m_point = null;

        public OutFrontCanvasPointController(BasePoint _data, BaseExpressionController _expController, BaseLineController _controller) : base(_data, _expController, _controller)
        {
            this.m_point = this.m_data as OutFrontCanvasPoint;
        }

        public override bool IsValid()
        {
            // Each piece must be a number, since Convert.ToUInt32 throws on anything else,
            // including an empty piece. Ids without a table row, or whose object is not found, are
            // skipped; e.g. "101#102" yields at most two parents.
            string[] sss = m_point.m_uiParentName.Split('#');
            List<GameObject> uiPatents = new List<GameObject>();
            for (int i = 0; i < sss.Length; i++)
            {
                var tableData = UITable.Get(System.Convert.ToUInt32(sss[i]));
                if (null != tableData)
                {
                    GameObject uiParent = GameObject.Find(tableData.m_sPlayerUIPath);
                    if (null != uiParent)
                    {
                        uiPatents.Add(uiParent);
                    }
                    else
                    {
                        Debug.LogError("ui canvas 没有找到ui " + tableData.m_sPlayerUIPath);
                    }
                }
            }

            if (uiPatents.Count < 1)
            {
                return false;
            }


            string[] uiPath = m_point.UiName.Split('#');
            List<Transform> uis = new List<Transform>();

            for (int i = 0; i < uiPath.Length; i++)
            {
                var tableData = UITable.Get(System.Convert.ToUInt32(uiPath[i]));
                if (null != tableData)
                {
                    // Transform.Find searches only under the front layer, so an object already
                    // moved out of it by an earlier run is not found.
                    Transform ui = UIRoot.GetFrontViewLayer().Find(tableData.m_sPlayerUIPath);
                    if (null != ui)
                    {
                        uis.Add(ui);
                    }
                    else
                    {
                        Debug.LogError("front canvas 没有找到ui " + tableData.m_sPlayerUIPath);
                    }

                }
            }

            if (uis.Count < 1)
            {
                return false;
            }

            if (uis.Count != uiPatents.Count)
            {//两者数量必需对应
                return false;
            }

            return base.IsValid();
        }

        protected override void Execute()
        {
            string[] sss = m_point.m_uiParentName.Split('#');
            List<GameObject> uiPatents = new List<GameObject>();
            for (int i = 0; i < sss.Length; i++)
            {
                var tableData = UITable.Get(System.Convert.ToUInt32(sss[i]));
                if (null != tableData)
                {
                    GameObject uiParent = GameObject.Find(tableData.m_sPlayerUIPath);
                    if (null != uiParent)
                    {
                        uiPatents.Add(uiParent);
                    }
                }
            }


            string[] uiPath = m_point.UiName.Split('#');
            List<Transform> uis = new List<Transform>();

            for (int i = 0; i < uiPath.Length; i++)
            {
                var tableData = UITable.Get(System.Convert.ToUInt32(uiPath[i]));
                if (null != tableData)
                {
                    Transform ui = UIRoot.GetFrontViewLayer().Find(tableData.m_sPlayerUIPath);
                    if (null != ui)
                    {
                        uis.Add(ui);
                    }
                }
            }

            // Checked again because scene objects can change between IsValid and Execute; a
            // mismatch ends the point with nothing moved.
            if (uis.Count != uiPatents.Count)
            {//两者数量必需对应
                this.Stop();
                return;
            }


            for (int i = 0; i < uiPatents.Count; i++)
            {
                // After reparenting, the local transform is reset so the object sits at the
                // parent's origin with unit scale and no rotation.
                uis[i].SetParent(uiPatents[i].transform);

                uis[i].localPosition = Vector3.zero;//现在fornt canvans 的中心点为canvas的中点
                uis[i].localScale = Vector3.one;
                uis[i].localRotation = Quaternion.identity;
            }

            this.Stop();
        }
    }
}
