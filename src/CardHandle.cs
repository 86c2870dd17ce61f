/*
 * Drives a card's pointer interaction in the scene. Hovering shows a browse copy and hides the
 * card's own mesh, a qualifying drag lifts the card out of the hand, and dropping places it on a
 * checkpoint or returns it to the hand. While dragging, rays against layer 12 find checkpoints,
 * whose index is the hit object's parent name as a number minus one. CanBeDragged decides when a
 * press becomes a drag, while GetSceneDragPoint and calDepthZ map the pointer onto a plane set at
 * drag start, using static depth values that SetZTest must supply first. After a placement, Lua
 * predicts the outcome and a hero voice line is chosen from the result.
 */
using UnityEngine;
using System;
using Chronicle;
using LuaInterface;

public class CardHandle : ScenePointerHandler
{
    /// <summary>
    /// Selects physics layer 12 alone; every checkpoint raycast here is limited to it.
    /// </summary>
    public const int CheckPointLayerMask = 1 << 12;

    /// <summary>
    /// World size of a card at scale 1; only the height is used, multiplied by lossyScale.y.
    /// </summary>
    private static Vector2 s_CardSize = new Vector2(3.4f, 4.8f);

    /// <summary>
    /// Hit point recorded on hover; CanBeDragged measures pointer travel from it.
    /// </summary>
    protected Vector3 m_PointerEnterPos;

    /// <summary>
    /// Horizontal plane through the card's position at drag start, used by calDepthZ; it is not
    /// rebuilt when the card is dragged from a checkpoint.
    /// </summary>
    protected Plane m_ZTestPlane;

    private CardMesh m_CardMesh;

    /// <summary>
    /// True when the hovered collider's parent is named _Anchor; a drop then skips the placement
    /// sound.
    /// </summary>
    private bool isFromBattle = false;

    public static float ZTestScale { get; private set; }

    public static int MaxZTest { get; private set; }

    public static int MinZTest { get; private set; }

    public CardMesh CardMesh
    {
        get { return m_CardMesh; }
        set
        {
            // Assigning the mesh also fetches CardWeight from Lua for its Gid and Tid, so the mesh
            // must be set before the weight is read.
            m_CardMesh = value;
            var ret = LuaManager.GetInstance().CallFunction("ClientBattleCard.GetCardWeight", m_CardMesh.Gid, m_CardMesh.Tid);
            this.CardWeight = Convert.ToInt32(ret[0]);
        }
    }

    public CardMove CardMove { get; private set; }

    public int CardWeight { get; set; }

    public Transform OriginalParent { get; private set; }

    public Action OnDragStart { get; set; }

    public Action OnDragEnd { get; set; }

    public virtual void Awake()
    {
        // CardMove is owned here: it is added on Awake and destroyed in OnDestroy.
        this.CardMove = this.gameObject.AddComponent<CardMove>();
        this.OriginalParent = null;

    }

    public void OnDestroy()
    {
        GameObject.Destroy(this.CardMove);
    }

    public static void SetZTest(float scale, int maxValue, int minValue)
    {
        CardHandle.ZTestScale = scale;
        CardHandle.MaxZTest = maxValue;
        CardHandle.MinZTest = minValue;
    }

    private bool isDragSound = false;
    public override void OnPointerIn(ref RaycastHit hitInfo)
    {
        CardBrowseMgr.Instance.ShowBrowseCard(this.transform);
        this.m_PointerEnterPos = hitInfo.point;
        isFromBattle = hitInfo.transform.parent.name.Equals("_Anchor");
        this.CardMesh.SetVisible(false);
    }

    public override void OnPointerOut(Vector3 position)
    {
        var ret = CardBrowseMgr.Instance.HideBrowseCard();
        // The zoom-out animation plays only if the browse card was actually hidden and the card is
        // not on a checkpoint; the mesh is shown again in every case.
        if (ret)
        {
            var isContain = Chronicle.CheckPoint.Instance.ContainCard(this);
            if (!isContain)
            {
                this.CardMesh.PlayAnim("Card_InHand_ZoomOut");
            }
        }

        this.CardMesh.SetVisible(true);
    }

    public override void OnPointerUp(Vector3 position)
    {
        base.OnPointerUp(position);
        CheckPoint.Instance.RefreshAllTempCardHandles();
    }

    public override void OnPointerDragStart(Vector3 position)
    {
        this.isDragSound = false;
        var isContain = CheckPoint.Instance.ContainCard(this);
        // Only a card coming from the hand is scaled and given a new drag plane, and that plane
        // uses its position before focusToBrowseCard moves it.
        if (!isContain)
        {
            this.transform.localScale *= CardHandleConfig.CardScaleInCheckPoint;
            this.m_ZTestPlane = new Plane(Vector3.up, this.transform.position);
        }

        this.CardMesh.SetVisible(true);
        this.CardMesh.SetDepth(0, ERenderQueue.CardDarggedQueue);
		Vector2 vec = SceneInputMgr.Instance.GetPointerDeltaPosition();
		// The animation side follows the pointer's horizontal delta: zero or leftward movement
		// picks the left clip.
		this.CardMesh.PlayAnim (vec.x <= 0 ? "Card_InHand_Drag_Left" : "Card_InHand_Drag_Right");

        // Snaps to the browse card's pose while that card is still current, before HideBrowseCard
        // below.
        this.focusToBrowseCard();

        this.CardMove.MoveToPointer(1.0f);
        CardBrowseMgr.Instance.HideBrowseCard();

        CheckPoint.Instance.PlayAllPointEffects(EPointEffectType.ECardPress, "FX_ChangJing_JieDianTuoDong_Star", true);
        var removeResult = HandMgr.Instance.RemoveCard(Convert.ToUInt32(this.CardMesh.Gid), true);
        if (this.OnDragStart != null)
        {
            this.OnDragStart();
        }

    }

    public override void OnPointerDrag(Vector3 position)
    {
        var ray = CameraMgr.Instance.SceneCamera.ScreenPointToRay(position);
        RaycastHit hitInfo;
        var isCollide = Physics.Raycast(ray, out hitInfo, float.PositiveInfinity, CardHandle.CheckPointLayerMask);

        if(CheckPoint.Instance.ContainTempCard(this))
        {
            if(isCollide)
            {
                // Parent names are parsed as checkpoint numbers, so a parent named 3 gives index 2
                // for the lock check. A locked point under the pointer leaves a temporarily placed
                // card where it is.
                if (!CheckPoint.Instance.IsPointLock(Convert.ToInt32(hitInfo.transform.parent.name) - 1))//检测是否锁定;
                {
                    CheckPoint.Instance.MoveTempCardToPoint(this, hitInfo.transform);
                }
            }
            else
            {
                CheckPoint.Instance.MoveTempCardOutofPoint(this);
            }
        }
        else
        {
            if(isCollide && !CheckPoint.Instance.IsPointLock(Convert.ToInt32(hitInfo.transform.parent.name) - 1))//检测是否锁定;
            {
                CheckPoint.Instance.MoveTempCardToPoint(this, hitInfo.transform);
            }
        }
        CardTable m_Table = CardTable.Get(this.CardMesh.Tid);
        // Type 3 cards play their drag sound once per drag; isDragSound is cleared at both drag
        // start and drag end.
        if(m_Table.m_iType == 3 && isDragSound == false)
        {
            isDragSound = true;
            SingletonComponent<AudioManager>.GetInstance().PlaySound(30061001);
          
        }
    }

    public override void OnPointerDragEnd(Vector3 position)
    {
        isDragSound = false;
        var ray = CameraMgr.Instance.SceneCamera.ScreenPointToRay(position);
        RaycastHit hitInfo;
        var isCollide = Physics.Raycast(ray, out hitInfo, float.PositiveInfinity, CardHandle.CheckPointLayerMask);
        // A drop on an unlocked checkpoint places the card; a miss or a locked point sends it back
        // to the hand with a type-dependent sound.
        if(isCollide && !CheckPoint.Instance.IsPointLock(Convert.ToInt32(hitInfo.transform.parent.name) - 1)) //检测是否锁定;
        {
            this.CardMove.StopMove();
            CheckPoint.Instance.MoveCardToPoint(this, hitInfo.transform);
            if(!isFromBattle)
            {
                uint m_Audio = CardTable.Get(this.CardMesh.Tid).m_uiPlaceBge;
                // A table placement sound of 0 falls back to the default sound id.
                if (m_Audio == 0)
                {
                    m_Audio = 30060023;
                }
                SingletonComponent<AudioManager>.GetInstance().PlaySound(m_Audio, true, true);
            }
			//预测结果
            precalSupportCard();
        }
        else
        {
            CheckPoint.Instance.MoveCardToHand(this);
            CardTable m_CardTable = CardTable.Get(this.CardMesh.Tid);
            if(m_CardTable.m_iType == 3)
            {
                SingletonComponent<AudioManager>.GetInstance().PlaySound(30061002);
            }
            else
            {
                SingletonComponent<AudioManager>.GetInstance().PlaySound(30060022);
            }
        }

        CheckPoint.Instance.PlayAllPointEffects(EPointEffectType.ECardPress, "FX_ChangJing_JieDianTuoDong_Over", true);

        CheckPoint.Instance.PlayAllPointEffects(EPointEffectType.ECardAdsorb, "FX_ChangJing_JieDianXuanTin_Over", true);

        if (this.OnDragEnd != null)
        {
            this.OnDragEnd();
        }
    }

    public override bool CanBeDragged(Vector3 position, bool isWorldPos)
    {
        if (CheckPoint.Instance.IsPointLock(this) == true) return false;// 检查点是否被锁定

        var isContain = CheckPoint.Instance.ContainCard(this);

        if (isContain)
        {
            // For a card already on a checkpoint, world-space input drags only when the current
            // pointer's ray misses every checkpoint; the position argument is not used for that
            // ray.
            if (isWorldPos)
            {
                var ray = CameraMgr.Instance.SceneCamera.ScreenPointToRay(SceneInputMgr.Instance.GetPointer());
                RaycastHit hitInfo;
                return !Physics.Raycast(ray, out hitInfo, float.PositiveInfinity, CardHandle.CheckPointLayerMask);
            }
            return true;
        }

        if (isWorldPos)
        {
            // From the hand, reaching above 90% of the card's height starts a drag at once, as
            // does rising more than 13 units from the entry point. Otherwise the pointer must
            // rise, move more than 1 unit sideways, and keep a slope above 0.35: rise 2 over 4
            // gives 0.5 and drags, while rise 1 over 4 gives 0.25 and does not.
            if (position.y >= this.transform.position.y + (s_CardSize.y * 0.9f * this.transform.lossyScale.y)) return true;

            var deltaY = position.y - this.m_PointerEnterPos.y;
			if (deltaY > 13) return true;
            if (deltaY > 0)
            {
                var deltaX = Mathf.Abs(position.x - this.m_PointerEnterPos.x);
                if (deltaX > 1)
                {
                    return (deltaY / deltaX) > 0.35f;
                }
            }
            return false;
        }

        // Screen-space input is compared against the screen y of a point 95% of the card's height
        // above its origin.
        var pivot = this.transform.position + new Vector3(0f, s_CardSize.y * 0.95f * this.transform.lossyScale.y, 0f);
        var pivotScreenPos = CameraMgr.Instance.SceneCamera.WorldToScreenPoint(pivot);
        return position.y > pivotScreenPos.y;
    }

    public virtual Vector3 GetSceneDragPoint(Vector3 pointer)
    {
        var ray = CameraMgr.Instance.SceneCamera.ScreenPointToRay(pointer);
        // z becomes the camera distance from calDepthZ, and the result is lowered by half the
        // scaled card height so the card's origin lands half a card below the pointer.
        pointer.z = this.calDepthZ(ray);
          
        return CameraMgr.Instance.SceneCamera.ScreenToWorldPoint(pointer) - new Vector3(0, s_CardSize.y / 2f * this.transform.lossyScale.y, 0);
    }

    protected virtual float calDepthZ(Ray ray)
    {
        float distance;

        // The distance along the ray to the drag plane is scaled and clamped: scale 2 and distance
        // 30 give 60, which becomes 50 if MaxZTest is 50. A ray that misses the plane uses
        // MaxZTest.
        if (this.m_ZTestPlane.Raycast(ray, out distance))
        {
            distance *= CardHandle.ZTestScale;
            return distance > CardHandle.MaxZTest ? CardHandle.MaxZTest : distance < CardHandle.MinZTest ? CardHandle.MinZTest : distance;
        }

        return CardHandle.MaxZTest;
    }

    private void focusToBrowseCard()
    {
        var browseCard = CardBrowseMgr.Instance.CurrentBrowseCard;

        if (browseCard == null) return;
        this.transform.position = browseCard.transform.position;
        this.transform.rotation = browseCard.transform.rotation;
    }

    void precalSupportCard()
    {
        var map = TcgMapManager.GetInstance();

        // The voice set comes from player 1's hero table row.
        uint hero = HeroTable.Get(map.m_player1Tid).m_uiHeroSoundID;
        var ret = LuaManager.GetInstance().CallFunction("GamePrecalculateMode.GetPrecalState", this.CardMesh.Gid);
        // State 7 plays the hero's more-coin line, state 1 the death line, any other non-zero
        // state the unavailable line, and state 0 plays nothing.
        var state = Convert.ToInt32(ret[0]);
        Debug.LogError("灰牌类型"+ state);

		//算法计算此牌为无效牌
		if (state == 7)                                                 //7 buy fail
        {                  
            SingletonComponent<AudioManager>.GetInstance().PlaySound(HeroSoundTable.Get(hero).m_uiMoreCoin);                
        }
		//算法计算此牌会导致英雄死亡
        else if (state == 1)                                          //1 death 
        {
            SingletonComponent<AudioManager>.GetInstance().PlaySound(HeroSoundTable.Get(hero).m_uiBeDead);
        }
        else if (state != 0)                                  //not by fail
        {
            SingletonComponent<AudioManager>.GetInstance().PlaySound(HeroSoundTable.Get(hero).m_uiUnavailable);
        }
    }
}
