/*
 * Moves a camera-carrying object in world space while blending its rotation and a camera's field
 * of view toward targets. Each Init captures the current rotation and the camera's current FOV
 * before InterV3, and onChange uses the ratio of m_dis to m_dis_max to place rotation and FOV
 * along the same progress as the position.
 */
using System;
using UnityEngine;

public class TweenRatateAndMoveLocal : TweenBaseV3
{
    Quaternion m_targetRotation;
    Quaternion m_rotation;

    Camera m_camera;
    float m_fromFov = 0;
    float m_toFov = 0;
    public void Init(Transform _to, float _speed, Action _act, Camera _fromCamera, float _toFov)
    {
        m_rotation = transform.rotation;
        // This overload takes the target rotation from the transform; the other takes it as an
        // argument. Both start from the current world position.
        m_targetRotation = _to.transform.rotation;
        m_camera = _fromCamera;
        m_fromFov = _fromCamera.fieldOfView;
        m_toFov = _toFov;
        InterV3(transform.position, _to.position, _speed, _act);
    }

    public void Init(Vector3 _to, Quaternion _rotation, float _speed, Action _act, Camera _fromCamera, float _toFov)
    {
        m_rotation = transform.rotation;
        m_camera = _fromCamera;
        m_fromFov = _fromCamera.fieldOfView;
        m_toFov = _toFov;
        
        m_targetRotation = _rotation;
        InterV3(transform.position, _to, _speed, _act);
    }

    protected override void onUpdate(float interDis)
    {
        base.onUpdate(interDis);
    }


    protected override void onChange(Vector3 vec)//用于相机特写
    {
        // Progress is 1 minus this ratio: a ratio of 1 keeps the start rotation and FOV, 0 reaches
        // the targets. Example: ratio 0.25 with FOV 60 to 30 gives 60 + (30 - 60) * 0.75 = 37.5.
        float _fFoV_r = m_dis / m_dis_max;
        transform.position = vec;
        transform.rotation = Quaternion.Lerp(m_rotation, m_targetRotation, 1 - _fFoV_r);
        m_camera.fieldOfView = Mathf.Lerp(m_fromFov, m_toFov, 1 - _fFoV_r);
    }
}
