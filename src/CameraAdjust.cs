/*
 * Moves this object, typically a camera, to a framing point beside two positions and back, turning
 * it as it moves. DoFront and DoFrontByTime compute an end point off to the side of the two
 * positions' midpoint. They pass the start and end to the inherited InterV3 and store a start and
 * an end rotation. The inherited tween then calls onChange with each interpolated position, and
 * onChange blends the stored rotations by m_bBack. DoBack and DoBackByTime return to the stored
 * start, so they depend on fields left by an earlier forward call.
 */
using UnityEngine;
using DG.Tweening;
using System;

public class CameraAdjust : TweenBaseV3 {
    /// <summary>
    /// Position captured when a forward move starts; both back methods return here.
    /// </summary>
    protected Vector3 m_StartPos;
    protected Vector3 m_EndPos;
    protected Vector3 m_LookAt;
    protected Vector3 m_StartDir;
    /// <summary>
    /// Only used to build m_RotEnd in the two-point overloads; the target overload copies the
    /// target's forward into it.
    /// </summary>
    protected Vector3 m_LastDir;
    protected Quaternion m_RotStart;
    protected Quaternion m_RotEnd;
    protected bool m_bBack = false;

    /// <summary>
    /// Speed is passed to InterV3 unchanged; DoFrontByTime derives it from a duration instead.
    /// </summary>
    public void DoFront(Vector3 firstPos, Vector3 lastPos, float RateDis, float Offest, float Angle, float Speed, Action act)
    {
        m_bBack = false;
        m_StartPos = this.gameObject.transform.position;
        m_LookAt = 0.5f * (lastPos + firstPos);

        Vector3 Dir = lastPos - firstPos;
        // Horizontal perpendicular of Dir. For first (0,0,0) and last (4,0,0), Cross gives
        // (0,0,4), normalized to (0,0,1); with RateDis 0.5 and Offest 1, dis is 3 and the end is
        // (2,0,-3) before rotation. If Dir is vertical or zero, the cross product is zero,
        // Normalize leaves it zero and the end sits on the midpoint.
        m_EndPos = Vector3.Cross(Dir, Vector3.up);
        m_EndPos.Normalize();
        float dis = Dir.magnitude * RateDis + Offest;
        m_EndPos = m_LookAt - dis *m_EndPos;
        
        // The rotation is applied to the offset from the midpoint, so its axis runs along Dir through the
        // midpoint.
        Quaternion q = Quaternion.AngleAxis(Angle, Dir);
        m_EndPos = m_LookAt + q * (m_EndPos - m_LookAt);

        this.InterV3(m_StartPos, m_EndPos, Speed, act);

        // Points from the end toward the midpoint, so the move finishes facing the centre between
        // the two positions.
        m_LastDir = m_LookAt- m_EndPos;
        m_StartDir = this.gameObject.transform.forward;
        m_RotStart = Quaternion.LookRotation(m_StartDir);
        m_RotEnd = Quaternion.LookRotation(m_LastDir);

    }
    //时间移动;
    public void DoFrontByTime(Vector3 firstPos, Vector3 lastPos, float RateDis, float Offest, float Angle, float time, Action act)
    {
        m_bBack = false;
        m_StartPos = this.gameObject.transform.position;
        m_LookAt = 0.5f * (lastPos + firstPos);

        Vector3 Dir = lastPos - firstPos;
        m_EndPos = Vector3.Cross(Dir, Vector3.up);
        m_EndPos.Normalize();
        float dis = Dir.magnitude * RateDis + Offest;
        m_EndPos = m_LookAt - dis * m_EndPos;

        Quaternion q = Quaternion.AngleAxis(Angle, Dir);
        m_EndPos = m_LookAt + q * (m_EndPos - m_LookAt);

 

        Vector3 d = m_EndPos - m_StartPos;
        // Speed is distance over duration, e.g. 6 units in 2 seconds gives 3, so the
        // constant-speed trip lasts the requested time.
        float fSpeed = d.magnitude / time;
        this.InterV3(m_StartPos,m_EndPos,fSpeed,act);

        m_LastDir = m_LookAt - m_EndPos;
        m_StartDir = this.gameObject.transform.forward;
        m_RotStart = Quaternion.LookRotation(m_StartDir);
        m_RotEnd = Quaternion.LookRotation(m_LastDir);
    }

    public void DoFrontByTime(GameObject target, float RateDis, float Offest, float Angle, float time, Action act)
    {
        m_bBack = false;
        m_StartPos = this.gameObject.transform.position;
        // Ends exactly at the target and takes on its rotation instead of computing a framing
        // point.
        m_EndPos = target.transform.position;
        Vector3 d = m_EndPos - m_StartPos;
        float fSpeed = d.magnitude / time;
        this.InterV3(m_StartPos, m_EndPos, fSpeed, act);
        m_LastDir = target.transform.forward;
        m_StartDir = this.gameObject.transform.forward;
        m_RotStart = this.transform.rotation;
        m_RotEnd = target.transform.rotation;
    }

    public void DoBack(float Speed, Action act)
    {
        m_bBack = true;
        // Replays the stored leg in reverse; with m_bBack set, onChange blends the rotations the
        // other way.
        this.InterV3(m_EndPos, m_StartPos, Speed,act);
    }

    public  void DoBackByTime(float time, Action act)
    {
        m_bBack = true;
        Vector3 d = m_EndPos - m_StartPos;
        // Tweens position and rotation directly with DOTween instead of InterV3, so onChange is
        // not involved; when the move completes the callback runs and the component disables
        // itself.
        this.transform.DOMove(m_StartPos, time).SetEase(Ease.OutCubic).OnComplete(() => {
               if (act != null)
               {
                   act();
               }
               this.enabled = false;
            
            return;
        });
        this.transform.DORotateQuaternion(m_RotStart, time).SetEase(Ease.OutCubic);
    }

    protected override void onChange(Vector3 vec)
    {
        this.gameObject.transform.position = vec;
        Quaternion q;
        if (!m_bBack)
        {
            // Lerp returns m_RotEnd at ratio 0 and m_RotStart at 1; the inherited m_dis/m_dis_max
            // fraction picks the point between.
            q = Quaternion.Lerp(m_RotEnd, m_RotStart, m_dis / m_dis_max);
        }
        else
        {
            q = Quaternion.Lerp(m_RotStart, m_RotEnd, m_dis / m_dis_max);
        }
        this.gameObject.transform.rotation = q;
    }




}
