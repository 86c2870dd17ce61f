/*
 * Turns a touch on a card cell in the collection view into a browse preview or into a drag that
 * selects or removes the card. Update gets the pressed cell's id from the Lua CardsCollectionData
 * table each frame, times the press, and decides from hold time and movement. A horizontal drag
 * builds a flat UI copy and a 3D big card, and shows one of them depending on which side of
 * CardCollectHandle.s_uiArea the finger is on. On release it calls Lua SelectState to select the
 * card or show removal, then tears everything down and clears the pressed cell. The copies, the
 * card id and the Lua table are static, so every cell shares one drag.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using LuaInterface;

namespace Chronicle
{
    public class CardCellMove : MonoBehaviour
    {
        /// <summary>
        /// Gesture state per touch: Down after first contact, Browse while the preview shows, Move
        /// once a copy exists; release resets it to None.
        /// </summary>
        private enum MouseState
        {
            None = 0,
            Down,
            Move,
            Browse,
        }

        /// <summary>
        /// HalfDistance is horizontal travel in screen pixels, DragAngle is degrees from
        /// horizontal, and the two sensitivities are seconds of holding.
        /// </summary>
        float HalfDistance = 30;
        float DragAngle = 30;
        float PressSensitive = 0.2f;
        float BrowseSensitive = 0.3f;
        private Vector3 BrowseCardAnchor = new Vector3(3, 0, 0);

        private Vector3 m_MousePosition; //每帧鼠标的位置
        private Vector3 m_MouseDownPosition; //鼠标按下的位置

        /// <summary>
        /// Seconds the current touch has been held; it stops growing at the larger sensitivity and
        /// resets on release.
        /// </summary>
        private float m_PressTime;
        /// <summary>
        /// Static, so the pressed card id is shared by every cell instance; Update writes it
        /// directly through TryParse, and DestroyCard resets it to 0.
        /// </summary>
        private static int m_tid;
        public static int CardTid
        {
            set { m_tid = value; }
            get { return m_tid; }
        }

        public static GameObject s_copyCell;
        public static GameObject s_bigCard;
        public static UnityEngine.UI.ScrollRect scrollRect;
        public static LuaInterface.LuaTable s_CardsCollectionData = null;
        public static CardCollectMove s_ccm;

        private bool m_browseLock = false;
        private bool m_removeCardLock = false;

        public string s_drag_effect_monster_path = "Effect/prefab/KaZu/FX_KaZu_KaPaiMove01.prefab";
        public string s_drag_effect_assist_path = "Effect/prefab/KaZu/FX_KaZu_KaPaiMove02.prefab";
        public string s_dragMonsterName = "MonsterMove";
        public string s_dragAssistName = "AssistName";
        public string s_drag_effect_path = "Effect/prefab/KaZu/FX_KaZu_KaPaiMove{0}.prefab";
        public string s_drag_effect_name = "DragMoveName";
        /// <summary>
        /// Instance field despite its prefix; holds the loaded drag effect, which ShowDragEffect
        /// reuses across frames.
        /// </summary>
        public GameObject s_dragEffect;
        public static float s_Book_Z = 0;

        void Start()
        {
            gameObject.layer = LayerMask.NameToLayer("UI");
            GameObject book = GameObject.Find("Stage_Book");
            // Screen-space depth of the book stage object; Stage_Book must exist when a cell
            // starts.
            s_Book_Z = CameraMgr.Instance.SceneCamera.WorldToScreenPoint(book.transform.position).z;
            m_MouseState = MouseState.None;

            // The Lua table and the scroll view are looked up once and cached in statics for all
            // cells.
            if (s_CardsCollectionData == null)
            {
                s_CardsCollectionData = Singleton<LuaManager>.GetInstance().GetLuaTable("CardsCollectionData", true);
            }
            if (scrollRect == null)
            {
                GameObject go = GameObject.Find("PackScrollView");
                if (null != go)
                {
                    scrollRect = go.GetComponent<UnityEngine.UI.ScrollRect>();
                }
            }
            
        }

        private MouseState m_MouseState;

        void Update()
        {
            // Only the first touch is read; mouse input is not used.
            bool pointerDown = Input.touchCount > 0;

            //如果UI被模糊了 || 已经存在被复制出来的Card
            if (UIRoot.IsBlured() || CardCollectHandle.s_copyCard != null )
            {
                return;
            }
            // 获取选中的tid
            object[] objects = Singleton<LuaManager>.GetInstance().CallFunction("CardsCollectionData.GetPressCell", s_CardsCollectionData);
            // The pressed cell id comes back from Lua. An empty result, a non-numeric value
            // (TryParse leaves 0), a zero id, or a null value whose ToString throws all end the
            // frame before any touch handling.
            if (objects.Length > 0)
            {
                try
                {
                    Int32.TryParse(objects[0].ToString(), out m_tid);
                    if (m_tid == 0)
                        return;
                }
                catch
                {
                    return;
                }
            }
            else
                return;

            if (pointerDown)
            {
                m_MousePosition = Input.GetTouch(0).position;
                if (m_MouseState == MouseState.None)
                {
                    m_MouseDownPosition = m_MousePosition;
                    m_MouseState = MouseState.Down;
                }

                // Nothing is decided during the first 0.2 seconds of a press.
                if (m_PressTime >= PressSensitive)
                {
                    if (s_copyCell == null)  //没有生成卡牌
                    {
                        float distanceX = Mathf.Abs(m_MousePosition.x - m_MouseDownPosition.x);
                        // 57.29578 converts the arctangent from radians to degrees. Example: 40 px
                        // right and 10 px up gives about 14 degrees, under 30, and 40 exceeds 30
                        // px, so the drag starts. With no horizontal movement the division gives
                        // infinity (90 degrees) or NaN, and neither passes.
                        float angle = 57.29578f * Mathf.Atan(Mathf.Abs(m_MousePosition.y - m_MouseDownPosition.y) / Mathf.Abs(m_MousePosition.x - m_MouseDownPosition.x));
                        if (distanceX > HalfDistance && angle <= DragAngle)
                        {
                            CreateCopy();
                            HideBrowse();
                        }
                        else if (m_PressTime > BrowseSensitive && !m_browseLock)
                        {
                            // Browsing needs a hold past 0.3 s without a qualifying drag;
                            // m_browseLock stops the preview from being shown again every frame.
                            ShowBrowse();
                        }
                    }
                    else 
                    {
                        // Disabling the scroll view keeps the drag from scrolling the list; the
                        // release branch turns it back on.
                        scrollRect.enabled = false;
                        if (s_copyCell != null)
                        {
                            if (m_MouseState == MouseState.Browse)
                            {
                                HideBrowse();
                            }
                            m_MouseState = MouseState.Move;
                            // Right of s_uiArea the flat UI copy follows the finger; at or left of
                            // it the big 3D card takes over, with the drag effect attached.
                            if (m_MousePosition.x > CardCollectHandle.s_uiArea)  //卡牌进行移动
                            {
                                s_copyCell.SetActive(true);
                                s_bigCard.SetActive(false);
                                s_copyCell.transform.localPosition = UIRoot.ScreenToLocal(m_MousePosition);
                            }
                            else
                            {
                                    s_copyCell.SetActive(false);
                                    s_bigCard.SetActive(true);
                                    ShowDragEffect(s_bigCard, s_bigCard.transform.position);
                            }
                        }
                    }
                }

                // Example: with 0.2 and 0.3 the timer stops adding once it reaches 0.3, so a long
                // hold does not grow it further.
                if (m_PressTime < Math.Max(PressSensitive, BrowseSensitive))
                {
                    m_PressTime += Time.deltaTime;
                }
            }
            else  //没有任何按下，重置移动标记
            {
                // Release path. It runs only while Lua still reports a pressed cell, and
                // ClearPressCell below makes later frames return early.
                HideBrowse();
                m_PressTime = 0;
                if (m_MouseState != MouseState.None)
                {
                    // Releases from Down or Browse make no SelectState call; only a Move chooses
                    // between removal (left of s_uiArea) and selection.
                    if (m_MouseState != MouseState.Browse)
                    {
                        if (m_MouseState == MouseState.Move)
                        {
                            if (m_MousePosition.x < CardCollectHandle.s_uiArea )
                            {
                                Singleton<LuaManager>.GetInstance().CallFunction("SelectState.ShowRemoveCard", CardTid);
                            }
                            else
                            {
                                Singleton<LuaManager>.GetInstance().CallFunction("SelectState.SelectCard", CardTid);
                            }
                        }
                    } 
                    // Teardown runs for any state other than None, so a half-started gesture
                    // leaves no copy or card behind.
                    DestroyCopy();
                    DestroyCard();
                }
                Singleton<LuaManager>.GetInstance().CallFunction("CardsCollectionData.ClearPressCell", s_CardsCollectionData);
                UIRoot.HideActionBlock();
                m_MouseState = MouseState.None;
                scrollRect.enabled = true;
            }
        }

        private Transform appearEffect;

        private Coroutine m_co;

        void CreateCopy()
        {
            object[] objects = Singleton<LuaManager>.GetInstance().CallFunction("CardsCollectionData.GetPressCellGo", s_CardsCollectionData);
            // The Lua call must return at least one value, and the cast throws if that value is
            // not a GameObject.
            GameObject source = (GameObject)objects[0];
            if (source != null)
            {
                s_copyCell = Instantiate(source) as GameObject;
                s_copyCell.name = "CardCell_Copy";
                s_copyCell.transform.SetParent(UIRoot.GetCanvas());
                s_copyCell.transform.localScale = Vector3.one;
                // The count part is hidden on the copy only; the source cell keeps it.
                Transform numPart = s_copyCell.transform.Find("numPart");
                if (null != numPart)
                {
                    numPart.gameObject.SetActive(false);
                }
                RectTransform rectTran = s_copyCell.GetComponent<RectTransform>();
                rectTran.anchorMin = new Vector2(0.5f, 0.5f);
                rectTran.anchorMax = new Vector2(0.5f, 0.5f);
                Transform fly = s_copyCell.transform.Find("FX_Ui_CardCell_Fly");
                fly.gameObject.SetActive(true);
                appearEffect = s_copyCell.transform.Find("FX_Ui_CardCell_ChuFa");
                appearEffect.gameObject.SetActive(true);
                // The appear effect is moved to the canvas, so destroying the copy later does not
                // destroy it and DestroyCopy can still clone it.
                appearEffect.SetParent(UIRoot.GetCanvas());
                // This callback only hides the effect; the object stays as the template that
                // DestroyCopy clones.
                AnimationClipPlayFinished acpf = appearEffect.gameObject.AddComponent<AnimationClipPlayFinished>();
                acpf.Func = () =>
                {
                    appearEffect.gameObject.SetActive(false);
                };

                CreateCard();
            }
        }

        void DestroyCopy()
        {
            if (s_copyCell != null)
            {
                // The clone carries the AnimationClipPlayFinished added in CreateCopy, so
                // GetComponent finds it, and this clone is destroyed rather than hidden when its
                // clip ends. appearEffect must already have been set by CreateCopy.
                Transform tmpAppear = Instantiate(appearEffect);
                tmpAppear.SetParent(UIRoot.GetCanvas());
                tmpAppear.gameObject.SetActive(true);
                AnimationClipPlayFinished acpf = tmpAppear.gameObject.GetComponent<AnimationClipPlayFinished>();
                acpf.Func = () =>
                {
                    Destroy(tmpAppear.gameObject);
                };
                UIRoot.ExitFront(s_copyCell);
                Destroy(s_copyCell);
            }
        }

        Action<int> m_action;

        void CreateCard()
        {
                // Passed to CreateCollectCard as a callback. When it fires, it brings the big card
                // to the front layer and asks Lua to treat the card as temporarily removed.
                m_action = (a) =>
                {
                    EnterFront();
                    Singleton<LuaManager>.GetInstance().CallFunction("SelectState.TmpRemoveCard", CardTid);
                };
                GameObject obj = Singleton<CharacterMgr>.GetInstance().CreateCollectCard((uint)CardTid, null, m_action, true);
                obj.name = "copy Big_Card";
                // Rotated 90 degrees on X and scaled up; CardCollectMove then keeps the card under
                // the pointer.
                obj.transform.localRotation = Quaternion.Euler(new Vector3(90f, 0, 0));
                obj.transform.localScale = new Vector3(5.5f, 5.5f, 11);
                s_ccm = obj.AddComponent<CardCollectMove>();
                s_ccm.FollowPointer();
                CardCollectMesh ccm = obj.GetComponent<CardCollectMesh>();
                if (null != ccm)
                {
                    ccm.SetDepth(50, ERenderQueue.CardInHandStartQueue); 
                }

                // Stored last, so s_bigCard is set only once the card is configured; EnterFront
                // reads it when m_action fires.
                s_bigCard = obj;
        }

        void EnterFront()
        {
            UIRoot.EnterFront(s_bigCard);
        }

        public void ShowDragEffect(GameObject target, Vector3 position)
        {
            try
            {
                // On first use the effect loads asynchronously; later calls only re-parent and
                // move the cached object. If the target is gone when loading ends, the loaded
                // object is destroyed instead of kept.
                if (s_dragEffect == null)
                {
                    string path = CardCollectMesh.GetDragPath((uint)CardTid);
                    SingletonComponent<EffectManager>.GetInstance().Load(null, path, s_drag_effect_name, (go) =>
                    {
                        if (target == null)
                        {
                            Destroy(go);
                        }
                        else
                        {
                            s_dragEffect = go;
                            s_dragEffect.SetActive(true);
                            s_dragEffect.transform.SetParent(target.transform);
                            s_dragEffect.transform.position = position;
                            s_dragEffect.transform.localScale = Vector3.one;
                            s_dragEffect.transform.localRotation = Quaternion.Euler(Vector3.zero);
                        }
                    });
                }
                else { 
                    if (target == null)
                    {
                        Destroy(s_dragEffect);
                    }
                    else
                    {
                        s_dragEffect.SetActive(true);
                        s_dragEffect.transform.SetParent(target.transform);
                        s_dragEffect.transform.position = position;
                        s_dragEffect.transform.localScale = Vector3.one;
                        s_dragEffect.transform.localRotation = Quaternion.Euler(Vector3.zero);
                   }
                }

            }
            catch (Exception ex)
            {
                // Failures are logged rather than thrown, so a problem with the effect does not
                // stop the drag handling in Update.
                Debug.LogError(ex.ToString());
            }
        }

        public void HideDragEffect()
        {
            // After Destroy, Unity compares s_dragEffect equal to null, so the next ShowDragEffect
            // loads a new effect.
            Destroy(s_dragEffect);
        }

        void DestroyCard()
        {
            if (s_bigCard != null)
            {
                UIRoot.ExitFront(s_bigCard);
                Destroy(s_bigCard);
                HideDragEffect();
                // Clearing the static id and the Lua pressed cell makes Update return early until
                // a new cell is pressed.
                CardTid = 0;
                m_action = null;
                Singleton<LuaManager>.GetInstance().CallFunction("CardsCollectionData.ClearPressCell", s_CardsCollectionData);
            }
        }

        void ShowBrowse()
        {
            // The lock and the Browse state are set even when CardTid is 0; in that case no
            // preview appears.
            m_browseLock = true;
            if (CardTid != 0)
            {
                CardBrowseMgr.Instance.ShowBrowseCard((uint)CardTid, BrowseCardAnchor);
            }
            m_MouseState = MouseState.Browse;
        }

        void HideBrowse()
        {
            // Clearing the lock lets the next long hold show the preview again.
            m_browseLock = false;
            CardBrowseMgr.Instance.HideBrowseCard();
        }
    }
}
