/*
 * Turns the first touch into a small pointer state machine for the card collection scene and
 * forwards the results to the ScenePointerHandler on the touched card. Each Update call reads
 * touch 0 and moves m_InputState from None to Stay on press, from Stay to Move once the finger
 * travels past a threshold, and back to None on release. A press raycasts from the scene camera: a
 * hit on the front layer swallows it, otherwise a card hit stores its handler. In Move, drag
 * events reach that handler only while the Lua collection data allows it. On release the handler
 * gets out and up and is cleared.
 */
using System;
using UnityEngine;
using LuaInterface;

namespace Chronicle
{
    public class CollectionInputImpl : SceneInputBaseImpl
    {
        private readonly Int32 m_CardLayerMask;
        private readonly Int32 m_FunctionLayerMask;
        /// <summary>
        /// Bit mask for the Front3dLayer. A hit on this layer at press time stops any card from
        /// being picked.
        /// </summary>
        private readonly Int32 m_FrontMask;
        /// <summary>
        /// None until a touch begins, Stay while the finger is near the press point, Move after it
        /// leaves that radius, and back to None on release.
        /// </summary>
        private ESceneInputState m_InputState;
        private Vector3 m_MousePosition;
        /// <summary>
        /// Screen position recorded at press. The Stay state measures drag distance from it.
        /// </summary>
        private Vector3 m_MouseDownPosition;
        /// <summary>
        /// Handler picked at press. It receives move and up events, and onPointerUp sets it back to
        /// null.
        /// </summary>
        private ScenePointerHandler m_PointerHandler;
        /// <summary>
        /// When this is non-null, onPointerUp sends the release to it instead of to
        /// m_PointerHandler.
        /// </summary>
        private ScenePointerHandler m_DragPointerHandler;

        public CollectionInputImpl()
        {
            InputMode = ESceneInputMode.ECollection;
            m_InputState = ESceneInputState.EPointerNone;
            m_FrontMask = 1 << LayerMask.NameToLayer("Front3dLayer");
            m_CardLayerMask = 1 << LayerMask.NameToLayer("Card");
        }

        public override void Update()
        {
            // Only touch input is read here, and only the first touch is tracked, even when
            // several fingers are down.
            Boolean down = Input.touchCount > 0;

            // While the UI is blurred the method returns before touching m_InputState, so the
            // state stays as it was until the blur ends.
            if (UIRoot.IsBlured()) {
                return; }

            if (down)
            {
                // Touch.position is a Vector2 in pixels. It widens to a Vector3 with z = 0, so the
                // distance check below is in screen pixels.
                m_MousePosition = Input.GetTouch(0).position;

                switch (m_InputState)
                {
                    // First frame of a touch: remember where it started and hit-test once. Later
                    // frames never raycast again.
                    case ESceneInputState.EPointerNone:
                        m_InputState = ESceneInputState.EPointerStay;
                        m_MouseDownPosition = m_MousePosition;
                        onPointerDown(m_MousePosition);
                        break;

                    case ESceneInputState.EPointerDown:
                        break;

                    case ESceneInputState.EPointerStay:
                        // Threshold of 0.5 pixels. A press at (100,200) that reads (100,200.4)
                        // stays in Stay, while (100,200.6) switches to Move. The frame that
                        // crosses forwards nothing; onPointerMove starts on the next frame.
                        if (Vector3.Distance(m_MousePosition, m_MouseDownPosition) > 0.5f)
                        {
                            m_InputState = ESceneInputState.EPointerMove;
                        }
                        break;

                    case ESceneInputState.EPointerMove:
                        onPointerMove(m_MousePosition);
                        break;
                }
            }
            else
            {
                // The state is reset before onPointerUp is called, so a release is handled once.
                // The last recorded touch position is used because no touch exists any more.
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
            // Casts a ray through the screen point using the scene camera. Both layer tests below
            // reuse it.
            var ray = CameraMgr.Instance.SceneCamera.ScreenPointToRay(position);
            if (Physics.Raycast(ray, out hit, Mathf.Infinity, m_FrontMask))
            {
                Log.LogMitanex("Hit Front Layer...");
                return;
            }

            // Reached only when the front layer was missed. The handler comes from the transform
            // of the hit collider, and it gets OnPointerDown before OnPointerIn. If the component
            // is missing, m_PointerHandler becomes null and the move and release paths do nothing.
            if (Physics.Raycast(ray, out hit, Mathf.Infinity, m_CardLayerMask))
            {
                m_PointerHandler = hit.transform.GetComponent<ScenePointerHandler>();
                if (m_PointerHandler != null)
                {
                    m_PointerHandler.OnPointerDown(position);
                    m_PointerHandler.OnPointerIn(ref hit);
                }
            }
        }

        /// <summary>
        /// Raycasts the card layer again and makes whichever handler is under the pointer the
        /// current one. A miss leaves m_PointerHandler as it was.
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

        private void onPointerMove(Vector3 position)
        {
            // CanDrag runs on every move frame, so the three Lua calls inside it repeat while the
            // finger moves.
            if (m_PointerHandler != null && CanDrag())
            {
                //拖拽卡牌
                m_PointerHandler.OnPointerMove(position);
            }
        }

        private void onPointerUp(Vector3 position)
        {
            // A drag handler takes precedence. In both branches the handler gets OnPointerOut
            // before OnPointerUp and is then cleared, so the next press starts with no handler.
            if (m_DragPointerHandler != null)
            {
                m_DragPointerHandler.OnPointerOut(position);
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


        /// <summary>
        /// Asks the Lua CardsCollectionData table for the main state, the move count for this
        /// card's Tid, and a per-card drag flag. All three calls run before any test. Each result
        /// is parsed from its ToString text. It returns true only for state 1, 3 or 5 with a count
        /// above zero and the flag set: state 3, count 2, flag true gives true, while state 2 gives
        /// false. The handler must carry a CardCollectMesh, or reading Tid throws a
        /// NullReferenceException.
        /// </summary>
        private bool CanDrag()
        {
            LuaTable cd = Singleton<LuaManager>.GetInstance().GetLuaTable("CardsCollectionData", true);
            object[] result = Singleton<LuaManager>.GetInstance().CallFunction("CardsCollectionData.GetMainState", new object[] { cd });
            int state = int.Parse(result[0].ToString());
            var cardCollectMesh = m_PointerHandler.GetComponent<CardCollectMesh>();
            object[] moveNum = Singleton<LuaManager>.GetInstance().CallFunction("CardsCollectionData.GetMoveCardSum", new object[] { cd, cardCollectMesh.Tid });
            int num = 0;
            num = int.Parse(moveNum[0].ToString());
            object[] isCardCanDrag = Singleton<LuaManager>.GetInstance().CallFunction("CardsCollectionData.GetCardCanDrag", new object[] { cd, cardCollectMesh.Tid });
            bool canDrag = false;
            canDrag = bool.Parse(isCardCanDrag[0].ToString());
            if (state == 1 || state == 3 || state == 5)
            {
                if (num > 0 && canDrag)
                {
                    return true;
                }
            }
            return false;
        }

    }
}
