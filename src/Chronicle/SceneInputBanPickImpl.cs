/*
 * Runs the same touch state machine as the collection input, for ban/pick mode. A press first
 * raycasts the Front3dLayer for a ScenePointerHandler; on a miss it raycasts the BanPick layer and
 * passes the hit transform to the Lua function GameShowMode.OnClickBanPickUnits. While the finger
 * stays within 0.5 pixels of the press point, each frame looks up the handler under it and sends
 * OnPointerStay. Moving further switches to Move, which does nothing in this mode. Release sends
 * out and up to the held handler and clears it.
 */
using System;
using UnityEngine;
using LuaInterface;

namespace Chronicle
{
    public class SceneInputBanPickImpl : SceneInputBaseImpl
    {
        /// <summary>
        /// Holds the Front3dLayer bit, not a "Card" layer. This mask is tested first on press.
        /// </summary>
        private readonly Int32 m_CardLayerMask;                             // 手牌层级掩码
        private readonly Int32 m_BanPickLayerMask;                          // BanPick层级掩码
        private ESceneInputState m_InputState;                              // 输入状态
        private Vector3 m_MousePosition;                                    // 鼠标位置
        private Vector3 m_MouseDownPosition;                                // 鼠标按下时当前位置坐标系
        private ScenePointerHandler m_PointerHandler;                       // 指针监听器
        private ScenePointerHandler m_DragPointerHandler;                   // 拖拽指针监听器

        public SceneInputBanPickImpl()
        {
            InputMode = ESceneInputMode.EBanPick;
            m_InputState = ESceneInputState.EPointerNone;
            m_CardLayerMask = 1 << LayerMask.NameToLayer("Front3dLayer");
            m_BanPickLayerMask = 1 << LayerMask.NameToLayer("BanPick");
        }

        /// <summary>
        /// There is no blur check here. In Stay, frames below the threshold call onPointerStay, and
        /// the frame that crosses it calls onPointerMove right away.
        /// </summary>
        public override void Update()
        {
            Boolean down = Input.touchCount > 0;
            if (down)
            {
                m_MousePosition = Input.GetTouch(0).position;
                switch (m_InputState)
                {
                    case ESceneInputState.EPointerNone:
                        m_InputState = ESceneInputState.EPointerStay;
                        m_MouseDownPosition = m_MousePosition;
                        onPointerDown(m_MousePosition);
                        break;

                    case ESceneInputState.EPointerDown:
                        break;

                    case ESceneInputState.EPointerStay:
                        if (Vector3.Distance(m_MousePosition, m_MouseDownPosition) > 0.5f)
                        {
                            m_InputState = ESceneInputState.EPointerMove;
                            onPointerMove(m_MousePosition);
                        }
                        else
                        {
                            onPointerStay(m_MousePosition);
                        }

                        break;

                    case ESceneInputState.EPointerMove:
                        onPointerMove(m_MousePosition);
                        break;
                }
            }
            else
            {
                if (m_InputState != ESceneInputState.EPointerNone)
                {
                    m_InputState = ESceneInputState.EPointerNone;
                    onPointerUp(m_MousePosition);
                }
            }
        }

        private void onPointerDown(Vector3 position)
        {
            RaycastHit hit;
            var ray = CameraMgr.Instance.SceneCamera.ScreenPointToRay(position);
            // The BanPick raycast runs only when this one misses, so an object on Front3dLayer in
            // front of a unit takes the press.
            if (Physics.Raycast(ray, out hit, Mathf.Infinity, m_CardLayerMask))
            {
                m_PointerHandler = hit.transform.GetComponent<ScenePointerHandler>();
                if (m_PointerHandler != null)
                {
                    m_PointerHandler.OnPointerDown(position);
                    m_PointerHandler.OnPointerIn(ref hit);
                }
            }
            else if (Physics.Raycast(ray, out hit, Mathf.Infinity, m_BanPickLayerMask))
            {
                if (hit.transform != null)
                {
                    // The hit transform is the single argument to the Lua function. This branch
                    // leaves m_PointerHandler untouched.
                    Singleton<LuaManager>.GetInstance().CallFunction("GameShowMode.OnClickBanPickUnits", hit.transform);
                }
            }
        }

        /// <summary>
        /// Replaces m_PointerHandler with the handler under the pointer each frame. A miss keeps
        /// the previous one.
        /// </summary>
        private void onPointerStay(Vector3 position)
        {
            RaycastHit hit;
            var ray = CameraMgr.Instance.SceneCamera.ScreenPointToRay(position);

            if (Physics.Raycast(ray, out hit, Mathf.Infinity, m_CardLayerMask))
            {
                m_PointerHandler = hit.transform.GetComponent<ScenePointerHandler>();
                if (m_PointerHandler != null)
                {
                    m_PointerHandler.OnPointerStay(position);
                }
            }
        }

        /// <summary>
        /// Intentionally empty in this mode, so dragging produces no events.
        /// </summary>
        private void onPointerMove(Vector3 position)
        {
        }

        private void onPointerUp(Vector3 position)
        {
            // A drag handler gets OnPointerOut, OnPointerDragEnd and OnPointerUp in that order. A
            // plain handler skips the drag end.
            if (m_DragPointerHandler != null)
            {
                m_DragPointerHandler.OnPointerOut(position);
                m_DragPointerHandler.OnPointerDragEnd(position);
                m_DragPointerHandler.OnPointerUp(position);

                m_DragPointerHandler = null;
            }
            else if (m_PointerHandler != null)
            {
                m_PointerHandler.OnPointerOut(position);
                m_PointerHandler.OnPointerUp(position);

                m_PointerHandler = null;
            }
        }

    }
}
