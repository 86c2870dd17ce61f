using System;
using UnityEngine;

public class TweenZRatate : TweenBaseV1
{
    protected Vector3 m_FirstEuler;

    public void InterRotZTo(GameObject target, float speed, Action act)
    {
        m_FirstEuler = transform.localEulerAngles;
        m_from = m_FirstEuler.z;
        // Angle from right to the target, 0..180, signed by the cross product along forward. It is
        // absolute, not added to z.
        m_to = Vector3.Angle(transform.right, target.transform.position - transform.position);
        Vector3 vec = Vector3.Cross(transform.right, target.transform.position - transform.position);
        m_to *= Mathf.Sign(Vector3.Dot(vec, transform.forward));
        InterV1(m_from, m_to, speed, act);
    }

    public void InterRotZTo(float _toZ, float _speed, Action _act)
    {
        m_FirstEuler = transform.localEulerAngles;
        m_from = m_FirstEuler.z;
        // No wrap: 350 to 10 interpolates through 180.
        m_to = _toZ;
        InterV1(m_from, m_to, _speed, _act);
    }

    protected override void onChange(float fv)
    {
        m_FirstEuler.z = fv;
        transform.localEulerAngles = m_FirstEuler;
    }
}
