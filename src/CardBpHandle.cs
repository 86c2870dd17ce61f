/*
 * Handles pointer input on a card during ban/pick. A short tap toggles a ban or reports a pick to
 * Lua, while holding longer than StayDuration opens a browse view and suppresses the tap.
 * mPressDuration and mIsBrowsing are reset on each press and drive both paths.
 */
using LuaInterface;

public class CardBpHandle : Chronicle.ScenePointerHandler
{
    public EBanPickState BanPickState { get; set; }
    public CardMesh CardMesh { get; set; }

    private const float StayDuration = 0.5f;
    private float mPressDuration;
    private bool mIsBrowsing;
    private bool mSelected;

    public bool Selected 
    {
        get { return mSelected; }
        // Plays a sound and updates the card's ban/pick flag even when the value does not change.
        set 
        {
            mSelected = value;
            SingletonComponent<AudioManager>.GetInstance().PlaySound(30060004u);
            CardMesh.SetBanPickFlagVisible(mSelected, BanPickState);
        }
    }

    public void Awake()
    {
        mPressDuration = 0f;
        mIsBrowsing = false;
        mSelected = false;
    }

    public void OnDestroy()
    {
        CardMesh.RemoveBanPickFlag();
    }

    [NoToLua]
    public override void OnPointerDown(UnityEngine.Vector3 position)
    {
        mPressDuration = 0f;
        mIsBrowsing = false;
    }

    public override void OnPointerUp(UnityEngine.Vector3 position)
    {
        // A tap counts only if no browse view opened during this press. In Ban state Selected
        // flips and Lua receives the card's Gid and new state; otherwise the pick passes this
        // handler. The browse view is hidden in either case.
        if (!mIsBrowsing)
        {
            if (this.BanPickState == EBanPickState.Ban)
            {
                Selected = !Selected;
                Singleton<LuaManager>.GetInstance().CallFunction("BanPickStage.OnBanCard", CardMesh.Gid, mSelected);
            }
            else
            {
                Singleton<LuaManager>.GetInstance().CallFunction("ShowCardStage.OnPickCard", CardMesh.Gid, this);
            }
        }
        CardBrowseMgr.Instance.HideBrowseCard_BP(this.transform);
    }

    public override void OnPointerOut(UnityEngine.Vector3 position)
    {
        // The zoom-out animation plays only if a browse view was actually hidden.
        var result = CardBrowseMgr.Instance.HideBrowseCard_BP(this.transform);
        if (result)
        {
            CardMesh.PlayAnim("Card_InHand_ZoomOut");
        }
    
        CardMesh.SetVisible(true);

    }

    public override void OnPointerStay(UnityEngine.Vector3 position)
    {
        mPressDuration += UnityEngine.Time.deltaTime;
        // Opens at most once per press, after 0.5 s of accumulated frame time. A pointer y above
        // half the screen height uses BrowseOffset1, otherwise BrowseOffset2.
        if (mPressDuration > StayDuration && !mIsBrowsing)
        {
            mIsBrowsing = true;
            var normalPosY = position.y / UnityEngine.Screen.height;
            var offset = normalPosY > 0.5f ? BanPickConfig.GetInstance().BrowseOffset1 : BanPickConfig.GetInstance().BrowseOffset2;
            CardBrowseMgr.Instance.ShowBrowseCard_BP(this.transform, offset);
        }
    }
}
