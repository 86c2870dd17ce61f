/*
 * Base for every timed point on a line. It keeps a play mode and runs Execute once the line's
 * frame reaches the point's Time. The line controller calls Init at Play, may Stop invalid points,
 * then calls Update each frame. The controllers shown here do their work in Execute and call Stop
 * to reach eEnd, which is how the line learns the point is done.
 */
using Helper;
using ResData;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


namespace ExpressionController
{
    public class BasePointController
    {
        protected BasePoint m_data;
        protected BaseExpressionController m_expController;
        protected BaseLineController m_lineController;
        protected ePlayMode m_playMode;

        public BasePointController(BasePoint _data, BaseExpressionController _expController, BaseLineController _controller)
        {
            m_data = _data;
            m_expController = _expController;
            m_lineController = _controller;
        }
        public virtual void Init()
        {
            this.m_playMode = ePlayMode.eInit;
        }
        public virtual void Stop()
        {
            this.m_playMode = ePlayMode.eEnd;
        }
        /// <summary>
        /// Setting eCannotPlay here makes Update end the point at its Time without running Execute.
        /// </summary>
        public void SetPlayMode(ePlayMode _mode)
        {
            m_playMode = _mode;
        }
        public virtual void Update(int _frame)
        {
            // Only eInit and eCannotPlay react. The switch to ePlay before Execute means Execute
            // runs at most once per Init.
            if ((m_playMode == ePlayMode.eInit || m_playMode == ePlayMode.eCannotPlay) && _frame >= m_data.Time)
            {
                if (this.m_playMode == ePlayMode.eCannotPlay)
                {
                    Stop();
                    return;
                }
                m_playMode = ePlayMode.ePlay;
                Execute();
            }
        }
        /// <summary>
        /// Empty hook that lines call during teardown.
        /// </summary>
        public virtual void Destory()
        {
        }
        protected virtual void Execute()
        {

        }
        public virtual bool IsValid()
        {
            return true;
        }
        /// <summary>
        /// An override returning true cancels the entire line in BaseLineController.Play, unless
        /// the point is a FinishPointController.
        /// </summary>
        public virtual bool IsStopLine()
        {
            return false;
        }
        public int GetLineID()
        {
            return this.m_lineController.GetID();
        }
        public int GetPointTime()
        {
            return this.m_data.Time;
        }
        public bool IsPlaying()
        {
            return this.m_playMode != ePlayMode.eEnd;
        }

    }

}
