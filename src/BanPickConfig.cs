/*
 * Stores the transforms of scene-placed anchors: the card slots, a cell, the hand, a coin and a
 * last card. It hands out their positions by slot number. It also holds public timing and offset
 * values for other code to read. GetInstance finds the component again on each call, through the
 * ban-pick card root. Card slots are numbered from 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// @brief 现放置配置表
/// </summary>
public class BanPickConfig : MonoBehaviour
{
    [SerializeField]
    Transform[] cards;
    [SerializeField]
    Transform cell;
    [SerializeField]
    Transform hand;
    [SerializeField]
    Transform coin;
    [SerializeField]
    Transform lastCard;
    /// <summary>
    /// Public tuning values for inspector editing; no method in this class reads them.
    /// </summary>
    public Vector3 BrowseOffset1;
    public Vector3 BrowseOffset2;
    public float DropInterval = 0.5f;
    public float DropTime = 0.5f;
    public float ExchangeTime = 0.5f;
    public float HandInterval = 0.5f;
    public float HandTime = 0.5f;
    public float DropToSpread = 0.5f;
    public float SpreadInterval = 0.3f;
    public float DepthStep = 0.1f;

    public static BanPickConfig GetInstance()
    {
        Transform cp = UIRoot.GetBanPickCardRoot();

        return cp.GetComponent<BanPickConfig>();
    }
    /// <summary>
    /// Local position of card slot index, counted from 1: index 3 reads cards[2]. Any index above
    /// cards.Length gives Vector3.zero.
    /// </summary>
    public Vector3 GetPosition(int index)
    {
        if (index <= cards.Length)
            return cards[index - 1].localPosition;
        else
            return Vector3.zero;
    }
    /// <summary>
    /// Same 1-based lookup as GetPosition, but returns the world position. Index 4 with three slots
    /// gives Vector3.zero.
    /// </summary>
    public Vector3 GetWorldPos(int index)
    {
        if (index <= cards.Length)
        {
            return cards[index - 1].position;
        }
        else
        {
            return Vector3.zero;
        }
    }
    /// <summary>
    /// Returns the slot's transform itself, or null when index is above cards.Length.
    /// </summary>
    public Transform GetWorldTran(int index)
    {
        if (index <= cards.Length)
        {
            return cards[index - 1].transform;
        }
        else
        {
            return null;
        }
    }
    /// <summary>
    /// Each single-anchor getter returns the local position, or Vector3.zero when the anchor was
    /// not assigned.
    /// </summary>
    public Vector3 GetCell()
    {
        if (null != cell)
            return cell.localPosition;
        else
            return Vector3.zero;
    }
    public Vector3 GetHand()
    {
        if (null != hand)
            return hand.localPosition;
         else
        return Vector3.zero;
    }
    /// <summary>
    /// Gives the hand's transform rather than its position, so callers can parent or move objects
    /// under it.
    /// </summary>
    public Transform GetHandTran()
    {
        return hand.transform;
    }
    public Vector3 GetCoin()
    {
        if (null != coin)
            return coin.localPosition;
        else
        return Vector3.zero;
    }
    public Vector3 GetCard()
    {
        if (null != lastCard)
            return lastCard.localPosition;
        else
        return Vector3.zero;
    }
}
