/*
 * Turns its object 180 degrees about local Y at Speed degrees per second, shortening the last
 * frame's step so the total is exactly 180, then removes this component.
 */
using UnityEngine;

public class CardRotate : MonoBehaviour
{
    private const float m_MaxAngle = 180f;
    private float m_LeftAngle;
    private float m_Speed = 360;
    public float Speed
    {
        set
        {
            m_Speed = value;
        }
    }

    public void Start()
    {
        m_LeftAngle = m_MaxAngle;
    }

    public void Update()
    {
        var rotAngle = m_Speed * Time.deltaTime;
        if (rotAngle > m_LeftAngle)
        {
            rotAngle = m_LeftAngle;
            // A negative value marks the turn as complete, so the check below destroys the
            // component in this frame.
            m_LeftAngle = -1;
        }
        else
        {
            m_LeftAngle -= rotAngle;
        }
        var a = transform.localEulerAngles;
        transform.localEulerAngles = new Vector3(a.x, a.y + rotAngle, a.z);

        if (m_LeftAngle < 0f)
        {
            Destroy(this);
        }
    }
}
