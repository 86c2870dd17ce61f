/*
 * Tweens a 3D point by handing the straight-line distance, speed, callback and optional curve to
 * the base tween, then rebuilding a point from the base's distance value for subclasses to apply
 * in onChange.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TweenBaseV3 : TweenBase
{
    protected Vector3 m_from;
    protected Vector3 m_to;
    protected Vector3 m_unitDis;
    public virtual void InterV3(Vector3 from, Vector3 to, float speed, Action act = null, List<float> curve = null)
    {
        m_from = from;
        m_to = to;
        m_unitDis = m_to - m_from;
        InterBase(m_unitDis.magnitude, speed, act, curve);
        m_unitDis.Normalize();
    }

    protected override void onUpdate(float interDis)
    {
        // Example: from (0,0,0) to (0,0,4) with interDis 1 gives (0,0,3), one unit short of the
        // target.
        onChange(m_to - m_unitDis * interDis);
    }

    protected virtual void onChange(Vector3 vec)
    {

    }
}
