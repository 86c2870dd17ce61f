/*
 * Scrolls five card holders along nine track points using touch input. The position
 * m_CurrentIndexPercent runs from 0 to 4, and holder i lies between points floor+i and ceil+i, so
 * at 4 the holders sit on points 4 through 8. A drag moves the cards directly; a release glides,
 * then snaps to a whole index with DOTween. A tap scrolls the tapped holder onto point 4 and asks
 * the Lua function OpenCardPackView_CardClick whether to flip it. Render queues are reassigned
 * after moves so the card on point 4 draws highest.
 */
using UnityEngine;
using Chronicle;
using System.Collections.Generic;
using System;
using DG.Tweening;
using LuaInterface;

/// <summary>
/// @brief Browse card for design
/// </summary>
public class CardScrollBrowseMgr : MonoBehaviour
{
    /// <summary>
    /// Update acts only on EAutoMove1, the glide after release, and EMoveToTarget, the move to a
    /// tapped card; EAutoMove2 marks a DOTween snap.
    /// </summary>
    public enum EMoveType
    {
        ENone,
        EFollowFinger,
        EAutoMove1,
        EAutoMove2,
        EMoveToTarget,
    }

    /// <summary>
    /// Depth for each track point, peaking at point 4; indexed by the integer position plus the
    /// holder index, which spans 0 to 8.
    /// </summary>
    public static int[] CardRenderQueue = new int[] { 0, 1, 2, 3, 4, 3, 2, 1, 0 };

    /// <summary>
    /// Nine points are five holders plus four steps of travel, so at position 4 the last holder
    /// reaches the final point.
    /// </summary>
    public const int MaxPointCount = 9;
    public const int MaxCardCount = 5;
    public const float Epsilon = 0.0000001f;
    public const float DragMoveSpeed = 0.8f;
    public const float MoveToCardSpeed = 0.5f;
    public const float AutoMove1MinSpeed = 0.5f;
    public const float AutoMove2Duration = 0.3f;




    private Transform[] m_MovePoints;
    private Transform[] m_CardParents;
    private float m_AutoMoveSpeed;
    /// <summary>
    /// Kept in [0, 4] by moveCards; the integer part is the point holder 0 is leaving and the
    /// fraction is how far it is toward the next one.
    /// </summary>
    private float m_CurrentIndexPercent;
    /// <summary>
    /// Time.timeSinceLevelLoad at release; the glide curve is evaluated from this moment.
    /// </summary>
    public float m_DecelerationTime;//start time
    private ESceneInputState m_InputState;
    private Vector3 m_MouseDownPosition;
    private Vector3 m_MousePosition;
    private List<Tweener> m_TweenerList = new List<Tweener>();
    private EMoveType m_MoveType;
    private Action m_MoveEndCallback;
    /// <summary>
    /// moveCards stops once the position reaches this value; dragging sets it to -1 so that check
    /// is skipped.
    /// </summary>
    private float m_TargetIndexPercent;


    public static CardScrollBrowseMgr Instance
    { get; set; }
    //init
    public void Start()
    {
        // Children named 0 to 8 are the track points and GameObject0 to GameObject4 are the
        // holders; a missing child leaves a null entry.
        Instance = this;

        m_MovePoints = new Transform[MaxPointCount];
        for (int index = 0; index < MaxPointCount; ++index)
        {
            m_MovePoints[index] = transform.Find(Convert.ToString(index));
        }
        m_CardParents = new Transform[MaxCardCount];
        for (int index = 0; index < MaxCardCount; ++index)
        {
            m_CardParents[index] = transform.Find("GameObject" + index);
        }
        m_MoveType = EMoveType.ENone;
        // Starts at the end of the range and stays disabled until Show.
        m_CurrentIndexPercent = 4f;
        m_TargetIndexPercent = m_CurrentIndexPercent;
        enabled = false;
    }


    //handle input event
    public void Update()
    {
        // Pointer state is taken from Input.touchCount, with the first touch giving the position.
        bool isPointerDown = Input.touchCount > 0;
        if (isPointerDown)
        {
            m_MousePosition = Input.GetTouch(0).position;
            switch (m_InputState)
            {
                case ESceneInputState.EPointerNone:
                    {
                        m_InputState = ESceneInputState.EPointerMove;
                        onPointerDown(m_MousePosition);
                    }
                    break;
                case ESceneInputState.EPointerMove:
                    {
                        onPointerMove(m_MousePosition);
                    }
                    break;
            }
        }
        else
        {
            // Release is handled once, on the first frame without touches, using the last recorded
            // touch position.
            if (m_InputState != ESceneInputState.EPointerNone)
            {
                m_InputState = ESceneInputState.EPointerNone;
                onPointerUp(m_MousePosition);
            }

            if (m_MoveType == EMoveType.EAutoMove1)
            {
                //v=v0+at减速运动模拟动画
                float duration;
                // A release faster than DragMoveSpeed glides for 3 seconds, otherwise for 0.5.
                if (Math.Abs(m_AutoMoveSpeed) > DragMoveSpeed)
                {
                    duration = 3;
                }
                else
                {
                    duration = 0.5f;
                }
                // With c = -b, tween gives m_AutoMoveSpeed * 2^(-10t/duration). Example: speed 1.0
                // and duration 3 give a step of 0.5 at t = 0.3 s; that is no longer above
                // MoveToCardSpeed, so the glide ends with a snap. The step is not scaled by
                // deltaTime.
                float distance = tween(Time.timeSinceLevelLoad - m_DecelerationTime, m_AutoMoveSpeed, -m_AutoMoveSpeed, duration);
                if (Mathf.Abs(distance)>MoveToCardSpeed)
                {
                    moveCards(distance);
                }
                else
                {
                    // Snaps forward to the next whole index or back to the previous one;
                    // moveCardsByTween switches the mode to EAutoMove2, so this runs once.
                    moveCardsByTween(m_AutoMoveSpeed > 0 ?
                        Mathf.Ceil(m_CurrentIndexPercent) :
                        Mathf.Floor(m_CurrentIndexPercent));
                    
                }
            }
            else if (m_MoveType == EMoveType.EMoveToTarget)
            {
                // Moves 20 units per second toward the target; once within Epsilon the callback
                // runs and is cleared, so it fires only once.
                float a = Math.Abs(m_CurrentIndexPercent - m_TargetIndexPercent);
                if (a >= Epsilon)
                {
                    moveCards((m_CurrentIndexPercent > m_TargetIndexPercent ? -20f : 20f) * Time.deltaTime);
                }
                else if (m_MoveEndCallback != null)
                {
                    m_MoveEndCallback();
                    m_MoveEndCallback = null;
                }
            }
        }
    }

    //****public,app call these interface****
    public void Show()
    {
        // Enables Update and puts the holders back on the track at the current position, which is
        // 4 after Hide.
        enabled = true;
        if (m_CardParents != null)
        {
            // Places the card parents back on the track at the current position.
            int startIndex = Mathf.FloorToInt(m_CurrentIndexPercent);
            int endIndex = Mathf.CeilToInt(m_CurrentIndexPercent);
            for (int index = 0; index < MaxCardCount; ++index)
            {
                moveCard(m_CardParents[index], startIndex + index, endIndex + index, m_CurrentIndexPercent - startIndex);
            }
        }
    }

    /// <summary>
    /// Disables Update, resets position and target to 4, and parks the holders far away until Show.
    /// </summary>
    public void Hide()
    {
        enabled = false;
        m_CurrentIndexPercent = 4f;
        m_TargetIndexPercent = m_CurrentIndexPercent;
        for (int index = 0; index < MaxCardCount; ++index)
        {
            m_CardParents[index].position = new Vector3(100000, 100000, 100000);
        }
        
    }

    /// <summary>
    /// The holder's Animator is disabled and its controller is copied onto a new Animator on the
    /// card; onPointerUp later plays Flip states on the card's Animator.
    /// </summary>
    public void SetCard(GameObject card, int index)
    {
        card.transform.SetParent(m_CardParents[index].transform);
        card.transform.localPosition = Vector3.zero;
        card.transform.localScale = Vector3.one;
        var animator = m_CardParents[index].GetComponent<Animator>();
        animator.enabled = false;
        Animator animator2 = card.AddComponent<Animator>();
        animator2.runtimeAnimatorController = animator.runtimeAnimatorController;
    }

    //****end public,app call these interface****


    private void followFinger(float delta)
    {        
        // A delta within ±8 scales by 0.8 and is clamped to ±0.8; a larger delta scales by 0.1 and
        // is clamped to ±1.2. Example: a delta of 4 gives 3.2, clamped to 0.8, and a delta of 10
        // gives 1.0. The result is also the release speed for the glide.
        m_MoveType = EMoveType.EFollowFinger;
        m_AutoMoveSpeed = Mathf.Clamp(delta * DragMoveSpeed  , -DragMoveSpeed, DragMoveSpeed);

        if (Math.Abs(delta) > 8)
        {
            m_AutoMoveSpeed = Mathf.Clamp(delta * DragMoveSpeed * 0.125f, -1.2f, 1.2f);
        }

        moveCards(m_AutoMoveSpeed);
    }

    /// <summary>
    /// Places the card at percent of the way from point startIndex to point endIndex; both indices
    /// must be between 0 and 8.
    /// </summary>
    private void moveCard(Transform card, int startIndex, int endIndex, float percent)
    {
        Vector3 offset = m_MovePoints[endIndex].position - m_MovePoints[startIndex].position;
        Vector3 direction = offset.normalized;
        float magnitude = offset.magnitude;
        card.position = m_MovePoints[startIndex].position + direction * percent * magnitude;
    }

    /// <summary>
    /// Spends moveDistance one segment at a time. Each pass lets updateMovePercent advance holder 0
    /// and return the leftover distance, then moves all five holders by the same fraction. The loop
    /// stops at either end of the range, at a non-negative target, or when no distance is left.
    /// </summary>
    private void moveCards(float moveDistance)
    {
        while (Math.Abs(moveDistance) > Epsilon)
        {
            if (m_CurrentIndexPercent <= 0f && moveDistance < 0f ||
                m_CurrentIndexPercent >= 4f && moveDistance > 0f)
            {
                break;
            }
            else if (m_TargetIndexPercent >= 0f && Math.Abs(m_CurrentIndexPercent - m_TargetIndexPercent) < Epsilon)
            {
                break;
            }

            int startIndex = Mathf.FloorToInt(m_CurrentIndexPercent);
            int endIndex = Mathf.CeilToInt(m_CurrentIndexPercent);
            // On a whole index the direction picks the segment: at 2.0, moving forward uses points
            // 2 to 3 and moving back uses 1 to 2.
            if (startIndex == endIndex)
            {
                if (moveDistance > 0)
                {
                    ++endIndex;
                }
                else
                {
                    --startIndex;
                }
            }

            var percent = updateMovePercent(startIndex, endIndex, ref moveDistance);

            for (int index = 0; index < MaxCardCount; ++index)
            {
                moveCard(m_CardParents[index], startIndex + index, endIndex + index, percent);
            }
        }
        
        // Depths are recomputed once, after the whole move.
        handleCardRenderQueue();
    }

    /// <summary>
    /// Moves every holder to whole index targetIndex over 0.3 s. m_CurrentIndexPercent becomes
    /// targetIndex only when holder 0's tween completes, and a new touch kills these tweens in
    /// onPointerDown.
    /// </summary>
    private void moveCardsByTween(float targetIndex)
    {
        m_TargetIndexPercent = targetIndex;
        m_MoveType = EMoveType.EAutoMove2;
        m_TweenerList.Clear();
        for (int index = 0; index < MaxCardCount; index++)
        {
            if (index == 0)
            {
                var tweener = m_CardParents[index].DOMove(m_MovePoints[(int)targetIndex + index].position, AutoMove2Duration);
                m_TweenerList.Add(tweener);
                tweener.OnComplete(() =>
               {
                    m_TweenerList.Clear();
                    m_CurrentIndexPercent = targetIndex;
                    handleCardRenderQueue();
               });
            }
            else
            {
                var tweener = m_CardParents[index].DOMove(m_MovePoints[(int)targetIndex + index].position, AutoMove2Duration);
                m_TweenerList.Add(tweener);
            }

        }
        
       
    }


    /// <summary>
    /// If the position is already within Epsilon of the target, the callback runs at once;
    /// otherwise Update drives EMoveToTarget and runs it on arrival.
    /// </summary>
    private void moveTo(float targetIndexPercent, float speed, Action callback)
    {
        m_AutoMoveSpeed = speed;
        m_TargetIndexPercent = targetIndexPercent;
        if (Math.Abs(m_CurrentIndexPercent - m_TargetIndexPercent) < Epsilon)
        {
            callback();
        }
        else
        {
            m_MoveEndCallback = callback;
          
            m_MoveType = EMoveType.EMoveToTarget;
        }
    }


    /// <param name="t">当前时刻</param>
    /// <param name="b">当前时刻的动画参数值的初始值</param>
    /// <param name="c">动画属性值的改变量</param>
    /// <param name="d">动画的总时长</param>
    private float tween(float t, float b, float c, float d)
    {
        // Exponential ease-out: b at t = 0, tending toward b + c, and exactly b + c when t is
        // within Epsilon of d.
        return (Math.Abs(t - d) < Epsilon) ? (b + c) : (c * (-Mathf.Pow(2f, -10f * t / d) + 1f) + b);
    }
    /// <summary>
    /// Measures holder 0's distance from point startIndex, adds moveDistance and clamps the result
    /// to the segment; any distance past either end is written back to moveDistance for the next
    /// pass. Example: a segment of length 2, holder 0 at 1.5 and moveDistance 1 give 2.5, so 0.5 is
    /// left over and the percent is 1.
    /// </summary>
    private float updateMovePercent(int startIndex, int endIndex, ref float moveDistance)
    {
        Transform tCurCardRoot = m_CardParents[0];//当前位置的卡牌根节点,当前iIndex的情况下，创建卡牌时生成的根
        Transform tCurPoint = m_MovePoints[startIndex];
        Transform tNextMovePoint = m_MovePoints[endIndex];

        float curCardToNextPointDis = (tNextMovePoint.position - tCurPoint.position).magnitude;//从当前点到下一个点的距离
        float curToRootDis = (tCurCardRoot.position - tCurPoint.position).magnitude;//当前点之间的距离

        curToRootDis += moveDistance;//移动距离

        if (curToRootDis <= 0)
        {
            moveDistance = curToRootDis;
            curToRootDis = 0;
        }
        else if (curToRootDis >= curCardToNextPointDis)
        {
            moveDistance = curToRootDis - curCardToNextPointDis;
            curToRootDis = curCardToNextPointDis;
        }
        else
        {
            moveDistance = 0;
        }

        float percent = curToRootDis / curCardToNextPointDis;//从当前点移动百分比，到下一个点

        m_CurrentIndexPercent = startIndex + curToRootDis / curCardToNextPointDis;
        return percent;
   
    }

    private void onPointerDown(Vector3 position)
    {
        // Records the press position and stops any snap in progress by killing its tweens.
        m_MouseDownPosition = m_MousePosition;

        foreach (var item in m_TweenerList)
        {
            item.Kill();
        }
    
    }

    /// <summary>
    /// Horizontal movement comes from the Mouse X axis, and only while the touch phase is Moved.
    /// Any nonzero delta clears the target to -1, so moveCards does not stop early.
    /// </summary>
    private void onPointerMove(Vector3 position)//更新移动
    {
        Vector3 m_MouseDelta = Vector3.zero;

        if (Input.touchCount > 0)
        {
            if(Input.GetTouch(0).phase == TouchPhase.Moved)
            {
               
                m_MouseDelta = new Vector3(Input.GetAxis("Mouse X") / 1f,
                Input.GetAxis("Mouse Y") / 1f,
                0);
                 
            }
            else
            {
                m_MouseDelta = Vector3.zero;
            }
        }

        if (Mathf.Abs(m_MouseDelta.x) >= 0.00001f)
        {
            m_TargetIndexPercent = -1f;
            followFinger(m_MouseDelta.x);
        }
       

       
    }

    private void onPointerUp(Vector3 position)
    {
        //choose a card
        if ((m_MouseDownPosition - m_MousePosition).sqrMagnitude <= 0.00001f)
        {
            // A release within 0.00001 squared units of the press position counts as a tap.
            RaycastHit hitInfo;
            var ray = CameraMgr.Instance.SceneCamera.ScreenPointToRay(position);
            // Only colliders on the Card layer count; if the hit's parent is not a holder,
            // selectCardIndex stays 0.
            if (Physics.Raycast(ray, out hitInfo, Mathf.Infinity, 1 << LayerMask.NameToLayer("Card")))
            {
                int selectCardIndex = 0;
                for (int index = 0; index < m_CardParents.Length; index++)
                {
                    if (m_CardParents[index] ==hitInfo.transform.parent)
                    {
                        selectCardIndex = index;
                        break;
                    }
                }

                // Target 4 - index puts the tapped holder on point 4. Speed is 0.5 per index of
                // distance, at least 0.5: from 4, tapping holder 2 gives target 2 and speed 1.
                moveTo(4-selectCardIndex, Mathf.Max(MoveToCardSpeed * Mathf.Abs(m_CurrentIndexPercent - (4-selectCardIndex)), MoveToCardSpeed), () =>
                {
                    // After arrival the Lua result decides the flip: objs[0] says whether to flip,
                    // and objs[1] picks which Flip state plays from its start.
                    object[] objs = Singleton<LuaManager>.GetInstance().CallFunction("OpenCardPackView_CardClick", selectCardIndex);
                    bool canRotate = Convert.ToBoolean(objs[0]);
                    if (canRotate)
                    {
                        var cardMesh = hitInfo.transform.GetComponent<CardMesh>();
                        cardMesh.CardObj.SetActive(true);                        
                        cardMesh.CardBackObj.transform.localEulerAngles = new Vector3(0, 180, 0);
                        var animator = hitInfo.transform.GetComponent<Animator>();
                        animator.Play("Flip" + Convert.ToInt32(objs[1]), 0, 0);
                    }
                });

                return;
            }
        }
        else//move card
        {
            // Only a release that moved starts the glide; a tap, whether or not it hits a card,
            // never does.
            m_DecelerationTime = Time.timeSinceLevelLoad;
            m_MoveType = EMoveType.EAutoMove1;
          
        }
    }

    /// <summary>
    /// Each holder's first child must have a CardMesh. Its depth is CardRenderQueue[integer
    /// position + holder index]: at 2.6 the holders get 2, 3, 4, 3, 2, so holder 2 draws highest.
    /// </summary>
    private void handleCardRenderQueue()
    {
        int startIndex = (int) m_CurrentIndexPercent;
        for (int index = 0; index < m_CardParents.Length; index++)
        {
            Transform tCurCard = m_CardParents[index].GetChild(0);

            CardMesh cardMesh = tCurCard.GetComponent<CardMesh>();
            cardMesh.SetDepth(CardRenderQueue[startIndex+index],ERenderQueue.CardInHandStartQueue);
        }
         
    }
}
