/*
 * Moves one or more UI objects into UIRoot's front view layer while keeping their world position.
 * UiName holds UITable row ids separated by '#', and each row's player UI path is looked up in the
 * scene. IsValid requires at least one of these objects to exist; Execute reparents every one it
 * finds and then ends the step.
 */
using System.Collections.Generic;
using UnityEngine;
using ExpressionController;


namespace ExpressionController
{
    public class InFrontCanvasPointController : BasePointController
    {
        private InFrontCanvasPoint m_point;

        public InFrontCanvasPointController(BasePoint _data, BaseExpressionController _expController, BaseLineController _controller)
        : base(_data, _expController, _controller)
        {
            m_point = (InFrontCanvasPoint)m_data;
        }

        public override bool IsValid()
        {
            // A value like "12#15" gives two row ids. Each part goes through Convert.ToUInt32, so
            // an empty or non-numeric part throws.
            string[] indexArr = m_point.UiName.Split('#');            

            List<GameObject> listGo = new List<GameObject>();
            for (int i = 0; i < indexArr.Length; ++i)
            {
                UITable tableData = UITable.Get(System.Convert.ToUInt32(indexArr[i]));
                // Rows the table does not return, and paths with no scene object, are skipped
                // rather than failing the step.
                if (null != tableData)
                {                   
                    GameObject go = GameObject.Find(tableData.m_sPlayerUIPath);
                    if (null != go)
                    {                        
                        listGo.Add(go);
                    }
                }
            }

            if (listGo.Count < 1)
            {
                return false;
            }

            return base.IsValid();
        }

        protected override void Execute()
        {
            string[] indexArr = m_point.UiName.Split('#');
            List<GameObject> listGo = new List<GameObject>();
            for (int i = 0; i < indexArr.Length; ++i)
            {
                UITable tableData = UITable.Get(System.Convert.ToUInt32(indexArr[i]));
                if (null != tableData)
                {
                    GameObject go = GameObject.Find(tableData.m_sPlayerUIPath);
                    if (null != go)
                    {
                        listGo.Add(go);
                    }
                }
            }

            for (int i = 0; i < listGo.Count; ++i)
            {
                // The world position is read before SetParent and written back after it, so the
                // object stays in place on screen. Scale and rotation are reset to identity under
                // the new parent.
                Vector3 pos = listGo[i].transform.position;
                listGo[i].transform.SetParent(UIRoot.GetFrontViewLayer());
                listGo[i].transform.position = pos;
                listGo[i].transform.localScale = Vector3.one;
                listGo[i].transform.localRotation = Quaternion.identity; 
            }

            // The step ends as soon as the objects are moved.
            Stop();
        }
    }
}
