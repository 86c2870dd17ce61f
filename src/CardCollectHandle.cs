/*
 * Drives a collection card through press, drag and release. On press the handle records the card's
 * local and world position and starts a press timer. The first pointer move clones the card into a
 * draggable copy, provided no copy exists and CardCellMove.s_bigCard is null. The copy follows the
 * pointer through CardCollectMove, gets a drag effect, and is moved into the front layer once its
 * mesh exists. On release, a drop right of s_uiArea sends the card's tid to Lua and deletes the
 * copy. A short press on a card sends that card to Lua, and every other case tweens the copy back.
 * s_copyCard is static, so every handle shares the single copy.
 */
using UnityEngine;
using System.Collections;
using Chronicle;
using DG.Tweening;

public class CardCollectHandle : ScenePointerHandler
{
    /// <summary>
    /// Single-bit layer masks, built from layer names in Awake and used as raycast filters in
    /// OnPointerUp.
    /// </summary>
    private static int s_CardLayerMask;
    private static int s_UILayerMask;
    private static int s_FrontLayerMask;
    private static Vector2 s_CardSize = new Vector2(3.4f, 4.8f);
    public static CardCollectMove CardCollectMove;
    /// <summary>
    /// The copy currently being dragged, or null when there is none; OnPointerMove creates a copy
    /// only while this is null.
    /// </summary>
    public static GameObject s_copyCard { set; get; }
    /// <summary>
    /// Tid of the card that was cloned, captured in CreateCopyCard so that OnPointerUp can report
    /// it after the drop.
    /// </summary>
    private static uint s_copyTid { set; get; }
    /// <summary>
    /// Set in OnPointerIn; BackToOrigin tweens the copy back to this local position, and BackEffect
    /// places the return effect at the matching world position.
    /// </summary>
    private Vector3 s_originPos;
    private Vector3 s_originWorldP;
    private Vector3 m_mouseDown;
    /// <summary>
    /// Grows by Time.deltaTime on each OnPointerMove call; OnPointerUp compares it with
    /// LongPressTime to tell a click from a hold.
    /// </summary>
    private float m_touchTime;        //普通长按时间
    const float LongPressTime = 0.3f;       //长按时间为0.3秒
    private bool m_pressing;

    //UI区域边界
    public static float s_uiArea;

    //拖拽特效资源地址
    private string dragPath = "Effect/prefab/KaZu/FX_KaZu_KaPaiMove01.prefab";
    private string dragName = "MonsterMove";
    private GameObject dragEffect;
    public BaseMesh BaseMesh { get { return m_BaseMesh; } set { m_BaseMesh = value; } }

    protected Vector3 m_PointerEnterPos;
    protected Plane m_ZTestPlane;
    /// <summary>
    /// While true, OnPointerUp returns before doing anything, so the copy and the press state stay
    /// as they are.
    /// </summary>
    private static bool m_actionBlock = false;

    //处理普通UI界面的操作阻挡
    public static void SetActionBlock(bool value) {
        m_actionBlock = value;
    }
    //用它来处理新手指引动阻挡
    public static bool ActionBlock() {
        return m_actionBlock;
    }



    public virtual void Awake()
    {
        s_CardLayerMask = 1 << LayerMask.NameToLayer("Card");
        s_UILayerMask = 1 << LayerMask.NameToLayer("UI");
        s_FrontLayerMask = 1 << LayerMask.NameToLayer("Front3dLayer");

        // Fallback boundary, used when Stage_Book/Right is not found; otherwise it is replaced by
        // the screen x of the book's right page.
        s_uiArea = 900;

        GameObject book = GameObject.Find("Stage_Book/Right");
        if (book != null)
        {
            s_uiArea = UIRoot.WorldPointToScreenPoint(book.transform.position).x;
        }
    }

    /// <summary>
    /// Stores the card's screen position with z cleared, saves the return positions, and restarts
    /// the press timer for a new press.
    /// </summary>
    public override void OnPointerIn(ref RaycastHit hitInfo)
    {
        m_PointerEnterPos = CameraMgr.Instance.SceneCamera.WorldToScreenPoint(hitInfo.transform.position);
        m_PointerEnterPos.z = 0f;

        s_originPos = gameObject.transform.localPosition;
        s_originWorldP = gameObject.transform.position;
        //记录点击位置
        m_mouseDown = gameObject.transform.position;

        //给出拖拽状态
        m_pressing = true;
        m_touchTime = 0;
    }

    BaseMesh m_BaseMesh;
    /// <summary>
    /// Instantiate copies every component, so the copy also carries this handle and its mesh; it
    /// gets the same parent and local transform so it appears exactly over the original.
    /// </summary>
    private void CreateCopyCard()
    {
        s_copyTid = this.BaseMesh.Tid;
        GameObject copyCard = GameObject.Instantiate(gameObject);

        copyCard.name = "copy Card";
        copyCard.transform.SetParent(gameObject.transform.parent);
        copyCard.transform.localPosition = gameObject.transform.localPosition;
        copyCard.transform.localRotation = gameObject.transform.localRotation;
        copyCard.transform.localScale = gameObject.transform.localScale;

        CardCollectMove = copyCard.AddComponent<CardCollectMove>();
        CardCollectMove.FollowPointer();
        s_copyCard = copyCard;

        //加载拖拽特效
        SingletonComponent<EffectManager>.GetInstance().Load(null, dragPath, dragName, (go) =>
        {
            // The callback may run after the drag has already ended; if no copy exists by then,
            // the loaded effect is destroyed instead of attached.
            if (s_copyCard == null)
            {
                Destroy(go);
            }
            else
            {
                dragEffect = go;
                dragEffect.SetActive(true);
                // Parenting the effect to the copy makes it travel with the copy and be destroyed
                // along with it.
                dragEffect.transform.SetParent(copyCard.transform);
                dragEffect.transform.localScale = UnityEngine.Vector3.one;
                dragEffect.transform.position = copyCard.transform.position;
                dragEffect.transform.localRotation = Quaternion.Euler(Vector3.zero);
            }
        });

        //将副本改层级
        CardCollectMesh copyCardMesh = (CardCollectMesh)s_copyCard.GetComponent<CardCollectMesh>();
        if (null != copyCardMesh)
        {
            //mesh自身
            copyCardMesh.SetDepth(50, ERenderQueue.CardInHandStartQueue);
        }

        // Front-layer entry is deferred to a coroutine, which waits until the copy's mesh
        // component can be found.
        StartCoroutine(_EnterFront());
    }

    //進入Front特效層
    IEnumerator _EnterFront()
    {
        CardCollectMesh cardcellmesh = null;
        while (null == cardcellmesh)
        {
            yield return null;
            //增加销毁时，当作副本的卡牌销毁判断
            if (s_copyCard != null)
            {
                cardcellmesh = s_copyCard.GetComponentInChildren<CardCollectMesh>();
            }
            else
            {
                StopAllCoroutines();
            }
        }

        Transform transCardAppear = s_copyCard.transform.Find("CardAppear");
        if (null != transCardAppear)
        {
            transCardAppear.gameObject.SetActive(false);
        }

        UIRoot.EnterFront(s_copyCard, null, false);
    }

    /// <summary>
    /// Only the first move of a press creates the copy, because later moves see s_copyCard already
    /// set.
    /// </summary>
    public override void OnPointerMove(Vector3 position)
    {
        //长按计时开始
        m_touchTime += Time.deltaTime;

        if (null == s_copyCard &&
            null == CardCellMove.s_bigCard)
        {
            CreateCopyCard();
        }
    }

    /// <summary>
    /// Decides how a release ends. A hit on the front layer with the copy present and x above
    /// s_uiArea (for example x = 1000 with the default 900) selects the card. The same hit at x =
    /// 500 tweens the copy back. Without a front hit, a press under LongPressTime that lands on a
    /// card clicks it; everything else tweens back.
    /// </summary>
    public override void OnPointerUp(Vector3 position)
    {
        RaycastHit hit;
        Ray ray = CameraMgr.Instance.SceneCamera.ScreenPointToRay(position);

        if (ActionBlock()) {
            //处理阻挡
            Debug.LogError("handle return .................");
            return;
        }
        UIRoot.HideActionBlock();

        if (Physics.Raycast(ray, out hit, float.PositiveInfinity, s_FrontLayerMask))
        {
            //弹出卡牌信息窗
            if (s_copyCard != null)
            {
                if (position.x > s_uiArea)
                {
                    //发送卡牌详解信息
                    Singleton<LuaManager>.GetInstance().CallFunction("SelectState.SelectCard", s_copyTid);
                    if (CardCollectMove != null)
                    {
                        CardCollectMove.StopMove();
                    }

                    DeleteCopyCard();
                }
                else {
                    BackToOrigin();
                }
            }
            // A front-layer hit always ends the release here, even when no copy exists.
            return;
        }

        bool CardRes = Physics.Raycast(ray, out hit, float.PositiveInfinity, s_CardLayerMask);
        //长按功能不在此处的功能范围之内,目前满足需求
        if (m_touchTime < LongPressTime)
        {
            // hit.transform is null when the card-layer raycast hit nothing.
            if (null != hit.transform)
            {
                //点击了卡牌---在做任务和挂到背包-放回去是一样的操作
                Singleton<LuaManager>.GetInstance().CallFunction("SelectState.ClickCard", hit.transform);
                if (CardCollectMove != null)
                {
                    CardCollectMove.StopMove();
                }

                DeleteCopyCard();
            }
            else
            {
                //弹回去
                BackToOrigin();
            }
        }
        else
        {
            BackToOrigin();
        }
    }

    public override void OnPointerOut(Vector3 position)
    {
    }

    public override void OnPointerDragStart(Vector3 position)
    {
        // Horizontal plane through the card's current position, built when a drag starts.
        m_ZTestPlane = new Plane(Vector3.up, transform.position);
    }
    public override void OnPointerDrag(Vector3 position)
    {
        RaycastHit hit;
    }

    //销毁副本
    private void DeleteCopyCard()
    {
        m_pressing = false;
        m_touchTime = 0;

        //删除副本卡牌
        if (s_copyCard != null)
        {
            //既然要弹回去 一定要退出Front层 
            UIRoot.ExitFront(s_copyCard);
            Destroy(s_copyCard);
            s_copyCard = null;
        }
    }

    //清理副本，归还卡牌
    private void BackToOrigin()
    {
        m_pressing = false;
        m_touchTime = 0;
        Debug.LogError("BackToOrigin");

        if (s_copyCard != null)
        {
            TweenLocal tl = s_copyCard.AddComponent<TweenLocal>();
            tl.Inter_P_R(s_copyCard.transform.localPosition, s_originPos, new Vector3(0, 180, 0), 0.13f, 0.93f, () =>
            {
                UIRoot.ExitFront(s_copyCard);
                BackEffect();
                DeleteCopyCard();
            });
        }
    }

    //返回动画
    private void BackEffect() {
        if (dragEffect == null)
        {
            return;
        }
        m_backEffect = GameObject.Instantiate(dragEffect);
        m_backEffect.transform.SetParent(s_copyCard.transform);
        m_backEffect.transform.localScale = UnityEngine.Vector3.one;
        m_backEffect.transform.position = s_originWorldP;
        // SetParent keeps the world position by default, so the clone stays at s_originWorldP
        // after it is moved to the canvas.
        m_backEffect.transform.SetParent(UIRoot.GetCanvas());
        m_backEffect.SetActive(true);
        m_backEffect.transform.rotation = Quaternion.Euler(new Vector3(90, 0, 0));

        StartCoroutine(DestroyBackEffect());
    }
    private GameObject m_backEffect;
    //返回牌播放动画
    private IEnumerator DestroyBackEffect()
    {
        Destroy(dragEffect);
        s_copyCard.SetActive(false);

        //确保动画完整播放完
        yield return new WaitForSeconds(3);

        Destroy(m_backEffect);
    }

    /// <summary>
    /// Every position is accepted for dragging.
    /// </summary>
    public override bool CanBeDragged(Vector3 position, bool isWorldPos)
    {
        return true;
    }
}
