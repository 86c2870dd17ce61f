/*
 * Runs one Expression, a set of lines each wrapped in a BaseLineController, against an attacker,
 * its targets and a dictionary of per-unit parameters. Play starts every line but schedules for
 * updating only those whose Relation is 0. When a line stops it calls ControllerComplete, which
 * schedules each line whose Relation equals that line's ID, so lines chain one after another.
 * Update drives the scheduled lines each frame until every line has ended, then destroys all lines
 * and invokes the finish callback once with the instance id and the play-next flag. Point
 * controllers read units, parameters and cameras back through this class.
 */
using System;
using System.Collections.Generic;
using Helper;
using ResData;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


namespace ExpressionController
{
    public class BaseExpressionController
    {
        public float m_originEulerAnglesY = 0;//avatar初始的euler.y

        protected Camera m_uiCamera;
        protected Camera m_3dCamera;

        protected Expression m_data;

        /// <summary>
        /// True from Play until Update has run the finish sequence; it keeps the callback to one
        /// call per Play.
        /// </summary>
        protected bool m_isPlaying;
        protected bool m_isCallFunc;
        protected bool m_isDestoryObject;


        /// <summary>
        ///  实力的id
        /// </summary>
        public int m_id;
        protected uint m_attacker;                                                          //技能释放者
        protected uint[] m_targets;                                                         //技能作用对象

        protected List<BaseLineController> m_listController;                                //所有的线controller
        protected Dictionary<uint, CommandAttribute> m_dic;                                 //技能中的可变参数
        protected Action<int,bool> m_funcFinshed;                                           //结束后回调

        //--- 连续播放多个表现
        public bool m_isPlayNextExpression = false;

        /// <summary>
        /// Grows during playback as ControllerComplete appends follow-on lines, and is rebuilt
        /// empty at each Play.
        /// </summary>
        private List<BaseLineController> m_listPlayController;                              //现在正在播放的线controller

        public BaseExpressionController(Expression _data, Camera _ui, Camera _3d)
        {

            m_data = _data;
            m_uiCamera = _ui;
            m_3dCamera = _3d;

            m_listController = new List<BaseLineController>();
            try
            {
                // Dispatch compares exact runtime types, so a subclass of one of these line types
                // gets a plain BaseLineController.
                foreach (BaseLine line in _data.AllLine)
                {
                    if (line.GetType() == typeof(MoveLine))
                    {
                        m_listController.Add(new MoveLineController(line, this));
                    }
                    else if (line.GetType() == typeof(EffectLine))
                    {
                        m_listController.Add(new EffectLineController(line, this));
                    }
                    else if (line.GetType() == typeof(CommandLine))
                    {
                        m_listController.Add(new CommandLineController(line, this));
                    }
                    else if (line.GetType() == typeof(AudioLine))
                    {
                        m_listController.Add(new AudioLineController(line, this));
                    }
                    else
                    {
                        m_listController.Add(new BaseLineController(line, this));
                    }

                }
            }
            catch
            {
                // An exception stops the loop and keeps the lines built so far; the expression id
                // is logged for checking.
                Debug.LogError("检查一下 " + _data.Id + " asset");
            }
            

        }
        public virtual void Play(uint _attacker, uint[] _targets, Dictionary<uint, CommandAttribute> _dic, Action<int,bool> _finished, int _id)
        {

            m_attacker = _attacker;
            m_targets = _targets;
            m_dic = _dic;
            m_funcFinshed = _finished;
            m_isPlaying = true;
            m_isCallFunc = false;
            m_id = _id;
            m_isPlayNextExpression = false;


            // Cameras not passed to the constructor are looked up by object name at Play and kept
            // for later plays.
            if (null == m_uiCamera)
            {
                GameObject objUI = GameObject.Find("_Ui");
                if (null != objUI)
                {
                    m_uiCamera = objUI.GetComponent<Camera>();
                }
            }
            if (null == m_3dCamera)
            {
                GameObject objMain = GameObject.Find("_Main");
                if (null != objMain)
                {
                    m_3dCamera = objMain.GetComponent<Camera>();
                }
            }

            
            //--- 播放时把play=0的线放进同时播放的线里
            this.m_listPlayController = new List<BaseLineController>();
            // Relation 0 marks the lines that start right away, and 0 is the default argument of
            // _setPlayController.
            this._setPlayController();

            // Every line gets Play, including lines not yet scheduled, so each one is initialized
            // and counts as playing in IsPlayFinished until it ends.
            foreach (BaseLineController baseLineController in this.m_listController)
            {
                baseLineController.Play();
            }
        }
        public virtual void Update(int _frameCount)
        {
            if (m_isPlaying)
            {
                if (!this.IsPlayFinished())
                {
                    // An index loop is used because a line that stops inside Update appends to
                    // this list through ControllerComplete; lines appended this way are updated in
                    // the same pass.
                    for (int i = 0; i < this.m_listPlayController.Count; i++ )
                    {
                        this.m_listPlayController[i].Update(_frameCount);
                    }
                } 
                else
                {
                    // Teardown runs in order: destroy every line, notify the owner, then clear
                    // m_isPlaying so this branch runs once.
                    foreach (BaseLineController baseLineController in this.m_listController)
                    {
                        baseLineController.Destory();
                    }

                    if (m_funcFinshed != null)
                    {
                        m_funcFinshed(m_id, m_isPlayNextExpression);
                    }

                    m_isPlaying = false;
                }

            }
            

        }
        /// <summary>
        /// Called by a line from its Stop. For example, a line with ID 3 finishing schedules every
        /// line whose Relation is 3.
        /// </summary>
        public virtual void ControllerComplete(BaseLineController _controller)
        {
            //--- lineControler线播完了 看还有没有线需要播 有的话播放
            this._setPlayController(_controller.GetID());
        }

        /// <summary>
        /// Forwards Stop to each line; each line then reports completion, which can schedule the
        /// lines that depend on it.
        /// </summary>
        public virtual void Stop()
        {
            foreach (BaseLineController baseLineController in this.m_listController)
            {
                baseLineController.Stop();
            }
        }

        /// <summary>
        /// Checks all lines, not only scheduled ones; an empty line list counts as finished.
        /// </summary>
        public bool IsPlayFinished()
        {
            foreach (BaseLineController baseLineController in this.m_listController)
            {
                if (baseLineController.IsPlaying())
                {
                    return false;
                }
            }
            return true;
        }

        public uint GetAttacker()
        {
            return this.m_attacker;
        }
        public uint[] GetAllEnemy()
        {
            return this.m_targets;
        }
        /// <summary>
        /// An index at or past the end returns uint.MaxValue instead of throwing; with two targets,
        /// index 2 gives uint.MaxValue.
        /// </summary>
        public uint GetEnemy(int _index)
        {
            if (this.m_targets.Length <= _index)
            {
                return uint.MaxValue;
            }
            return this.m_targets[_index];
        }
        public Dictionary<uint, CommandAttribute> GetAllParameter()
        {
            return this.m_dic;
        }
        public int GetEnemyCount()
        {
            return this.m_targets.Length;
        }
        /// <summary>
        /// Returns null when no dictionary was given or the id has no entry, so callers check for
        /// null.
        /// </summary>
        public CommandAttribute GetParameter(uint _id)
        {
            if (null == this.m_dic)
            {
                return null;
            }
            CommandAttribute attribute = null;
            if (this.m_dic.TryGetValue(_id, out attribute))
            {
                return attribute;
            }
            else
            {
                return null;
            }

        }

        public Camera GetUICamera()
        {
            return this.m_uiCamera;
        }
        public Camera Get3DCamera()
        {
            return this.m_3dCamera;
        }

        public GameObject GetObjById(uint _id)
        {
           return Singleton<CharacterMgr>.GetInstance().GetCharacterGameObject(_id);
        }

        /// <summary>
        /// The world position goes to viewport space through the 3D camera, then to screen pixels
        /// through the UI camera, and z is set to 0.
        /// </summary>
        public Vector3 GetScreenPosition(Vector3 _worldPos)
        {
            Vector3 tempView = this.m_3dCamera.WorldToViewportPoint(_worldPos);
            Vector3 tempCanvas = this.m_uiCamera.ViewportToScreenPoint(tempView);

            tempCanvas.z = 0f;

            return tempCanvas;
        }

        /// <summary>
        /// ScreenToWorldPoint treats the input z as distance from the 3D camera, so the caller must
        /// supply a depth.
        /// </summary>
        public Vector3 GetWorldPosition(Vector3 _screenPos)
        {
            return this.m_3dCamera.ScreenToWorldPoint(_screenPos);
        }

        /// <summary>
        /// Projects a world point to screen space with the 3D camera, then back into world space
        /// with the UI camera, keeping the screen z as depth.
        /// </summary>
        public Vector3 WorldToUI(Vector3 _world)
        {
            return this.m_uiCamera.ScreenToWorldPoint(this.m_3dCamera.WorldToScreenPoint(_world));
        }

        public Expression GetData()
        {
            return this.m_data;
        }


        /// <summary>
        /// 设置现在需要播放的lind
        /// </summary>
        /// <param name="_id">lineController的id之前播放的</param>
        private void _setPlayController(int _id = 0)
        {
            // A line whose Relation equals the given id is appended. With id 0 this picks the
            // starting lines; otherwise it picks the successors of the line that just finished.
            foreach (BaseLineController baseLineController in this.m_listController)
            {
                if (_id.Equals(baseLineController.GetRelation()))
                {
                    this.m_listPlayController.Add(baseLineController);
                }
            }
        }

        public Action<int,bool> GetFunc()
        {
            return this.m_funcFinshed;
        }
    }

}
