/*
 * Holds the dragged card and a cache of card objects keyed by int id; GetCardGameObject returns
 * null for an id not in the cache.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 所有卡牌相关的管理器
/// </summary>
public class CollectionMgr : Singleton<CollectionMgr>
{
    //拖拽的卡
    public GameObject DragCard = null;
    //静态卡缓存目前只有图鉴界面使用
    protected Dictionary<int, GameObject> m_DicCard = new Dictionary<int, GameObject>();
    public GameObject GetCardGameObject(uint _id)
    {
        GameObject p = null;
        m_DicCard.TryGetValue((int)_id, out p);
        return p;
    }
}
