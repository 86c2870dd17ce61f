/*
 * Tweens the scene camera between fixed marker transforms that Awake looks up once. The base
 * class's interpolation moves the position, while onUpdate blends rotation and field of view
 * alongside it. The first moveTo snaps into place, and each later call starts a tween whose speed
 * comes from the distance and a per-target duration. Update only advances the base tween while
 * m_bStart is set; Stop clears the flag and runs the base finish callback. Per-target times and
 * fields of view are read from m_Time and m_Fov at index (int)pos - 1.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Chronicle;
using UnityEngine.SceneManagement;

public class CameraMoveComponent : TweenBaseV3
{
    public enum CamerPosEnum
    {
        eNone,
        eMain,//点击英雄。召唤英雄等
        eLookFoe,//点击基地。攻击英雄等
        eEditor,//编辑界面
        eGuide,//引导界面
        eMainDelay,//主界面延迟相机，专用。
        eChapter,//章节：CampaignP
    }
    protected CamerPosEnum m_CurPos;
    protected GameObject m_Go;

    protected Quaternion m_StartRot;
    protected Quaternion m_EndRot;
    protected float m_StartFov;
    protected float m_EndFov;
    //速度。
    public List<float> m_Time = new List<float>();
    public List<float> m_Fov = new List<float>();
    
    /// <summary>
    /// Maps each enum value to a scene path; eMain and eMainDelay share the same marker, and eNone
    /// has no entry.
    /// </summary>
    protected Dictionary<int, string> m_EtoS = new Dictionary<int, string>();
    protected Dictionary<int, Transform> m_EtoT = new Dictionary<int, Transform>();
    bool m_bStart = false;
    public void Awake()
    {
         m_EtoS.Add((int)CamerPosEnum.eMain, "CameraPositions/MainP");
         m_EtoS.Add((int)CamerPosEnum.eLookFoe, "CameraPositions/LookFoeP");
         m_EtoS.Add((int)CamerPosEnum.eEditor, "CameraPositions/EditorP");
         m_EtoS.Add((int)CamerPosEnum.eGuide, "CameraPositions/GuideUIP");
         m_EtoS.Add((int)CamerPosEnum.eMainDelay, "CameraPositions/MainP");
         m_EtoS.Add((int)CamerPosEnum.eChapter, "CameraPositions/CampaignP");
        // Every path must resolve, because a null result from GameObject.Find makes the .transform
        // access throw.
        foreach ( int eCamerPos in m_EtoS.Keys)
        {
            Transform positPefab = GameObject.Find(m_EtoS[eCamerPos]).transform;
            m_EtoT.Add(eCamerPos, positPefab);
        }
    }
    public override void Update()
    {
        if (!m_bStart)
        {
            return;
        }
        base.Update();
    }
    public void moveTo(CamerPosEnum pos, Action act = null)
    {
        m_Go = Chronicle.CameraMgr.Instance.SceneCamera.gameObject;
        // Only the first call, while m_CurPos is still eNone, snaps; m_CurPos is not updated after
        // that, so every later call tweens.
        Transform toTrans = m_EtoT[(int)pos];
        //先直接跳到主界面。
        if (m_CurPos == CamerPosEnum.eNone)
        {
            m_Go.transform.position = toTrans.position; 
            m_Go.transform.rotation = toTrans.rotation;
            CameraMgr.Instance.SceneCamera.fieldOfView = m_Fov.Count > (int)pos - 1 ? m_Fov[(int)pos - 1] : 55;
            m_CurPos = pos;
            if (act != null)
            {
                act();
            }
            return;
        }
        // Missing list entries fall back to 1 second and FOV 55: eEditor (3) reads index 2, so
        // with only two FOV entries it gets 55.
        float time = 1.0f;
        float fov = 55;
        if (m_Time.Count > (int)pos-1)
        {
            time = m_Time[(int)pos - 1];
        }
        if (m_Fov.Count > (int)pos - 1)
        {
            fov = m_Fov[(int)pos - 1];
        }
        float dis = (m_Go.transform.position - toTrans.position).magnitude;
        float disfov = Mathf.Abs(CameraMgr.Instance.SceneCamera.fieldOfView - fov);
        // If the camera already sits on the target and its FOV matches within 0.001, the callback
        // runs at once and no tween starts.
        if (dis < 1e-3 && disfov < 1e-3)
        {
            if (act != null)
            {
                act();
            }
            return;
        }
        // Ten units with a 2 second entry gives a speed of 5.
        float speed = dis / time;
        InterV3(m_Go.transform.position, toTrans.position, speed, act);
        // The start rotation and FOV are taken from the camera as it is now, so the blend begins
        // from its current state.
        m_StartRot = m_Go.transform.rotation;
        m_EndRot = toTrans.rotation;
        m_StartFov = CameraMgr.Instance.SceneCamera.fieldOfView;
        m_EndFov = fov;
        m_bStart = true;
    }
    protected override void onUpdate(float interDis)
    {
        // The ratio m_dis / m_dis_max weights the start values: at 1 the camera holds m_StartRot
        // and m_StartFov, and at 0 it has reached m_EndRot and m_EndFov.
        float orange = m_dis / m_dis_max;
        m_Go.transform.rotation = Quaternion.Slerp(m_EndRot, m_StartRot, orange);
        m_Go.transform.position = m_to - m_unitDis * interDis;
        CameraMgr.Instance.SceneCamera.fieldOfView = Mathf.Lerp(m_EndFov, m_StartFov, orange);
    }
    public override void Stop()
    {
        m_bStart = false;
        if (FinishedFunc != null)
        {
            FinishedFunc();
        }
    }
}
