/*
 * Moves a card with a per-frame state machine: public methods set a target, timings and a
 * MoveState, and LateUpdate runs the matching step each frame. Point moves ease in toward their
 * target and end in EStop, except that a move toward the pointer switches to EFollowPointer on
 * arrival. Local-origin moves bring position and rotation back linearly and end in EIdle.
 * Callbacks run once on arrival, after the new state is set, so they can start another move. The
 * pointer's scene position comes from a CardHandle on the same object, fetched in Awake.
 */
using System;
using UnityEngine;
using LuaInterface;

namespace Chronicle
{
    public class CardMove : MonoBehaviour
    {
        float m_MaxDuration = 1.0f;
        float m_LeftDuration;
        private Vector3 m_MoveTargetPoint;
        private Vector3 m_MoveTargetOffset;
        private float m_Move2OriginSpeed;
        private Vector3 m_Move2OriginAngleSpeed;
        private Action m_MoveEndCallback;
        private CardHandle m_CardHandle;

        public ECardMoveState MoveState { get; private set; }

        [NoToLua]
        public void Awake()
        {
            m_CardHandle = GetComponent<CardHandle>();
            MoveState = ECardMoveState.EIdle;
        }

        [NoToLua]
        public void LateUpdate()
        {
            switch (MoveState)
            {
                case ECardMoveState.EIdle:
                    break;
                case ECardMoveState.EFollowPointer:
                    followPointer();
                    break;
                case ECardMoveState.EMoveToPointer:
                    moveToPointer();
                    break;
                case ECardMoveState.EMoveToPoint:
                    moveToPoint();
                    break;
                case ECardMoveState.EMoveLocalOrigin:
                    moveToLocalOrigin();
                    break;
                case ECardMoveState.EStop:
                    break;
            }
        }

        public void MoveToPoint(Vector3 targetPoint, float maxDuration, Action callback = null)
        {
            // Roll is cleared once at the start, so the card travels without Z rotation.
            transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 0);
            m_MoveEndCallback = callback;
            m_LeftDuration = maxDuration;
            m_MaxDuration = maxDuration;
            m_MoveTargetPoint = targetPoint;
            MoveState = ECardMoveState.EMoveToPoint;
        }

        private void moveToPoint()
        {
            m_LeftDuration -= Time.deltaTime;
            // Ends when time runs out or the card is within 0.01, so a maxDuration of 0 finishes
            // on the first frame.
            if (m_LeftDuration <= 0 || Vector3.Distance(transform.position, m_MoveTargetPoint) < 0.01f)
            {
                // Arrival after MoveToPointer hands over to continuous following; every other
                // point move stops.
                MoveState = MoveState == ECardMoveState.EMoveToPointer
                    ? ECardMoveState.EFollowPointer
                    : ECardMoveState.EStop;
                transform.position = m_MoveTargetPoint;
                if (m_MoveEndCallback != null)
                {
                    m_MoveEndCallback();
                }
            }
            else
            {
                // Speed is remaining distance over remaining time, boosted by up to 6.5 early on.
                // With maxDuration 1, the factor is 6.5 at the start and 1 once less than about
                // 0.154 remains, so the card covers most of the way quickly and then eases in.
                var speed = (m_MoveTargetPoint - transform.position).magnitude / m_LeftDuration;
                speed *= Mathf.Max((m_LeftDuration / m_MaxDuration * 6.5f), 1);
                transform.position = Vector3.MoveTowards(transform.position, m_MoveTargetPoint, speed * Time.deltaTime);
            }
        }

        public void MoveToPointer(float maxDuration, Action callback = null)
        {
            m_MoveEndCallback = callback;
            m_LeftDuration = maxDuration;
            m_MaxDuration = maxDuration;
            MoveState = ECardMoveState.EMoveToPointer;
        }


        private void moveToPointer()
        {
            // Retargets to the current pointer every frame and reuses moveToPoint's timing.
            m_MoveTargetPoint = m_CardHandle.GetSceneDragPoint(SceneInputMgr.Instance.GetPointer());
            moveToPoint();
        }

        public void FollowPointer()
        {
            MoveState = ECardMoveState.EFollowPointer;
        }
        /// <summary>
        /// 直接移动到手指的位置
        /// </summary>
        public void FollowPointerImm()
        {
            // Unity's overloaded equality treats a destroyed component as null, so this returns
            // early on a destroyed card.
            if (null == this)
            {
                return;
            }

            MoveState = ECardMoveState.EFollowPointer;
            Vector3 worldPosition = m_CardHandle.GetSceneDragPoint(SceneInputMgr.Instance.GetPointer());
            transform.position = worldPosition;
            transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 0);
            // Registers this card as the drag target only when the current input mode is
            // SceneInputShowCardImpl.
            SceneInputShowCardImpl inputImpl = SceneInputMgr.Instance.CurrentInputImpl as SceneInputShowCardImpl;
            if (inputImpl != null)
            {
                inputImpl.SetDragPointerHandler(gameObject);
            }
        }

        private void followPointer()
        {
            if (null == this)
            {
                return;
            }
            Vector3 worldPosition = m_CardHandle.GetSceneDragPoint(SceneInputMgr.Instance.GetPointer());
            // Caps movement at FollowPointerMoveSpeed units per second, so a fast pointer is
            // trailed rather than matched.
            transform.position = Vector3.MoveTowards(transform.position, worldPosition, CardHandleConfig.FollowPointerMoveSpeed * Time.deltaTime);
            transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 0);
        }

        public void MoveToLocalOrigin(float maxDuration, Action callback = null)
        {
            if (null == this)
            {
                return;
            }
            m_MoveEndCallback = callback;
            m_LeftDuration = maxDuration;
            m_MaxDuration = maxDuration;
            m_MoveTargetOffset = Vector3.zero;
            // Linear rates chosen so that position and rotation both reach zero as the duration
            // runs out.
            m_Move2OriginSpeed = Vector3.Distance(transform.localPosition, m_MoveTargetOffset) / maxDuration;
            m_Move2OriginAngleSpeed = -correctAngle(transform.localEulerAngles) / maxDuration;
            MoveState = ECardMoveState.EMoveLocalOrigin;
        }

        public float SmothMoveToLocalOrigin(float speed, Vector3 targetOffset, Action callback = null)
        {
            if (null == this)
            {
                return 0;
            }
            m_MoveEndCallback = callback;
            m_Move2OriginSpeed = speed;
            m_MoveTargetOffset = targetOffset;
            // The duration is derived from distance over speed and returned to the caller, and the
            // rotation rate is fitted to it.
            m_LeftDuration = Vector3.Distance(transform.localPosition, m_MoveTargetOffset) / speed;
            m_MaxDuration = m_LeftDuration;
            m_Move2OriginAngleSpeed = -correctAngle(transform.localEulerAngles) / m_LeftDuration;
            MoveState = ECardMoveState.EMoveLocalOrigin;

            return m_LeftDuration;
        }

        private void moveToLocalOrigin()
        {
            if (null == this)
            {
                return;
            }
            m_LeftDuration -= Time.deltaTime;
            if (m_LeftDuration <= 0)
            {
                MoveState = ECardMoveState.EIdle;

                // Snaps exactly to the target and to identity rotation, removing any remainder
                // left by the per-frame steps.
                transform.localPosition = m_MoveTargetOffset;
                transform.localRotation = Quaternion.identity;
                if (m_MoveEndCallback != null)
                {
                    m_MoveEndCallback();
                }
            }
            else
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, m_MoveTargetOffset, m_Move2OriginSpeed * Time.deltaTime);
                Vector3 correctAngle = this.correctAngle(transform.localEulerAngles);
                // Angles are stepped in the -180 to 180 range, so the rotation takes the short
                // way.
                transform.localEulerAngles = correctAngle + m_Move2OriginAngleSpeed * Time.deltaTime;
            }
        }

        private Vector3 correctAngle(Vector3 origin)
        {
            // Maps angles above 180 to negative ones: 350 becomes -10, so the card turns back 10
            // degrees instead of forward 350.
            float x = origin.x > 180 ? origin.x - 360 : origin.x;
            float y = origin.y > 180 ? origin.y - 360 : origin.y;
            float z = origin.z > 180 ? origin.z - 360 : origin.z;
            return new Vector3(x, y, z);
        }

        public void StopMove()
        {
            // Stops the move without running the pending callback.
            MoveState = ECardMoveState.EIdle;
        }
    }
}
