/*
 * Runs the same touch state machine as the browser mode but adds dragging and a start button. A
 * pressed card whose handler reports CanBeDragged becomes the drag handler. From then on, move
 * frames skip raycasting and send it OnPointerDrag, and release sends out, drag end and up before
 * DragEndCallback fires. A press that misses every card but hits the "StartButton" layer calls a
 * Lua function instead. Reset, run by SceneInputMgr on a mode switch, returns a dragged CardHandle
 * to the hand and hides the browse card.
 */
using UnityEngine;
using System;

namespace Chronicle
{
    public class SceneInputShowCardImpl : SceneInputBaseImpl
    {
        readonly int m_CardLayerMask;
        /// <summary>
        /// The initializer is overwritten in the constructor.
        /// </summary>
        readonly int m_StartButtonLayerMask = 0;

        private Vector3 m_MousePosition;
        private Vector3 m_MouseDownPosition;
        private ESceneInputState m_InputState;
        /// <summary>
        /// Press or hover target. Starting a drag moves it into m_DragPointerHandler and clears
        /// this field.
        /// </summary>
        private ScenePointerHandler m_PointerHandler;
        /// <summary>
        /// While this is non-null, move frames do no raycast and only forward OnPointerDrag.
        /// </summary>
        private ScenePointerHandler m_DragPointerHandler;

        /// <summary>
        /// Static, so they are shared by every instance. Both receive the dragged object's
        /// GameObject.
        /// </summary>
        public static Action<GameObject> DragStartCallback { get; set; }
        public static Action<GameObject> DragEndCallback { get; set; }

        public SceneInputShowCardImpl()
        {
            InputMode = ESceneInputMode.EShowCard;

            m_InputState = ESceneInputState.EPointerNone;
            m_CardLayerMask = 1 << LayerMask.NameToLayer("Card");
            m_StartButtonLayerMask = 1 << LayerMask.NameToLayer("StartButton");
        }

        public override void Update()
        {
            var isEvent = Input.touchCount > 0;
            if (isEvent)
            {
                m_MousePosition = Input.GetTouch(0).position;

                switch (m_InputState)
                {
                    case ESceneInputState.EPointerNone:
                        {
                            m_InputState = ESceneInputState.EPointerStay;
                            m_MouseDownPosition = m_MousePosition;
                            onPointerDown(m_MousePosition);
                        }
                        break;

                    case ESceneInputState.EPointerDown:
                        break;

                    case ESceneInputState.EPointerStay:
                        {
                            // The same 0.5-pixel threshold as the browser mode separates a hold
                            // from a move.
                            if (Vector3.Distance(m_MousePosition, m_MouseDownPosition) > 0.5f)
                            {
                                m_InputState = ESceneInputState.EPointerMove;
                                onPointerMove(m_MousePosition);
                            }
                            else
                            {
                                onPointerStay(m_MousePosition);
                            }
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

        public override void Reset()
        {
            // Only a CardHandle being dragged is sent back to the hand with its sound and effects.
            // A drag on any other handler is just dropped.
            var cardHd = m_DragPointerHandler as CardHandle;
            if (cardHd != null)
            {
                CheckPoint.Instance.MoveCardToHand(cardHd);
                SingletonComponent<AudioManager>.GetInstance().PlaySound(30060022);
                CheckPoint.Instance.PlayAllPointEffects(EPointEffectType.ECardPress, "FX_ChangJing_JieDianTuoDong_Over", true);
                CheckPoint.Instance.PlayAllPointEffects(EPointEffectType.ECardAdsorb, "FX_ChangJing_JieDianXuanTin_Over", true);
            }

            m_DragPointerHandler = null;

            CardBrowseMgr.Instance.HideBrowseCard();
        }

        /// <summary>
        /// Lets outside code start a drag on an object. The object must carry a
        /// ScenePointerHandler, because the result is used without a null check. The start position
        /// is the current touch from SceneInputMgr, or zero if no finger is down.
        /// </summary>
        public void SetDragPointerHandler(GameObject obj)
        {
            m_DragPointerHandler = obj.GetComponent<ScenePointerHandler>();
            m_DragPointerHandler.OnPointerDragStart(SceneInputMgr.Instance.GetPointer());

            // Clearing the press target makes later move frames go to the drag branch instead of
            // hover tracking.
            m_PointerHandler = null;

            if(DragStartCallback != null)
            {
                DragStartCallback(obj);
            }
        }

        private void onPointerDown(Vector3 position)
        {
            Ray ray = CameraMgr.Instance.SceneCamera.ScreenPointToRay(position);
            RaycastHit hit;

            // Cards take priority, so the start button is tested only when no card was hit.
            if (Physics.Raycast(ray, out hit, float.PositiveInfinity, m_CardLayerMask))
            {
                m_PointerHandler = hit.transform.GetComponent<ScenePointerHandler>();
                if (m_PointerHandler != null)
                {
                    m_PointerHandler.OnPointerDown(position);
                    m_PointerHandler.OnPointerIn(ref hit);
                }
            }
            else if(Physics.Raycast(ray, out hit, float.PositiveInfinity, m_StartButtonLayerMask))
            {
                // Invoked on touch-down, not on release.
                Singleton<LuaManager>.GetInstance().CallFunction("GameShowMode.OnStartButtonClick");
            }
        }

        private void onPointerStay(Vector3 position)
        {
        }

        private void onPointerMove(Vector3 position)
        {
            Ray ray = CameraMgr.Instance.SceneCamera.ScreenPointToRay(position);

            if (m_DragPointerHandler == null)
            {
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, float.PositiveInfinity, m_CardLayerMask))
                {
                    if (m_PointerHandler == null)
                    {
                        m_PointerHandler = hit.transform.GetComponent<ScenePointerHandler>();
                        if (m_PointerHandler != null)
                            m_PointerHandler.OnPointerIn(ref hit);
                    }
                    else if (m_PointerHandler.CanBeDragged(hit.point, true))
                    {
                        m_DragPointerHandler = m_PointerHandler;
                        // The press target becomes the drag target. It gets no out, and the move
                        // that started the drag is not sent as OnPointerDrag.
                        m_DragPointerHandler.OnPointerDragStart(position);
                        m_PointerHandler = null;

                        if(DragStartCallback != null)
                        {
                            DragStartCallback(m_DragPointerHandler.gameObject);
                        }
                    }
                    else if (hit.transform != m_PointerHandler.transform)
                    {
                        m_PointerHandler.OnPointerOut(position);
                        m_PointerHandler = hit.transform.GetComponent<ScenePointerHandler>();
                        if (m_PointerHandler != null)
                            m_PointerHandler.OnPointerIn(ref hit);
                    }
                }
                else
                {
                    if (m_PointerHandler != null)
                    {
                        // The ray has left every card, so the handler is asked with the screen
                        // position and isWorldPos set to false. Pulling a card off itself can
                        // still start a drag.
                        if (m_PointerHandler.CanBeDragged(position, false))
                        {
                            m_DragPointerHandler = m_PointerHandler;
                            m_DragPointerHandler.OnPointerDragStart(position);

                            if (DragStartCallback != null)
                            {
                                DragStartCallback(m_DragPointerHandler.gameObject);
                            }
                        }
                        else
                        {
                            m_PointerHandler.OnPointerOut(position);
                        }
                         
                        // Cleared in both cases: either the drag field now holds the handler, or
                        // it was sent out.
                        m_PointerHandler = null;
                    }
                }
            }
            else
            {
                m_DragPointerHandler.OnPointerDrag(position);
            }
        }

        private void onPointerUp(Vector3 position)
        {
            // Release order for a drag is out, drag end, up, then the callback, with the field
            // cleared last.
            if (m_DragPointerHandler != null)
            {
                m_DragPointerHandler.OnPointerOut(position);
                m_DragPointerHandler.OnPointerDragEnd(position);
                m_DragPointerHandler.OnPointerUp(position);

                if(DragEndCallback != null)
                {
                    DragEndCallback(m_DragPointerHandler.gameObject);
                }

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
