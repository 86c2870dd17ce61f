/*
 * Moves an object by four modes: the inherited distance tween, a curve-based trail with rotation,
 * a plain timed lerp, and a timed lerp whose z euler swings to an inflection angle and back. Each
 * Inter method sets updateMode, and Update and onUpdate route on it, with non-Base modes computing
 * their progress from current_time instead of the base's distance value. is3d picks world or local
 * space and is set only by the trail entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TweenLocal : TweenBaseV3
{
    /// <summary>
    /// Seconds elapsed in the Trail, Time and Time_PR modes; advanced after each frame's sample, so
    /// the first frame samples progress 0.
    /// </summary>
    private float current_time = 0;

    /// <summary>
    /// Fixed trail duration used as the progress divisor, while m_time counts down to decide when
    /// to stop.
    /// </summary>
    private float time_sum = 0f;
    private Action m_stop;

    private List<Vector3> resultTrail = new List<Vector3>();

    /// <summary>
    /// Curves built from the trail points; GetTrailPoint and GetTrailRotation sample them by
    /// normalized progress.
    /// </summary>
    public List<AnimationCurve> realTrail = new List<AnimationCurve>();

    private Vector3 lastVec = Vector3.zero;

    bool is3d = false;

    private enum UpdateMode
    {
        Base = 0,
        Trail,
        Time,
        Time_PR,
    }

    /// <summary>
    /// The three Inter methods here set this; InterV3 sets it back to Base.
    /// </summary>
    UpdateMode updateMode;

    private Action callback;

    protected override void onChange(Vector3 vec)
    {
        // True only after a 3D trail call; the plain Time mode also reads whatever value the last
        // trail call left.
        if (is3d)
        {
            transform.position = vec;
        }
        else
        {
            transform.localPosition = vec;
        }
   
    }

    /// <summary>
    /// Rotation is only written in world space; in local mode only the position changes.
    /// </summary>
    public void onChange(Vector3 vec, Quaternion rot)
    {
        if (is3d)
        {
            transform.position = vec;
            transform.rotation = rot;
        }
        else
        {
            transform.localPosition = vec;
        }

    }

    /// <summary>
    /// Used by Time_PR, which always writes local position and local euler angles regardless of
    /// is3d.
    /// </summary>
    public void onChange(Vector3 vec, Vector3 eulerAngle)
    {
        transform.localPosition = vec;
        transform.localEulerAngles = eulerAngle;
    }

    public override void InterV3(Vector3 from, Vector3 to, float speed, Action act = null, List<float> curve = null)
    {
        updateMode = UpdateMode.Base;
        base.InterV3(from, to, speed, act, curve);
    }

    /// <summary>
    /// A near-zero time only logs a warning; setup continues and the first update then stops the
    /// tween.
    /// </summary>
    public void InterV3_Trail(Vector3 from, Vector3 to, float time, List<Vector3> trail, Action act, bool _3d = false)
    {
        if (time < 0.00001f)
        {
            Log.LogXy("<color=red> 轨迹持续时间未配置! </color>");
        }
        is3d = _3d;

        enabled = true;
        updateMode = UpdateMode.Trail;

        m_time = time;
        m_from = from;
        m_to = to;
        FinishedFunc = act;
        time_sum = time;
        current_time = 0;

        resultTrail.Clear();

        resultTrail = Singleton<AnimationCurveCal>.GetInstance().GetRealTrail(trail, from, to);
        realTrail = Singleton<AnimationCurveCal>.GetInstance().InitTrailCurve(resultTrail);
    }

    /// <summary>
    /// Lerps linearly from from to to over time seconds; is3d is left unchanged here.
    /// </summary>
    public virtual void InterV3_Time(Vector3 from, Vector3 to, float time, Action act)
    {
        enabled = true;
        FinishedFunc = act;

        updateMode = UpdateMode.Time;
        current_time = 0;
        m_time = time;
        m_from = from;
        m_to = to;

    }

    Vector3 m_startAngle;
    Vector3 m_endAngle;

    float m_inflectionTime;
    Vector3 m_inflectionAngle;

    public virtual void Inter_P_R(Vector3 from, Vector3 to, Vector3 angleStart, float time, float inflection, Action act)
    {
        enabled = true;
        FinishedFunc = act;

        updateMode = UpdateMode.Time_PR;
        current_time = 0;
        m_time = time;
        // inflection is a fraction of the duration: time 2 and inflection 0.25 put the turning
        // point at 0.5 seconds.
        m_inflectionTime = inflection * time;

        m_from = from;
        m_to = to;

        m_startAngle = angleStart;

        int sign = to.x > from.x ? 1 : -1;
        float x = Mathf.Abs((to - from).x);
        float z = Mathf.Abs((to - from).z);
        // Half the horizontal heading angle, signed by the x direction. Example: from (0,0,0) to
        // (3,0,3) gives atan(1)=45°, halved to 22.5; moving toward smaller x gives -22.5; zero z
        // travel gives 45.
        float final = sign * Mathf.Atan(x / z) * Mathf.Rad2Deg*0.5f;

        // Only the z euler component swings; x and y stay at angleStart.
        m_inflectionAngle = angleStart + new Vector3(0, 0, final);
    }

    Vector3 interVect = Vector3.zero;

    Vector3 interEuler = Vector3.zero;

    Quaternion currentRotation;

    Vector3 start = Vector3.zero;

    Vector3 end = Vector3.zero;

    Vector3 currentPos = Vector3.zero;

    Vector3 tempV = Vector3.zero;

    /// <summary>
    /// interDis is only used in Base mode; the other modes rely on their own timers.
    /// </summary>
    protected override void onUpdate(float interDis)
    {
        switch (updateMode)
        {
            case UpdateMode.Base:
                base.onUpdate(interDis);
                break;
            case UpdateMode.Trail:
                // Stop does not return here, so the pose for this frame is still sampled and
                // applied.
                if (m_time < 0.0001f)
                {
                    this.Stop();
                }
                // Progress is current_time over the fixed time_sum, e.g. 0.5 s into a 2 s trail
                // samples 0.25.
                currentPos = Singleton<AnimationCurveCal>.GetInstance().GetTrailPoint(realTrail, current_time / time_sum);
                currentRotation = Singleton<AnimationCurveCal>.GetInstance().GetTrailRotation(realTrail, current_time / time_sum);
                current_time += Time.deltaTime;

                onChange(currentPos, currentRotation);

                m_time -= Time.deltaTime;
                break;
            case UpdateMode.Time:
                // Stops once elapsed time is within 0.0001 of the duration; Vector3.Lerp clamps
                // progress above 1, so overshoot lands on m_to.
                if (m_time - current_time < 0.0001f)
                {
                    Stop();
                }           

                interVect = Vector3.Lerp(m_from, m_to, current_time / m_time);

                current_time += Time.deltaTime;

                onChange(interVect);

                break;
            case UpdateMode.Time_PR:
                if (m_time - current_time < 0.0001f)
                {
                    Stop();
                }

                interVect = Vector3.Lerp(m_from, m_to, current_time / m_time);

                // Rotation runs from the start angle to the inflection angle, then back to the
                // start by the end. With time 2 and inflection 0.25, 0.25 s is halfway out, 0.5 s
                // reaches the inflection angle, and 1.25 s is halfway back.
                if (current_time <= m_inflectionTime)
                {
                    interEuler = Vector3.Lerp(m_startAngle, m_inflectionAngle, current_time / m_inflectionTime);
                }
                else
                {
                    interEuler = Vector3.Lerp(m_inflectionAngle, m_startAngle, (current_time - m_inflectionTime) / (m_time - m_inflectionTime));
                }
                current_time += Time.deltaTime;

                onChange(interVect, interEuler);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Non-Base modes bypass the base Update and call onUpdate(0) once per frame.
    /// </summary>
    public override void Update()
    {
        switch (updateMode)
        {
            case UpdateMode.Base:
                base.Update();
                break;
            case UpdateMode.Trail:
                onUpdate(0);
                break;
            case UpdateMode.Time:
                onUpdate(0);
                break;
            case UpdateMode.Time_PR:
                onUpdate(0);
                break;
        }
    }
}
