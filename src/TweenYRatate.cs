/*
 * Tweens the local Y euler angle, keeping the starting X and Z, either by turning toward a target
 * object or to a given angle by the shortest way around.
 */
using System;
using UnityEngine;

public class TweenYRatate : TweenBaseV1
{

    protected Vector3 m_FirstEuler;
    public float InterRotYToByTime(GameObject target, float speed, Action act)
    {
        m_FirstEuler = transform.localEulerAngles;
        m_from = m_FirstEuler.y;

        Vector3 vec = (target.transform.position - transform.position);
        vec.y = 0;
        Vector3 m_forward = -transform.forward;
        m_forward.y = 0;
        // Unsigned angle from the flattened back direction to the flattened direction toward the
        // target, between 0 and 180.
        m_to = Vector3.Angle(m_forward, vec);

        Vector3 vecCross = Vector3.Cross(-transform.forward, vec);
        // The cross product's component along up gives the sign, positive when the target lies
        // clockwise seen from above, so the turn is relative and is added to the current Y.
        m_to *= Mathf.Sign(Vector3.Dot(vecCross, transform.up));

        m_to = m_to + m_from;
        InterV1(m_from, m_to, speed, act);
        // Returns the Y angle read at the start, before the tween begins.
        return m_from;
    }

    public void InterRotYToByTime(float _to, float speed, Action act)
    {
        m_FirstEuler = transform.localEulerAngles;
        m_from = m_FirstEuler.y;

        m_to = _to;
        // Negative targets are moved into 0 to 360, e.g. -30 becomes 330, matching the range Unity
        // reports for euler angles.
        if (m_to < 0)
        {
            m_to = 360 + m_to;
        }
        // Shifting the start by 360 keeps the gap at 180 or less. Example: current 350 and target
        // 10 gives 340 the other way, so the start becomes -10 and the turn is 20 degrees.
        if (m_to-m_from>180)
        {
            m_from = 360 + m_from;
        }
        else if (m_from-m_to>180)
        {
            m_from = m_from - 360;
        }
        InterV1(m_from, m_to, speed, act);
    }

    protected override void onChange(float fv)
    {
        // Only Y changes; X and Z keep the values captured when the tween started.
        m_FirstEuler.y = fv;
        transform.localEulerAngles = m_FirstEuler;
    }
}
