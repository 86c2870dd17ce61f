/*
 * Keeps the GameObjects that make up the player's and the enemy's hands, fetched by gid from
 * CharacterMgr, and lays them out under slot transforms named "CardSet{n}/Card{i}". Here n is the
 * current hand size and i is the 1-based position. Each add to the player's hand re-sorts it by
 * CardHandle.CardWeight. Adds and removes then reparent every card to the slot for its index, set
 * its render depth to index plus MaxHandCount, and hand it to CardMove.MoveToLocalOrigin.
 * Completion callbacks go only to the moves of newly added cards. AddCards chains AddCard through
 * those callbacks, while AddNewCards stages hidden cards and stores DealAction for other code to
 * run.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using LuaInterface;
using Object = UnityEngine.Object;

namespace Chronicle
{
    /// <summary>
    /// 手牌管理类
    /// </summary>
    public class HandMgr
    {
        /// <summary>
        /// Also the render depth offset for the player's cards: they get depths from 10 upward,
        /// while enemy cards in SortImmediately start at 0. AddCard refuses a card once the hand
        /// holds this many.
        /// </summary>
        public const Int32 MaxHandCount = 10;                               // 手牌最大数目
        /// <summary>
        /// Created on the first Instance read. Destroy empties the lists but keeps this object.
        /// </summary>
        private static HandMgr s_Instance = null;                           // 静态实例

        /// <summary>
        /// After each sort, list order is display order: element i sits in slot Card{i+1}.
        /// </summary>
        private readonly List<GameObject> m_MyHand;                         // 自己手牌
        private readonly List<GameObject> m_EnemysHand;                     // 敌人手牌

        private HandMgr()
        {
            m_MyHand = new List<GameObject>();
            m_EnemysHand = new List<GameObject>();
        }

        public static HandMgr Instance
        {
            get { return s_Instance ?? (s_Instance = new HandMgr()); }
        }
        public Action CardDroppedCallback { get; set; }                     // 拖拽卡牌到手牌回调
        /// <summary>
        /// Filled by AddNewCards with one entry per new card, in sorted hand order. Each entry is
        /// the staged world position raised by 7.2 on world y.
        /// </summary>
        public Vector3[] DealCardPosition { get; set; }
        public GameObject[] DealCards { get; set; }
        /// <summary>
        /// Set by AddNewCards. It shows and moves the staged cards, and nothing in this class
        /// invokes it.
        /// </summary>
        public System.Action DealAction { get; set; }

        /// <summary>
        /// 销毁手牌
        /// </summary>
        public void Destroy()
        {
            // Only drops the references. The card GameObjects are neither destroyed nor
            // reparented.
            m_MyHand.Clear();
            m_EnemysHand.Clear();
        }

        /// <summary>
        /// 立即排列卡牌（初始化战场时）
        /// </summary>
        /// <param name="cardTbs"></param>
        public void SortImmediately(LuaTable cardTbs, bool mine)
        {
            // Player depths start at MaxHandCount and enemy depths at 0. Three player cards get
            // depths 10, 11 and 12.
            var startDepth = mine ? MaxHandCount : 0;
            var cardGos = mine ? m_MyHand : m_EnemysHand;
            // Replaces the chosen list with the Lua table's cards, in table order. No weight sort
            // happens on this path.
            parseCards2Go(cardTbs, cardGos);

            for (var i = 0; i < cardGos.Count; i++)
            {
                var cardGo = cardGos[i];

                // 设置渲染层级
                var cardMesh = cardGo.GetComponent<CardMesh>();
                cardMesh.SetDepth(startDepth++, ERenderQueue.CardInHandStartQueue);

                cardGo.SetActive(true);
                // The slot depends on the hand size: with 4 cards, index 2 goes to
                // "CardSet4/Card3". A missing path makes Find return null, and SetParent(null)
                // moves the card to the scene root.
                var cardRoot = mine
                    ? UIRoot.GetPlayerCardRoot().Find(string.Format("CardSet{0}/Card{1}", cardGos.Count, i + 1))
                    : UIRoot.GetEnemyCardRoot().Find(string.Format("CardSet{0}/Card{1}", cardGos.Count, i + 1));
                cardGo.transform.SetParent(cardRoot);
                // Snaps the card onto its slot with no animation.
                cardGo.transform.localPosition = Vector3.zero;
                cardGo.transform.localRotation = Quaternion.identity;

                Transform t = UIRoot.GetEnemyCardRoot().Find(string.Format("CardSet{0}/Card{1}", cardGos.Count, i + 1));

                if (null == t)
                {
                    Debugger.LogError(string.Format("CardSet{0}/Card{1}    count = {2}", cardGos.Count, i + 1, cardGos.Count));
                }


            }
        }

        /// <summary>
        /// 抚牌
        /// </summary>
        /// <param name="cardTbs"></param>
        /// <param name="callback"></param>
        public void SpreadCards(LuaTable cardTbs, Action callback)
        {
            // 克隆卡牌
            foreach (var table in cardTbs.ToArrayTable())
            {
                // Here each array entry is a gid itself, not a table with m_Gid as in
                // parseCards2Go. Cards are appended to the existing hand rather than replacing it.
                var cardGid = Convert.ToUInt32(table);
                var cardGo = Singleton<CharacterMgr>.GetInstance().GetCharacterGameObject(cardGid);
                m_MyHand.Add(cardGo);
            }

            // 按照权重排序
            m_MyHand.Sort((go1, go2) =>
            {
                var card1 = go1.GetComponent<CardHandle>();
                var card2 = go2.GetComponent<CardHandle>();
                if (card1.CardWeight > card2.CardWeight)
                {
                    return 1;
                }
                if (card1.CardWeight < card2.CardWeight)
                {
                    return -1;
                }
                return 0;
            });

            // 滑动牌到手牌
            for (int i = 0; i < m_MyHand.Count; i++)
            {
                var cardGo = m_MyHand[i];
                // SetParent keeps the world position, so each card slides from where it is now
                // toward its new slot origin.
                cardGo.transform.SetParent(UIRoot.GetPlayerCardRoot().Find(string.Format("CardSet{0}/Card{1}", m_MyHand.Count, i + 1)));

                // 设置渲染队列
                var cardMesh = cardGo.GetComponent<CardMesh>();
                cardMesh.SetDepth(i + HandMgr.MaxHandCount, ERenderQueue.CardInHandStartQueue);

                // 滑动卡牌到手牌
                var cardMove = cardGo.GetComponent<CardMove>();
                // The coroutine is hosted on the BanPickConfig instance. Every card in the hand
                // gets one, not only the new ones.
                BanPickConfig.GetInstance().StartCoroutine(spreadCard(cardMove, i, callback));
            }
        }

        /// <summary>
        /// Staggers the slides: card 0 starts at once and card 3 after 0.3 s, each taking 0.4 s.
        /// The callback goes only to the card whose index equals m_MyHand.Count - 1, and that count
        /// is read after the delay, not when the coroutine starts.
        /// </summary>
        private IEnumerator<object> spreadCard(CardMove cardMove, Int32 index, Action callback)
        {
            // 延时播放动画，形成一个动画序列
            yield return new WaitForSeconds(index * 0.1f);

            cardMove.MoveToLocalOrigin(0.4f, m_MyHand.Count - 1 == index ? callback : null);
        }

        /// <summary>
        /// 调度所有卡牌排序动画
        /// </summary>
        /// <param name="cardGids"></param>
        public void AddNewCards(uint[] cardGids, Action callback)
        {
            // An empty array invokes the callback at once and leaves the Deal properties as they
            // were. The callback must not be null.
            if (cardGids.Length == 0)
            {
                callback.Invoke();
                return;
            }
            int addedCardCount = 0;
            // Counts finished new-card moves. With 3 gids, only the third call invokes the outer
            // callback.
            System.Action singleCallback = () =>
            {
                if (++addedCardCount == cardGids.Length)
                {
                    callback.Invoke();
                }
            };

            // Marks which objects are new so they can still be picked out after sorting. Unlike
            // AddCard, this path has no duplicate or hand-size check.
            List<GameObject> newCardGos = new List<GameObject>();
            // 克隆卡牌
            foreach (var cardGid in cardGids)
            {
                var cardGo = Singleton<CharacterMgr>.GetInstance().GetCharacterGameObject(cardGid);
                m_MyHand.Add(cardGo);
                newCardGos.Add(cardGo);
            }

            // 按照权重排序
            m_MyHand.Sort((go1, go2) =>
            {
                var card1 = go1.GetComponent<CardHandle>();
                var card2 = go2.GetComponent<CardHandle>();
                // A card without a CardHandle compares equal to any other card.
                if (card1 == null || card2 == null)
                {
                    return 0;
                }

                if (card1.CardWeight > card2.CardWeight)
                {
                    return 1;
                }
                if (card1.CardWeight < card2.CardWeight)
                {
                    return -1;
                }
                return 0;
            });

            int index = 0;
            // Sized to the number of gids and filled in sorted hand order, not in gid order.
            DealCardPosition = new Vector3[cardGids.Length];
            DealCards = new GameObject[cardGids.Length];
            for (int i = 0; i < m_MyHand.Count; i++)
            {
                var cardGo = m_MyHand[i];
                cardGo.transform.SetParent(UIRoot.GetPlayerCardRoot().Find(string.Format("CardSet{0}/Card{1}", m_MyHand.Count, i + 1)));
                cardGo.transform.localScale = new Vector3(3, 3, 3);
                // 设置渲染队列
                var cardMesh = cardGo.GetComponent<CardMesh>();
                cardMesh.SetDepth(i + HandMgr.MaxHandCount, ERenderQueue.CardInHandStartQueue);

                // 滑动卡牌到手牌
                var cardMove = cardGo.GetComponent<CardMove>();
                if (newCardGos.Contains(cardGo))
                {
                    // Snaps the card to its slot, lifts it 20 units along its own up axis in world
                    // space, and hides it. With the slot at the origin and up = (0,1,0), the card
                    // waits at (0,20,0) and its deal position is (0,27.2,0).
                    cardGo.transform.localPosition = Vector3.zero;
                    cardGo.transform.position += 20 * cardGo.transform.up;
                    cardGo.SetActive(false);
                    DealCardPosition[index] = cardGo.transform.position + new Vector3(0, 7.2f, 0);
                    DealCards[index++] = cardGo;

                }
            }
            // Captures newCardGos and singleCallback, and walks m_MyHand as it is when invoked. It
            // removes any "AppearEffect" child, shows each new card and drops it in, and re-sorts
            // the rest. Each invocation feeds singleCallback again.
            DealAction = () => {
                for (int i = 0; i < m_MyHand.Count; i++)
                {
                    var cardGo = m_MyHand[i];
                    var ef = cardGo.transform.Find("AppearEffect");
                    if (ef != null)
                        Object.Destroy(ef.gameObject);
                    var cardMove = cardGo.GetComponent<CardMove>();
                    if (newCardGos.Contains(cardGo))
                    {
                        cardGo.SetActive(true);

                        cardMove.MoveToLocalOrigin(CardHandleConfig.CardDropToHandTime, singleCallback);
                    }
                    else
                    {
                        cardMove.MoveToLocalOrigin(CardHandleConfig.CardSortInHandTime, null);
                    }
                }
            };

            // Plays the show-card state on the player card root, which must have an Animator. The
            // cards stay hidden until DealAction is invoked.
            Transform cardContainter = UIRoot.GetPlayerCardRoot();
            Animator cardcontariner = cardContainter.GetComponent<Animator>();
            cardcontariner.Play("PlayerCard_ShowCard");
        }

        /// <summary>
        /// 添加卡牌
        /// </summary>
        /// <param name="cardGid"></param>
        /// <param name="fromOriginalPos">从最初的地方滑过来</param>
        public void AddCard(UInt32 cardGid, Boolean mine, Boolean fromOriginalPos, Action callback)
        {
            // Skips enemy cards, gids already held, and a full hand. In those cases the callback
            // fires at once, so an AddCards chain carries on.
            if (!mine || contains(cardGid, true) || m_MyHand.Count >= HandMgr.MaxHandCount)
            {
                if (callback != null)
                    callback.Invoke();
                return;
            }

            // The new card joins the list before the sort, so its slot is decided by weight
            // together with the cards already held.
            var cardGo = Singleton<CharacterMgr>.GetInstance().GetCharacterGameObject(cardGid);
            m_MyHand.Add(cardGo);

            // 按照权重排序
            m_MyHand.Sort((go1, go2) =>
            {
                var card1 = go1.GetComponent<CardHandle>();
                var card2 = go2.GetComponent<CardHandle>();
                if (card1 == null || card2 == null)
                {
                    return 0;
                }
                if (card1.CardWeight > card2.CardWeight)
                {
                    return 1;
                }
                if (card1.CardWeight < card2.CardWeight)
                {
                    return -1;
                }
                return 0;
            });

            // 滑动牌到手牌
            for (int i = 0; i < m_MyHand.Count; i++)
            {
                var card = m_MyHand[i];
                card.transform.SetParent(UIRoot.GetPlayerCardRoot().Find(string.Format("CardSet{0}/Card{1}", m_MyHand.Count, i + 1)));
                card.transform.localScale = new Vector3(3, 3, 3);
                // 设置渲染队列
                var cardMesh = card.GetComponent<CardMesh>();
                cardMesh.SetDepth(i + HandMgr.MaxHandCount, ERenderQueue.CardInHandStartQueue);

                // 滑动卡牌到手牌
                var cardMove = card.GetComponent<CardMove>();
                // Picks out the new card by reference. Without fromOriginalPos it is snapped to
                // its slot and lifted 40 units along its up axis so it drops in. With
                // fromOriginalPos it slides from its current world position. Only this card's move
                // receives the callback.
                if (ReferenceEquals(card, cardGo))
                {
                    if (!fromOriginalPos)
                    {
                        card.transform.localPosition = Vector3.zero;
                        card.transform.position += 40 * card.transform.up;
                    }
                    cardMove.MoveToLocalOrigin(CardHandleConfig.CardDropToHandTime, callback);
                }
                else
                    cardMove.MoveToLocalOrigin(CardHandleConfig.CardSortInHandTime, null);
            }
        }

        /// <summary>
        /// 添加一组卡牌
        /// </summary>
        /// <param name="cardGids"></param>
        /// <param name="mine"></param>
        /// <param name="fromOriginalPos"></param>
        /// <param name="callback"></param>
        public void AddCards(UInt32[] cardGids, Boolean mine, Boolean fromOriginalPos, Action callback)
        {
            // cardIndex is shared by every run of addCard. Each AddCard gets addCard itself as its
            // callback, so the next gid is added only after the previous one calls back. For gids
            // [a,b]: AddCard(a), then AddCard(b), then cardIndex is 2 and the outer callback runs.
            // An empty array calls back at once, so the callback must not be null.
            int cardIndex = 0;
            Action addCard = null;
            addCard = () =>
            {
                if (cardIndex == cardGids.Length)
                {
                    callback.Invoke();
                }
                else
                {
                    AddCard(cardGids[cardIndex++], mine, fromOriginalPos, addCard);
                }
            };
            addCard.Invoke();
        }

        /// <summary>
        /// 添加一组卡牌
        /// </summary>
        /// <param name="cardGids"></param>
        /// <param name="mine"></param>
        /// <param name="fromOriginalPos"></param>
        /// <param name="callback"></param>
        public void AddCardsImmediately(UInt32[] cardGids, Boolean mine, Boolean fromOriginalPos, Action callback)
        {
            // Adds every gid in one pass rather than one after another, with no side, duplicate or
            // hand-size check. fromOriginalPos has the same meaning as in AddCard. With an empty
            // array no move is started and the callback is never invoked.
            int addedCardCount = 0;
            System.Action singleCallback = () =>
            {
                if (++addedCardCount == cardGids.Length)
                {
                    callback.Invoke();
                }
            };

            List<GameObject> newCardGos = new List<GameObject>();
            // 克隆卡牌
            foreach (var cardGid in cardGids)
            {
                var cardGo = Singleton<CharacterMgr>.GetInstance().GetCharacterGameObject(cardGid);
                m_MyHand.Add(cardGo);
                newCardGos.Add(cardGo);
            }

            // 按照权重排序
            m_MyHand.Sort((go1, go2) =>
            {
                var card1 = go1.GetComponent<CardHandle>();
                var card2 = go2.GetComponent<CardHandle>();
                if (card1 == null || card2 == null)
                {
                    return 0;
                }

                if (card1.CardWeight > card2.CardWeight)
                {
                    return 1;
                }
                if (card1.CardWeight < card2.CardWeight)
                {
                    return -1;
                }
                return 0;
            });

            // 滑动牌到手牌
            for (int i = 0; i < m_MyHand.Count; i++)
            {
                var cardGo = m_MyHand[i];
                cardGo.transform.SetParent(UIRoot.GetPlayerCardRoot().Find(string.Format("CardSet{0}/Card{1}", m_MyHand.Count, i + 1)));
                cardGo.transform.localScale = new Vector3(3, 3, 3);
                // 设置渲染队列
                var cardMesh = cardGo.GetComponent<CardMesh>();
                cardMesh.SetDepth(i + HandMgr.MaxHandCount, ERenderQueue.CardInHandStartQueue);

                // 滑动卡牌到手牌
                var cardMove = cardGo.GetComponent<CardMove>();
                if (newCardGos.Contains(cardGo))
                {
                    if (!fromOriginalPos)
                    {
                        cardGo.transform.localPosition = Vector3.zero;
                        cardGo.transform.position += 40 * cardGo.transform.up;
                    }
                    cardMove.MoveToLocalOrigin(CardHandleConfig.CardDropToHandTime, singleCallback);
                }
                else
                {
                    cardMove.MoveToLocalOrigin(CardHandleConfig.CardSortInHandTime, null);
                }
            }
        }

        /// <summary>
        /// 拖拽而来的卡牌对象转移到手牌中
        /// </summary>
        /// <param name="cardHandle"></param>
        public void AddCardFromCheckPoint(CardHandle cardHandle)
        {
            // Takes an existing object rather than fetching one by gid, with no duplicate or
            // hand-size check. The comparator below has no null guard, so every card needs a
            // CardHandle.
            m_MyHand.Add(cardHandle.gameObject);

            // 按照权重排序
            m_MyHand.Sort((go1, go2) =>
            {
                var card1 = go1.GetComponent<CardHandle>();
                var card2 = go2.GetComponent<CardHandle>();
                if (card1.CardWeight > card2.CardWeight)
                {
                    return 1;
                }
                if (card1.CardWeight < card2.CardWeight)
                {
                    return -1;
                }
                return 0;
            });

            // 滑动牌到手牌
            for (int i = 0; i < m_MyHand.Count; i++)
            {
                var card = m_MyHand[i];
                card.transform.SetParent(UIRoot.GetPlayerCardRoot().Find(string.Format("CardSet{0}/Card{1}", m_MyHand.Count, i + 1)));
                // 设置渲染队列
                var cardMesh = card.GetComponent<CardMesh>();
                cardMesh.SetDepth(i + HandMgr.MaxHandCount, ERenderQueue.CardInHandStartQueue);

                // 滑动卡牌到手牌
                var cardMove = card.GetComponent<CardMove>();
                // A shorter slide than a normal re-sort: if CardSortInHandTime were 0.6, each card
                // would move in 0.25 s. No callback is passed.
                cardMove.MoveToLocalOrigin(CardHandleConfig.CardSortInHandTime / 2.4f, null);
            }
        }

        /// <summary>
        /// 获取卡牌
        /// </summary>
        /// <param name="cardIndex"></param>
        /// <returns></returns>
        public GameObject GetMyCard(Int32 cardIndex)
        {
            // Only the upper bound is checked. An index past the end gives null, while a negative
            // index makes the list throw ArgumentOutOfRangeException.
            return cardIndex < m_MyHand.Count ? m_MyHand[cardIndex] : null;
        }

        /// <summary>
        /// 移除卡牌
        /// </summary>
        public Boolean RemoveCard(UInt32 cardGid, Boolean mine, Action callback = null)
        {
            // Enemy removals and unknown gids return false and leave the callback uninvoked.
            if (!mine || !contains(cardGid, true))
                return false;

            // Removes every entry whose CardMesh.Gid matches. The removed object itself is neither
            // destroyed nor moved here.
            m_MyHand.RemoveAll(go =>
            {
                var cardMesh = go.GetComponent<CardMesh>();
                return cardGid == cardMesh.Gid;
            });

            // 滑动牌到手牌
            for (int i = 0; i < m_MyHand.Count; i++)
            {
                var card = m_MyHand[i];
                // No re-sort is needed because removal keeps order, but slots are chosen for the
                // new size: going from 5 cards to 4 moves them into CardSet4/Card1 to Card4.
                card.transform.SetParent(UIRoot.GetPlayerCardRoot().Find(string.Format("CardSet{0}/Card{1}", m_MyHand.Count, i + 1)));

                var cardMesh = card.GetComponent<CardMesh>();
                cardMesh.SetDepth(i + HandMgr.MaxHandCount, ERenderQueue.CardInHandStartQueue);

                var cardMove = card.GetComponent<CardMove>();
                // The callback rides on the first remaining card. If the hand is now empty, it
                // fires at once.
                cardMove.MoveToLocalOrigin(CardHandleConfig.CardSortInHandTime / 2.4f, i == 0 ? callback : null);
            }
            if (m_MyHand.Count == 0 && callback != null)
                callback.Invoke();
            return true;
        }

        /// <summary>
        /// Matches by CardMesh.Gid in the chosen list. Objects without a CardMesh never match.
        /// </summary>
        private Boolean contains(UInt32 cardGid, Boolean mine)
        {
            var cardGos = mine ? m_MyHand : m_EnemysHand;
            var index = cardGos.FindIndex(go =>
            {
                var cardMesh = go.GetComponent<CardMesh>();
                if (null != cardMesh)
                {
                    return cardMesh.Gid == cardGid;
                }

                return false;
            });

            return index != -1;
        }

        /// <summary>
        /// Clears the target list first, so it ends up holding only this table's cards. Entries
        /// that are not LuaTables are skipped.
        /// </summary>
        private void parseCards2Go(LuaTable cardTbs, List<GameObject> cardGos)
        {
            cardGos.Clear();

            foreach (var table in cardTbs.ToArrayTable())
            {
                var cardTbl = table as LuaTable;
                if (cardTbl != null)
                {
                    var cardGid = Convert.ToUInt32(cardTbl["m_Gid"]);
                    var cardGo = Singleton<CharacterMgr>.GetInstance().GetCharacterGameObject(cardGid);
                    cardGos.Add(cardGo);
                }
            }
        }

    }
}
