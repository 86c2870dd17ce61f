/*
 * Animates position and scale together over a fixed time, each following its own trail of points
 * converted to curves. Init sets up both trails and timers; Update then calls onUpdate every
 * frame, which samples both curves at the same progress, applies them, and stops once the
 * countdown runs out.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class TweenScaleAndMoveLocal : TweenBaseV3
{
  

    /// <summary>
    /// Elapsed seconds; divided by m_totalTime to give progress from 0 toward 1.
    /// </summary>
    private float m_curTime;

    /// <summary>
    /// Fixed duration used as the progress divisor, unlike m_time, which is decremented.
    /// </summary>
    private float m_totalTime;

    List<Vector3> m_listTrailMove = new List<Vector3>();

    List<Vector3> m_listTrailScale = new List<Vector3>();
    List<AnimationCurve> m_listCurveMove = new List<AnimationCurve>();
    List<AnimationCurve> m_listCurveScale = new List<AnimationCurve>();

    private bool m_is3d;

    public void Init(Vector3 _moveFrom, Vector3 _moveTo, Vector3 _scaleFrom, Vector3 _scaleTo, float _time, List<Vector3> _moveTrail, List<Vector3> _scaleTrail, Action _func, bool _is3d = false)
    {
        // A near-zero time returns before anything is set, so any previous animation's state and
        // enabled flag remain.
        if (_time < 0.00001f)
        {
            return;
        }
        enabled = true;
        m_time = _time;
        m_totalTime = _time;
        m_curTime = 0;

        m_from = _moveFrom;
        // m_from and m_to hold only the move endpoints; the scale endpoints go straight into their
        // trail.
        m_to = _moveTo;
        FinishedFunc = _func;
        m_is3d = _is3d;

        m_listTrailMove.Clear();
        m_listTrailScale.Clear();

        // Each trail is resolved against its own endpoints, so move and scale can differ in shape
        // and range.
        m_listTrailMove = Singleton<AnimationCurveCal>.GetInstance().GetRealTrail(_moveTrail, _moveFrom, _moveTo);
        m_listTrailScale = Singleton<AnimationCurveCal>.GetInstance().GetRealTrail(_scaleTrail, _scaleFrom, _scaleTo);

        m_listCurveMove = Singleton<AnimationCurveCal>.GetInstance().InitTrailCurve(m_listTrailMove);
        m_listCurveScale = Singleton<AnimationCurveCal>.GetInstance().InitTrailCurve(m_listTrailScale);
    }

    /// <summary>
    /// Replaces the base Update, so the base's distance-driven progress is never used here.
    /// </summary>
    public override void Update()
    {
        onUpdate(0);
    }

    protected override void onUpdate(float interDis)
    {
        // m_time counts down while m_curTime counts up; the remaining m_time feeds this check.
        if (m_time < 0.00001f)
        {
            // Execution continues past Stop, so this frame still applies the final sampled
            // position and scale.
            Stop();
        }

        // Position goes to world or local space by m_is3d; scale is always local.
        if (m_is3d)
        {
            transform.position = Singleton<AnimationCurveCal>.GetInstance().GetTrailPoint(m_listCurveMove, m_curTime / m_totalTime);
        }
        else
        {
            transform.localPosition = Singleton<AnimationCurveCal>.GetInstance().GetTrailPoint(m_listCurveMove, m_curTime / m_totalTime);
        }

        transform.localScale = Singleton<AnimationCurveCal>.GetInstance().GetTrailPoint(m_listCurveScale, m_curTime / m_totalTime);

        // Both timers advance after sampling, so the first frame uses progress 0. Example: a 2 s
        // animation after 0.5 s samples 0.25 with m_time at 1.5.
        m_curTime += Time.deltaTime;
        this.m_time -= Time.deltaTime;
    }
}
