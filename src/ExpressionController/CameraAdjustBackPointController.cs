/*
 * Pulls the scene camera back after an exchange between the attacker and its enemies. Both methods
 * gather the CheckPointIndex of the attacker's Character and of every enemy whose object is found.
 * IsStopLine asks for the line to stop when fewer than two indices exist or the scene anchors for
 * the first and last index are missing. Execute sorts the indices, maps the lowest and highest to
 * one of six spans, and runs CameraAdjust.DoBackByTime with that span's '#'-separated Speed value;
 * on success the point stops only when that call's callback fires.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ExpressionController
{
    //镜头回退Point控件
    public class CameraAdjustBackPointController : BasePointController
    {
        //镜头回退Point 数据
        private CameraAdjustBackPoint m_point = null;

        public CameraAdjustBackPointController(BasePoint _data, BaseExpressionController _expController, BaseLineController _controller)
            : base(_data, _expController, _controller)
        {
            m_point = (CameraAdjustBackPoint)m_data;
        }

        public override bool IsStopLine()
        {
            // Returns true to stop the line whenever the attacker object, its Character, or one of
            // the needed scene anchors is missing.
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
            checkPoints.Add(character.CheckPointIndex);

            // Enemies with no object are skipped, so the list can hold fewer entries than
            // GetAllEnemy returned.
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
            // Only the attacker's index was found, for example when every enemy object is missing,
            // so there is no span to pull back from.
            if (checkPoints.Count < 2)
            {
                return true;
            }
            // Attacker ids above 10000 check the _HeroPosition node, others the _Anchor node, each
            // tried under Point_1 first and then under Point_2. The list is not sorted in this
            // method, so entry 0 is the attacker's index.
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

            // The last entry is the last enemy found, checked against its _Anchor under Point_1 or
            // Point_2.
            var go1 = GameObject.Find("Point_1/" + checkPoints[checkPoints.Count - 1] + "/_Anchor");
            if (null == go1)
            {
                go1 = GameObject.Find("Point_" + "2/" + checkPoints[checkPoints.Count - 1] + "/_Anchor");
            }
            if (null == go1)
            {
                return true;
            }

            return base.IsStopLine();
        }

        protected override void Execute()
        {
            CameraAdjust mainCameraController = Chronicle.CameraMgr.Instance.SceneCamera.GetComponent<CameraAdjust>();
            if (null != mainCameraController)
            {
                uint attacker = m_expController.GetAttacker();
                uint[] enemys = m_expController.GetAllEnemy();
                GameObject parent = m_expController.GetObjById(attacker);
                if (null == parent)
                {
                    Stop();
                    return;
                }

                List<int> checkPoints = new List<int>();
                Character character = null;
                character = parent.GetComponent<Character>();
                if (null == character)
                {
                    Stop();
                    return;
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
                // Sorting puts the lowest checkpoint first and the highest last, so the speed
                // depends only on the span between them, not on which side attacks.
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
                string[] Speed = m_point.Speed.Split('#');
                int index = -1;
                // Spans map as (1,2)=0, (1,3)=1, (1,4)=2, (2,3)=3, (2,4)=4, (3,4)=5. Example:
                // indices 3, 1 and 2 sort to 1, 2, 3; lowest 1 and highest 3 give index 1, the
                // second Speed value.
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
                // Any other span, such as lowest and highest being equal, has no entry and ends
                // the point without moving the camera.
                if (index == -1)
                {
                    Stop();
                }
                else
                {
                    // The point stays running until the camera move reports completion through
                    // this callback.
                    mainCameraController.DoBackByTime(System.Convert.ToSingle(Speed[index]), delegate() { Stop(); });
                }
            }
            else
            {
                Stop();
            }
        }

    }
}
