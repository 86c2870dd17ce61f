/*
 * Moves its object in a straight line to TargetPosition over 1.5 seconds while turning to face
 * TargetLookAt each frame, then snaps to the target and removes itself.
 */
using UnityEngine;

namespace Chronicle
{
    public class CameraMove : MonoBehaviour
    {
        private const float s_TotalTime = 1.5f;

        public Vector3 TargetPosition;
        public Transform TargetLookAt;

        private Vector3 m_MoveSpeed;
        private float m_Duration;

        public void Start()
        {
            // Velocity is fixed from the position at Start: an offset of (0,0,3) gives (0,0,2) per
            // second.
            Vector3 Offset = TargetPosition - this.transform.position;
            m_MoveSpeed = Offset / s_TotalTime;
            m_Duration = 0;
        }

        public void Update()
        {
            m_Duration += Time.deltaTime;

            // The final frame snaps to TargetPosition so no error from frame timing remains.
            if (m_Duration > s_TotalTime)
            {
                this.transform.position = TargetPosition;
                this.transform.LookAt(TargetLookAt);

                Destroy(this);
            }
            else
            {
                //向目的地移动
                this.transform.position += (m_MoveSpeed * Time.deltaTime);
                //朝向中心                
                this.transform.LookAt(TargetLookAt);
            }
        }
    }
}
