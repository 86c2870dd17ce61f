/*
 * Enumerations for scene input: the pointer phase, the input mode, the kind of point effect, and
 * the move and collect states of a card.
 */
namespace Chronicle
{
    /// <summary>
    /// EPointerNone is 0: the input fields start there without being set.
    /// </summary>
    public enum ESceneInputState
    {
        EPointerNone = 0,
        EPointerDown,
        EPointerStay,
        EPointerMove,
    }

    public enum ESceneInputMode
    {
        ENone,
        EShowCard,
        EBanPick,
        ECollection,
        EBrowserCard,
    }

    public enum EPointEffectType
    {
        EEmpty,
        ECardPress,
        ECardAdsorb,
        ECardEnter,
        EHead,
    }

    public enum ECardMoveState
    {
        EIdle,
        EFollowPointer,
        EMoveToPointer,
        EMoveToPoint,
        EMoveLocalOrigin,
        EStop,
    }

    /// <summary>
    /// EIdle, EFollowPointer and EStop reuse names from ECardMoveState, but EStop is 2 here and 5
    /// there, so the two enums' values do not convert into each other.
    /// </summary>
    public enum ECardCollectState
    {
        EIdle,
        EFollowPointer,
        EStop,
    }
}
