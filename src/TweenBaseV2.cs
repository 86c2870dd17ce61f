/*
 * Tweens a 2D point: InterV2 stores the endpoints and hands the straight-line distance and speed
 * to the base tween, and onUpdate turns the base's distance value back into a point passed to
 * onChange for subclasses.
 */
using System;
using UnityEngine;

public class TweenBaseV2 : TweenBase
{
    protected Vector2 m_from;
    protected Vector2 m_to;
    protected Vector2 m_unitDis;
    public virtual void InterV2(Vector2 from, Vector2 to, float speed, Action act)
    {
        m_from = from;
        m_to = to;
        m_unitDis = m_to - m_from;
        InterBase(m_unitDis.magnitude, speed, act, null);
        // Normalizing after InterBase means the base receives the raw length; a zero-length move
        // leaves a zero vector, so every update yields m_to.
        m_unitDis.Normalize();
    }

    protected override void onUpdate(float interDis)
    {
        // interDis counts back from m_to along the unit direction: 0 gives m_to, the full distance
        // gives m_from.
        onChange(m_to - m_unitDis * interDis);
    }

    protected virtual void onChange(Vector2 vec)
    {

    }
}
