/*
 * Vector4 counterpart of the 2D and 3D tweens, entered through InterV2: the endpoints' 4D distance
 * goes to the base, and each update passes m_to minus the unit direction times the base's distance
 * to onChange.
 */
using System;
using UnityEngine;

public class TweenBaseV4 : TweenBase
{
    protected Vector4 m_from;
    protected Vector4 m_to;
    protected Vector4 m_unitDis;
    public virtual void InterV2(Vector4 from, Vector4 to, float speed, Action act)
    {
        m_from = from;
        m_to = to;
        m_unitDis = m_to - m_from;
        InterBase(m_unitDis.magnitude, speed, act, null);
        m_unitDis.Normalize();
    }

    protected override void onUpdate(float interDis)
    {
        onChange(m_to - m_unitDis * interDis);
    }

    protected virtual void onChange(Vector4 vec)
    {

    }
}
