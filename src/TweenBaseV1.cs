using System;
using UnityEngine;

/// <summary>
/// Float tween from m_from to m_to at a set speed; onChange gets the value each frame.
/// </summary>
public class TweenBaseV1 : TweenBase
{
    protected float m_from;
    protected float m_to;

    public virtual void InterV1(float from, float to, float speed, Action act)
    {
        m_from = from;
        m_to = to;
        InterBase(Mathf.Abs(to - from), speed, act, null);
    }

    protected override void onUpdate(float interDis)
    {
        onChange(m_to - Mathf.Sign(m_to - m_from) * interDis);
    }

    protected virtual void onChange(float fv)
    {
    }
}
