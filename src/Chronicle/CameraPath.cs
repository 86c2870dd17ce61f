/*
 * Drives the path camera with an Animator that only advances toward a requested pause index. Start
 * freezes it on its first frame, and Play or Reset restart MovePath. MoveCameraTo(int) runs it at
 * speed 1, and OnReachPausePoint stops it once the requested point is reached. MoveCameraTo with
 * transforms removes the animator and hands the motion to a CameraMove.
 */
using UnityEngine;

namespace Chronicle
{
    public class CameraPath : MonoBehaviour
    {
        private Animator m_SceneCameraAnimator;
        private int m_SceneCameraPauseIndex;

        public void Start()
        {
            m_SceneCameraAnimator = this.GetComponent<Animator>();
            // Update(0) applies the first frame's pose before speed 0 and disabling freeze it; the
            // child camera starts disabled.
            m_SceneCameraAnimator.Update(0);
            m_SceneCameraAnimator.speed = 0;
            m_SceneCameraAnimator.enabled = false;

            Camera sceneCamera = this.transform.Find("Camera").GetComponent<Camera>();
            sceneCamera.enabled = false;
        }

        public void Reset()
        {
            if (m_SceneCameraAnimator != null)
            {
                m_SceneCameraAnimator.Play("MovePath", 0, 0);
                m_SceneCameraPauseIndex = 0;
            }
        }

        public void Play(string actionName, float speed)
        {
            if ((m_SceneCameraAnimator != null))
            {
                m_SceneCameraAnimator.enabled = true;
                m_SceneCameraAnimator.speed = speed;
                m_SceneCameraAnimator.Play(actionName, 0, 0);
                m_SceneCameraPauseIndex = 0;
            }
        }

        public void MoveCameraTo(Transform target, Transform lookAtTarget)
        {
            // Destroying the animator stops it from overriding the transform that CameraMove now
            // moves; an existing CameraMove is reused with the new target.
            Destroy(m_SceneCameraAnimator);
            CameraMove cameraMove;
            cameraMove = this.gameObject.GetComponent<CameraMove>();
            if (cameraMove == null)
            {
                cameraMove = this.gameObject.AddComponent<CameraMove>();
            }

            cameraMove.TargetPosition = target.position;
            cameraMove.TargetLookAt = lookAtTarget;
        }

        public bool MoveCameraTo(int index)
        {
            // Only forward moves are accepted: with pause index 2, MoveCameraTo(1) or
            // MoveCameraTo(2) returns false, while MoveCameraTo(4) returns true and runs at speed
            // 1.
            if (index <= m_SceneCameraPauseIndex)
            {
                return false;
            }
            if (!m_SceneCameraAnimator.enabled)
            {
                m_SceneCameraAnimator.enabled = true;
            }

            m_SceneCameraAnimator.speed = 1;
            m_SceneCameraPauseIndex = index;
            return true;
        }


        public void OnReachPausePoint(int index)
        {
            // Points before the requested one are passed through: with 4 requested,
            // OnReachPausePoint(3) is ignored and OnReachPausePoint(4) sets speed 0.
            if (index >= m_SceneCameraPauseIndex)
            {
                m_SceneCameraAnimator.speed = 0;
            }
        }

        public void OnSetAnimatorEnabled(bool _enabled)
        {
            m_SceneCameraAnimator.enabled = _enabled;
        }
    }
}
