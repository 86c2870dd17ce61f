using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Speed-based tween: the distance left counts down from the full length to 0 while enabled, and
/// onUpdate gets it each frame. An optional curve scales the speed over equal parts of the way.
/// </summary>
public class TweenBase : MonoBehaviour
{
    protected float m_dis;
    protected float m_dis_max;
    protected float m_speed;
    protected float m_time;
    protected List<float> m_curve;
    protected bool m_isRun = false;

    public Action FinishedFunc { get; set; }

    protected void InterBase(float dis, float speed, Action act, List<float> curve)
    {
        m_dis = dis;
        m_dis_max = dis;
        // The sign of the speed is ignored: the tween always runs toward the end.
        m_speed = Mathf.Abs(speed);
        m_curve = curve;
        FinishedFunc = act;
        m_isRun = true;
        enabled = true;
    }

    protected virtual void onUpdate(float interDis)
    {
    }

    public virtual void Update()
    {
        if (!m_isRun)
        {
            return;
        }
        float speed = m_speed;
        if (m_curve != null && m_curve.Count > 0 && m_dis_max > 0)
        {
            int i = (int)((1 - m_dis / m_dis_max) * m_curve.Count);
            speed *= m_curve[Mathf.Min(i, m_curve.Count - 1)];
        }
        m_dis -= speed * Time.deltaTime;
        if (m_dis <= 0 || m_speed <= 0)
        {
            m_dis = 0;
            onUpdate(0);
            Stop();
            return;
        }
        onUpdate(m_dis);
    }

    /// <summary>
    /// Ends the tween and calls FinishedFunc once; the callback may start a new tween.
    /// </summary>
    public virtual void Stop()
    {
        m_isRun = false;
        enabled = false;
        Action act = FinishedFunc;
        FinishedFunc = null;
        if (act != null)
        {
            act();
        }
    }
}
