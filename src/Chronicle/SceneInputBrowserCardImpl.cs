/*
 * Turns the first touch into a small pointer state machine and forwards its events to the
 * ScenePointerHandler on whichever object in the "Card" layer is under the finger. SceneInputMgr
 * calls Update once per frame while this mode is active. When a touch begins, it raycasts and
 * sends down then in. Once the finger has moved more than 0.5 from where it started, every later
 * frame raycasts again and moves the in/out pair to whichever card is now hit. On release, and in
 * Reset when the mode is switched away, the held handler gets out then up and is dropped.
 */
using UnityEngine;

namespace Chronicle
{
    public class SceneInputBrowserCardImpl : SceneInputBaseImpl
    {
        /// <summary>
        /// Mask with only the "Card" layer bit set, so the raycasts here see nothing but cards.
        /// </summary>
        readonly int m_CardLayerMask;

        /// <summary>
        /// Last touch position. It is kept after the finger lifts because the touch can no longer
        /// be read on the release frame.
        /// </summary>
        private Vector3 m_MousePosition;
        /// <summary>
        /// Where the current touch began, used for the move threshold.
        /// </summary>
        private Vector3 m_MouseDownPosition;
        /// <summary>
        /// Moves None -&gt; Stay on touch start, Stay -&gt; Move past the threshold, and any state
        /// -&gt; None on release.
        /// </summary>
        private ESceneInputState m_InputState;
        /// <summary>
        /// Handler currently pressed or hovered. It is null when the ray hit no card or the card
        /// had no handler component.
        /// </summary>
        private ScenePointerHandler m_PointerHandler;

        public SceneInputBrowserCardImpl()
        {
            InputMode = ESceneInputMode.EBrowserCard;

            m_InputState = ESceneInputState.EPointerNone;
            m_CardLayerMask = 1 << LayerMask.NameToLayer("Card");
        }

        public override void Update()
        {
            // Only touch 0 is read; the mouse is not polled here.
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
                            // Positions are screen pixels. A touch at (100,100) held at
                            // (100,100.4) stays put, but at (100,101) it switches to Move. Once in
                            // Move, returning to the start point does not go back to Stay.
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
                // The first frame with no touches counts as the release and reports the last known
                // position.
                if (m_InputState != ESceneInputState.EPointerNone)
                {
                    m_InputState = ESceneInputState.EPointerNone;
                    onPointerUp(m_MousePosition);
                }
            }
        }

        public override void Reset()
        {
            // Sends the same out-then-up pair as a release, so a handler is not left pressed when
            // SceneInputMgr switches modes.
            if (m_PointerHandler != null)
            {
                m_PointerHandler.OnPointerOut(m_MousePosition);
                m_PointerHandler.OnPointerUp(m_MousePosition);

                m_PointerHandler = null;
            }
        }

        private void onPointerDown(Vector3 position)
        {
            Ray ray = CameraMgr.Instance.SceneCamera.ScreenPointToRay(position);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, float.PositiveInfinity, m_CardLayerMask))
            {
                // The collider may lack a handler. In that case nothing is sent until a later move
                // frame picks up a card.
                m_PointerHandler = hit.transform.GetComponent<ScenePointerHandler>();
                if (m_PointerHandler != null)
                {
                    m_PointerHandler.OnPointerDown(position);
                    // Down is sent before in, so a handler sees the press before it is marked as
                    // hovered.
                    m_PointerHandler.OnPointerIn(ref hit);
                }
            }
        }

        private void onPointerStay(Vector3 position)
        {
        }

        private void onPointerMove(Vector3 position)
        {
            Ray ray = CameraMgr.Instance.SceneCamera.ScreenPointToRay(position);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, float.PositiveInfinity, m_CardLayerMask))
            {
                // The finger dragged onto a card after pressing on nothing, so that card gets in
                // without a down.
                if (m_PointerHandler == null)
                {
                    m_PointerHandler = hit.transform.GetComponent<ScenePointerHandler>();
                    if (m_PointerHandler != null) m_PointerHandler.OnPointerIn(ref hit);
                }
                else if (hit.transform != m_PointerHandler.transform)
                {
                    // The old card gets out before the new one gets in. If the new collider has no
                    // handler, the field becomes null.
                    m_PointerHandler.OnPointerOut(position);
                    m_PointerHandler = hit.transform.GetComponent<ScenePointerHandler>();
                    if (m_PointerHandler != null) m_PointerHandler.OnPointerIn(ref hit);
                }
            }
            else
            {
                // The ray left every card, so the hovered one is released from hover but gets no
                // up.
                if (m_PointerHandler != null)
                {
                    m_PointerHandler.OnPointerOut(position);

                    m_PointerHandler = null;
                }
            }
        }

        private void onPointerUp(Vector3 position)
        {
            // If the finger ended off every card, the handler was already cleared, so no up is
            // sent.
            if (m_PointerHandler != null)
            {
                m_PointerHandler.OnPointerOut(position);
                m_PointerHandler.OnPointerUp(position);

                m_PointerHandler = null;
            }
        }
    }
}
