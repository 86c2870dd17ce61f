/*
 * Moves the scene camera forward to frame an exchange between the attacker and its enemies. Both
 * IsStopLine and Execute collect the CheckPointIndex of the attacker's Character and of each enemy
 * object found; in editor mode the attacker's index is first forced to 1. IsStopLine asks the line
 * to stop when that list, the scene anchors or a known checkpoint span are missing. Execute sorts
 * the list, reads world positions from the anchors of the lowest and highest checkpoint, picks one
 * of six spans and its Camp_0N object, and drives CameraAdjust.DoFrontByTime with that span's
 * '#'-separated RateDis, Offset, Angle and Speed values; the point stops when the camera move
 * calls back.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ExpressionController
{
    //镜头前进Point控件
    public class CameraAdjustFrontPointController : BasePointController
    {
        //镜头前进Point 数据
        private CameraAdjustFrontPoint m_point = null;

        public CameraAdjustFrontPointController(BasePoint _data, BaseExpressionController _expController, BaseLineController _controller)
            : base(_data, _expController, _controller)
        {
            m_point = (CameraAdjustFrontPoint)m_data;
        }

        public override bool IsStopLine()
        {
            // Returns true, asking the line to stop, on a missing attacker object or Character,
            // fewer than two indices, a missing anchor, or a span with no entry in the table
            // below.
            uint attacker = m_expController.GetAttacker();
            uint[] enemys = m_expController.GetAllEnemy();
            GameObject parent = m_expController.GetObjById(attacker);
            if (null == parent)
            {
                return true;
            }
            List<int> checkPoints = new List<int>();
            Character character = null;
            character = parent.GetComponent<Character>();
            if (null == character)
            {
                return true;
            }

            // The write goes to the Character itself, so later reads of its CheckPointIndex also
            // see 1, not only this list.
            if (ExpressionManager.GetInstance().m_isEditor)
            {
                character.CheckPointIndex = 1;
            }
            checkPoints.Add(character.CheckPointIndex);

            for (int i = 0; i < enemys.Length; i++)
            {
                parent = m_expController.GetObjById(enemys[i]);
                if (null == parent)
                {
                    continue;
                }
                character = parent.GetComponent<Character>();
                checkPoints.Add(character.CheckPointIndex);
            }

            // With only the attacker's index there is no span to frame.
            if (checkPoints.Count < 2)
            {
                return true;
            }

            // Before sorting, entry 0 is the attacker's index and the last entry is the last enemy
            // found. Attacker ids above 10000 check _HeroPosition, others _Anchor; each lookup
            // tries Point_1 and then Point_2.
            if (attacker > 10000)
            {
                var go = GameObject.Find("Point_1/" + checkPoints[0] + "/_HeroPosition");
                if (null == go)
                {
                    go = GameObject.Find("Point_" + "2/" + checkPoints[0] + "/_HeroPosition");
                }
                if (null == go)
                {
                    return true;
                }
            }
            else
            {
                var go = GameObject.Find("Point_1/" + checkPoints[0] + "/_Anchor");
                if (null == go)
                {
                    go = GameObject.Find("Point_" + "2/" + checkPoints[0] + "/_Anchor");
                }
                if (null == go)
                {
                    return true;
                }
            }

            var go1 = GameObject.Find("Point_1/" + checkPoints[checkPoints.Count - 1] + "/_Anchor");
            if (null == go1)
            {
                go1 = GameObject.Find("Point_" + "2/" + checkPoints[checkPoints.Count - 1] + "/_Anchor");
            }
            if (null == go1)
            {
                return true;
            }
            // Sorted only for the span check below; the anchor checks above already used the
            // unsorted order.
            checkPoints.Sort((a, b) =>
            {
                if (a < b)
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            });
            // Same span table as Execute: (1,2)=0, (1,3)=1, (1,4)=2, (2,3)=3, (2,4)=4, (3,4)=5.
            int index = -1;
            if (checkPoints[0] == 1)
            {
                if (checkPoints[checkPoints.Count - 1] == 2)
                {
                    index = 0;
                }
                else if (checkPoints[checkPoints.Count - 1] == 3)
                {
                    index = 1;
                }
                else if (checkPoints[checkPoints.Count - 1] == 4)
                {
                    index = 2;
                }
            }
            else if (checkPoints[0] == 2)
            {
                if (checkPoints[checkPoints.Count - 1] == 3)
                {
                    index = 3;
                }
                else if (checkPoints[checkPoints.Count - 1] == 4)
                {
                    index = 4;
                }
            }
            else if (checkPoints[0] == 3)
            {
                if (checkPoints[checkPoints.Count - 1] == 4)
                {
                    index = 5;
                }
            }
            // Any span outside the table, for example lowest 2 and highest 2, leaves index at -1
            // and stops the line.
            if (index < 0 || index > 5)
            {
                return true;
            }

            return base.IsStopLine();
        }

        protected override void Execute()
        {
            // Each failure below logs the expression data's Id and stops the whole expression
            // through m_expController, not only this point.
            uint attacker = m_expController.GetAttacker();
            uint[] enemys = m_expController.GetAllEnemy();
            List<int> checkPoints = new List<int>();
            Character character = null;
           
            GameObject parent = m_expController.GetObjById(attacker);
            if (null == parent)
            {
                Log.LogXy("<color=red> " + m_expController.GetData().Id + " play failed </color>");
                m_expController.Stop();
                return;
            }
            character = parent.GetComponent<Character>();
            // Forced again here because Execute rebuilds the list on its own instead of reusing
            // the one from IsStopLine.
            if (ExpressionManager.GetInstance().m_isEditor)
            {
                character.CheckPointIndex = 1;
            }
            checkPoints.Add(character.CheckPointIndex);

            for (int i = 0; i < enemys.Length; i++)
            {
                parent = m_expController.GetObjById(enemys[i]);
                if (null == parent)
                {
                    continue;
                }
                character = parent.GetComponent<Character>();
                checkPoints.Add(character.CheckPointIndex);
            }
            if (checkPoints.Count < 2)
            {
                Log.LogXy("<color=red> " + m_expController.GetData().Id + " play failed count < 2 </color>");
                m_expController.Stop();
                return;
            }

            // Sorted before the anchor lookups, so, unlike in IsStopLine, pos1 comes from the
            // lowest checkpoint and pos2 from the highest.
            checkPoints.Sort((a, b) =>
                {
                    if (a < b)
                    {
                        return -1;
                    }
                    else
                    {
                        return 1;
                    }
                });

            Vector3 pos1 = Vector3.zero;
            Vector3 pos2 = Vector3.zero;
            // Attacker ids above 10000 read the _HeroPosition node, others the _Anchor node, each
            // tried under Point_1 and then under Point_2.
            if (attacker > 10000)
            {
                var go = GameObject.Find("Point_1/" + checkPoints[0] + "/_HeroPosition");
                if (null == go)
                {
                    go = GameObject.Find("Point_" + "2/" + checkPoints[0] + "/_HeroPosition");
                }
                if (null == go)
                {
                    Log.LogXy("<color=red> " + m_expController.GetData().Id + " play failed not found anchor </color>");
                    m_expController.Stop();
                    return;
                }
                else
                {
                    // Uses the world position of the last child of _HeroPosition when it has
                    // children, otherwise that of the node itself.
                    pos1 = go.transform.childCount > 0 ? go.transform.GetChild(go.transform.childCount - 1).position : go.transform.position;
                }
            }
            else
            {
                var go = GameObject.Find("Point_1/" + checkPoints[0] + "/_Anchor");
                if (null == go)
                {
                    go = GameObject.Find("Point_" + "2/" + checkPoints[0] + "/_Anchor");
                }
                if (null == go)
                {
                    Log.LogXy("<color=red> " + m_expController.GetData().Id + " [" + checkPoints[0] +"]" + " play failed not found anchor </color>");
                    m_expController.Stop();
                    return;
                }
                else
                {
                    pos1 = go.transform.position;
                }
            }

            var go1 = GameObject.Find("Point_1/" + checkPoints[checkPoints.Count - 1] + "/_Anchor");
            if (null == go1)
            {
                go1 = GameObject.Find("Point_" + "2/" + checkPoints[checkPoints.Count - 1] + "/_Anchor");
            }
            if (null == go1)
            {
                Log.LogXy("<color=red> " + m_expController.GetData().Id + " [" + checkPoints[checkPoints.Count - 1] + "]" + " play failed not found anchor </color>");
                m_expController.Stop();
                return;
            }
            else
            {
                pos2 = go1.transform.position;
            }

            // A CameraAdjust component is added to the scene camera on first use, so the call
            // below has a component to run on.
            CameraAdjust mainCameraController = Chronicle.CameraMgr.Instance.SceneCamera.GetComponent<CameraAdjust>();
            if (null == mainCameraController)
            {
                mainCameraController = Chronicle.CameraMgr.Instance.SceneCamera.gameObject.AddComponent<CameraAdjust>();
            }
            // Each setting string holds one '#'-separated value per span, picked below by the same
            // index.
            string[] RateDis = m_point.RateDis.Split('#');
            string[] Offset = m_point.Offset.Split('#');
            string[] Angle = m_point.Angle.Split('#');
            string[] Speed = m_point.Speed.Split('#');
            int index = -1;
            GameObject fixObj = null;
            // Besides the index, each span names a Camp_0N object, Camp_01 for (1,2) through
            // Camp_06 for (3,4). Example: sorted indices 2, 3, 4 give lowest 2 and highest 4, so
            // index 4 and Camp_05, and the fifth value of each setting is used.
            if (checkPoints[0] == 1)
            {
                if (checkPoints[checkPoints.Count - 1] == 2)
                {
                    index = 0;
                    fixObj = GameObject.Find("Camp_01");
                }
                else if (checkPoints[checkPoints.Count - 1] == 3)
                {
                    index = 1;
                    fixObj = GameObject.Find("Camp_02");
                }
                else if (checkPoints[checkPoints.Count - 1] == 4)
                {
                    index = 2;
                    fixObj = GameObject.Find("Camp_03");
                }
            }
            else if (checkPoints[0] == 2)
            {
                if (checkPoints[checkPoints.Count - 1] == 3)
                {
                    index = 3;
                    fixObj = GameObject.Find("Camp_04");
                }
                else if (checkPoints[checkPoints.Count - 1] == 4)
                {
                    index = 4;
                    fixObj = GameObject.Find("Camp_05");
                }
            }
            else if (checkPoints[0] == 3)
            {
                if (checkPoints[checkPoints.Count - 1] == 4)
                {
                    index = 5;
                    fixObj = GameObject.Find("Camp_06");
                }
            }

            // Without the Camp object the camera move is given pos1 and pos2; with it, the move is
            // given that object instead. Both paths turn off the camera path animator before
            // starting, and the point stops only when the move's callback fires.
            if (null == fixObj)
            {
                Chronicle.CameraMgr.Instance.CameraPath.OnSetAnimatorEnabled(false);
                mainCameraController.DoFrontByTime(pos1, pos2, System.Convert.ToSingle(RateDis[index]), System.Convert.ToSingle(Offset[index]), System.Convert.ToSingle(Angle[index]), System.Convert.ToSingle(Speed[index]), delegate() { Stop(); });
            }
            else
            {
                Chronicle.CameraMgr.Instance.CameraPath.OnSetAnimatorEnabled(false);
                mainCameraController.DoFrontByTime(fixObj, System.Convert.ToSingle(RateDis[index]), System.Convert.ToSingle(Offset[index]), System.Convert.ToSingle(Angle[index]), System.Convert.ToSingle(Speed[index]), delegate() { Stop(); });
            }
        }

        /// <summary>
        /// Adds nothing beyond the base Stop.
        /// </summary>
        public override void Stop()
        {
            base.Stop();
        }
    }
}
