/*
 * Moves the dragged copy card: each LateUpdate in EFollowPointer steps it toward the pointer,
 * projected at the book's depth. StopMove and the idle states leave it where it is.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Chronicle
{
    public class CardCollectMove : MonoBehaviour
    {
        public ECardCollectState MoveState { get; private set; }
        private CardCollectHandle m_CardHandle { get; set; }
        private CardCollectMesh m_cMesh { get; set; }

        //Book的贴图所在的Z坐标，作为拖拽牌展示Z坐标
        private float Book_Z { get; set; }

        private void Awake()
        {
            m_CardHandle = GetComponent<CardCollectHandle>();
            MoveState = ECardCollectState.EIdle;

            GameObject bookFront = GameObject.Find("Stage_Book");
            // Screen-space depth of Stage_Book, used as the z for ScreenToWorldPoint so the card
            // tracks the pointer in the book's plane.
            Book_Z = CameraMgr.Instance.SceneCamera.WorldToScreenPoint(bookFront.transform.position).z;

            m_cMesh = this.gameObject.GetComponent<CardCollectMesh>();
        }

        public void LateUpdate()
        {
            switch (MoveState)
            {
                case ECardCollectState.EIdle:
                    break;
                case ECardCollectState.EFollowPointer:
                    followPointer();
                    break;
                case ECardCollectState.EStop:
                    break;
            }
        }

        public void FollowPointer()
        {
            MoveState = ECardCollectState.EFollowPointer;
        }

        /// <summary>
        /// Sets EIdle rather than EStop; LateUpdate moves nothing in either state.
        /// </summary>
        public void StopMove()
        {
            MoveState = ECardCollectState.EIdle;
        }

        private void followPointer()
        {
            Vector3 mp = SceneInputMgr.Instance.GetPointer();
            mp.z = Book_Z;
            Vector3 targetLocal = CameraMgr.Instance.SceneCamera.ScreenToWorldPoint(mp);

            // MoveTowards caps each step, so the card trails a fast pointer; a speed of 10 with
            // deltaTime 0.02 allows at most 0.2 units per frame.
            transform.position = Vector3.MoveTowards(transform.position, targetLocal, CardHandleConfig.FollowPointerMoveSpeed * Time.deltaTime);
        }
    }
}
