/*
 * Plays one line of an expression, a list of timed points, each wrapped in a point controller
 * chosen by the point's exact type. Play sorts the points by Time and initializes them. It then
 * either cancels the whole line when a point asks for that or stops only the points that fail
 * IsValid. Update advances a frame counter and lets each point fire once the counter reaches its
 * Time. The line ends when no point other than a FinishPointController is still playing, and Stop
 * reports the end to the owning BaseExpressionController once per play so that dependent lines can
 * start.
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
    public class BaseLineController
    {
        /// <summary>
        /// Line data, which supplies the points, the ID and the Relation.
        /// </summary>
        protected BaseLine m_data;

        protected BaseExpressionController m_expController;

        /// <summary>
        /// Point controllers, kept in ListPoints order until Play sorts them by Time.
        /// </summary>
        protected List<BasePointController> m_listController;

        /// <summary>
        /// 播放进行的帧数
        /// </summary>
        protected int m_frame;

        /// <summary>
        /// eInit after Play, eCannotPlay when a point cancelled the line, ePlay once updating, eEnd
        /// after Stop.
        /// </summary>
        protected ePlayMode m_playMode;

        public BaseLineController(BaseLine _data, BaseExpressionController _controller)
        {
            m_data = _data;
            m_expController = _controller;

            m_listController = new List<BasePointController>();
            // Each point is matched by exact runtime type, not by inheritance, so a subclass of a
            // listed point type falls through every branch.
            foreach (BasePoint point in m_data.ListPoints)
            {

                // A point type that is not listed in this chain gets no controller, so it never
                // runs and never affects when the line ends.
                if (point.GetType() == typeof(AnimationPoint))
                {
                    m_listController.Add(new AnimationPointController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(CameraPoint))
                {
                    m_listController.Add(new CameraPointController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(CardChangeValuePoint))
                {
                    m_listController.Add(new CardChangeValuePointController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(CardHidePoint))
                {
                    m_listController.Add(new CardHidePointController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(CardMovePoint))
                {
                    m_listController.Add(new CardMovePointController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(CommandPoint))
                {
                    m_listController.Add(new CommandPointController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(DestoryPoint))
                {
                    m_listController.Add(new DestoryPointController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(EffectFlyPoint))
                {
                    m_listController.Add(new EffectFlyPointController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(EffectPoint))
                {
                    m_listController.Add(new EffectPointController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(FinishPoint))
                {
                    m_listController.Add(new FinishPointController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(FlopPoint))
                {
                    m_listController.Add(new FlopPointController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(HidePoint))
                {
                    m_listController.Add(new HidePointController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(MovePoint))
                {
                    m_listController.Add(new MovePointController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(RatatePoint))
                {
                    m_listController.Add(new RatatePointController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(ResetRatatePoint))
                {
                    m_listController.Add(new ResetRatatePointController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(SetUIValuePoint))
                {
                    m_listController.Add(new SetUIValuePointController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(TrailPoint))
                {
                    // The controller class for TrailPoint is TrailController, without the
                    // PointController suffix used elsewhere.
                    m_listController.Add(new TrailController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(UIAnimationPoint))
                {
                    m_listController.Add(new UIAnimationPointController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(AudioPlayBGMPoint))
                {
                    m_listController.Add(new AudioPlayBGMPointController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(AudioStopBGMPoint))
                {

                    // This is the stop branch for the first BGM channel; the BGM2 and BGM3 play
                    // and stop pairs are matched near the end of the chain.
                    m_listController.Add(new AudioStopBGMPointController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(AudioPlaySoundPoint))
                {
                    // The controller class for AudioPlaySoundPoint is AudioPlaySoundController,
                    // without the Point in its name.
                    m_listController.Add(new AudioPlaySoundController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(AudioPlaySoundByTIDPoint))
                {
                    m_listController.Add(new AudioPlaySoundByTIDController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(CameraPathPoint))
                {
                    m_listController.Add(new CameraPathPointController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(CameraPlayAnimationPoint))
                {
                    m_listController.Add(new CameraPlayAnimationPointController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(OpenUIPoint))
                {
                    m_listController.Add(new OpenUIPointController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(MonsterDeadPoint))
                {
                    m_listController.Add(new MonsterDeadPointController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(SetTimeScalePoint))
                {
                    m_listController.Add(new SetTimeScalePointController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(SetCameraCullingMaskPoint))
                {
                    m_listController.Add(new SetCameraCullingMaskPointController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(CameraAdjustFrontPoint))
                {
                    m_listController.Add(new CameraAdjustFrontPointController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(CameraAdjustBackPoint))
                {
                    m_listController.Add(new CameraAdjustBackPointController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(SceneSetObjectVisiblePoint))
                {
                    m_listController.Add(new SceneSetObjectVisiblePointController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(SceneObjectPlayAnimationPoint))
                {
                    m_listController.Add(new SceneObjectPlayAnimationPointController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(SkyBoxPoint))
                {
                    m_listController.Add(new SkyBoxPointController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(ChangeHeroParentPoint))
                {
                    m_listController.Add(new ChangeHeroParentPointController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(ChangeHeroToCheckPoint))
                {
                    m_listController.Add(new ChangeHeroToCheckPointController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(BigHeroAnimationPoint))
                {
                    m_listController.Add(new BigHeroAnimationPointController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(EnemyCardFloopPoint))
                {
                    m_listController.Add(new EnemyCardFloopPointController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(SetInvisiblePoint))
                {
                    m_listController.Add(new SetInvisiblePointController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(DrawCardsAndDiscardCardsPoint))
                {
                    m_listController.Add(new DrawCardsAndDiscardCardsPointController(point, m_expController, this));
                }
                else if(point.GetType() == typeof(SayPoint))
                {
                    m_listController.Add(new SayPointController(point, m_expController, this));
                }
                else if( point.GetType() == typeof(SetBlurPoint))
                {
                    m_listController.Add(new SetBlurPointController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(AudioPlaySoundByTypePoint))
                {
                    // This controller picks a hit sound from the attack type of one unit and the
                    // hit type of another.
                    m_listController.Add(new AudioPlaySoundByTypePointController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(LoadPrefabPoint))
                {
                    m_listController.Add(new LoadPrefabPointController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(UnLoadPrefabPoint))
                {
                    m_listController.Add(new UnLoadPrefabPointController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(CameraShakerPoint))
                {
                    m_listController.Add(new CameraShakerPointController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(ImmPlayNextPoint))
                {
                    m_listController.Add(new ImmPlayNextPointController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(MirroPoint))
                {
                    m_listController.Add(new MirroPointController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(InFrontCanvasPoint))
                {
                    m_listController.Add(new InFrontCanvasPointController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(OutFrontCanvasPoint))
                {
                    m_listController.Add(new OutFrontCanvasPointController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(SilencePoint))
                {
                    m_listController.Add(new SilencePointController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(PwxPoint))
                {
                    m_listController.Add(new PwxPointController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(EffectInUIPoint))
                {
                    m_listController.Add(new EffectInUIPointController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(BuffPoint))
                {
                    m_listController.Add(new BuffPointController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(ClearBuffPoint))
                {
                    m_listController.Add(new ClearBuffPointController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(EffectDontDestoryPoint))
                {
                    m_listController.Add(new EffectDontDestoryPointController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(EffectDontDestoryPoint1))
                {
                    m_listController.Add(new EffectDontDestoryPoint1Controller(point, m_expController, this));
                }
                else if (point.GetType() == typeof(MoveByTimePoint))
                {
                    m_listController.Add(new MoveByTimePointController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(BigHeroMoveInPoint))
                {
                    m_listController.Add(new BigHeroMoveInPointController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(Effect2To3Point))
                {
                    m_listController.Add(new Effect2To3PointController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(AudioPlayBGM2Point))
                {
                    m_listController.Add(new AudioPlayBGM2PointController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(AudioStopBGM2Point))
                {
                    m_listController.Add(new AudioStopBGM2PointController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(AudioPlayBGM3Point))
                {
                    m_listController.Add(new AudioPlayBGM3PointController(point, m_expController, this));
                }
                else if (point.GetType() == typeof(AudioStopBGM3Point))
                {
                    m_listController.Add(new AudioStopBGM3PointController(point, m_expController, this));
                }
            }

        }

        /// <summary>
        /// Exposes the live list rather than a copy, so changes made through it affect what Play
        /// sorts and Update drives.
        /// </summary>
        public List<BasePointController> ListController
        {
            get
            {
                return this.m_listController;
            }
        }
        public virtual void Play()
        {
            bool isStop = false;

            m_frame = 0;
            m_playMode = ePlayMode.eInit;

            // Sorting ascending by Time makes earlier points fire first when several reach their
            // Time on the same frame. The comparer never returns 0, so points with equal Time have
            // no fixed relative order.
            m_listController.Sort(delegate(BasePointController a, BasePointController b)
            {
                if (a.GetPointTime() < b.GetPointTime())
                {
                    return -1;
                }
                return 1;
            });

            // Init must come before the checks below, because Stop sets a point to eEnd and a
            // later Init would reset it to eInit.
            foreach (BasePointController basePointController in m_listController)
            {
                basePointController.Init();
            }
            foreach (BasePointController basePointController in m_listController)
            {
                // FinishPointController is exempt. Any other point returning true from IsStopLine
                // cancels the whole line: the mode becomes eCannotPlay and the line id is logged
                // once.
                if (basePointController.IsStopLine() == true && !(basePointController is FinishPointController))
                {
                    isStop = true;
                    m_playMode = ePlayMode.eCannotPlay;
                    Log.LogXy("<color=#7CFC00> expression id = " + this.m_expController.GetData().Id + " line id = " + basePointController.GetLineID() + " can not play </color>");
                    break;
                }
            }

            if (!isStop)
            {
                foreach (BasePointController basePointController in m_listController)
                {
                    // Points that fail IsValid are ended now so they never Execute; the rest stay
                    // in eInit until their frame.
                    if (!basePointController.IsValid())
                    {
                        basePointController.Stop();
                    }
                }
            }
            else
            {
                // In a cancelled line every point is ended; the line itself stops on its next
                // Update.
                foreach (BasePointController basePointController in m_listController)
                {
                    basePointController.Stop();
                }
            }
        }
        public virtual void Stop()
        {
            // The guard lets ControllerComplete run only once per play even when Stop is called
            // repeatedly.
            if (m_playMode != ePlayMode.eEnd)
            {
                this.m_playMode = ePlayMode.eEnd;
                this.m_expController.ControllerComplete(this);
            }
        }
        /// <summary>
        /// True in eInit, eCannotPlay and ePlay; only eEnd counts as finished.
        /// </summary>
        public bool IsPlaying()
        {
            return this.m_playMode != ePlayMode.eEnd;
        }
        public virtual void Update(int _frameCount)
        {
            if (m_playMode == ePlayMode.eEnd)
            {
                return;
            }
            // A cancelled line does no point updates; it ends on its first Update, which notifies
            // the expression.
            if (m_playMode == ePlayMode.eCannotPlay)
            {
                Stop();
            }
            else
            {
                // Finish points are ignored here, so a line whose only remaining points are
                // FinishPointControllers ends. A line with no points ends on its first Update.
                bool end = true;
                for (int i = 0; i < m_listController.Count; i++)
                {
                    if (m_listController[i].IsPlaying() && !(m_listController[i] is FinishPointController))
                    {
                        end = false;
                        break;
                    }
                }

                if (end)
                {
                    Stop();
                    return;
                }

                // Points see the frame count before it advances. With _frameCount 2 they are
                // updated at 0, 2, 4, so a point with Time 3 fires at frame 4 because its check is
                // >=.
                m_playMode = ePlayMode.ePlay;
                for (int i = 0; i < m_listController.Count; i++)
                {
                    m_listController[i].Update(m_frame);
                }
                this.m_frame += _frameCount;
            }
        }
        /// <summary>
        /// Forwards to each point; the expression calls this after all lines have ended.
        /// </summary>
        public virtual void Destory()
        {
            foreach (BasePointController basePointController in m_listController)
            {
                basePointController.Destory();
            }
        }
        /// <summary>
        /// The ID of the line that must end before this one is scheduled; 0 means the line is
        /// scheduled when the expression starts.
        /// </summary>
        public int GetRelation()
        {
            return m_data.Relation;
        }
        /// <summary>
        /// Compared against other lines' Relation in BaseExpressionController to chain lines.
        /// </summary>
        public int GetID()
        {
            return m_data.ID;
        }
    }

}
