/*
 * Animates the cards of a pick-and-ban phase that are described by Lua card tables. Cards drop
 * into numbered slots, are discarded, are refilled while later slots shift along, are compacted,
 * and finally fly into the hand. m_posMap records which card GameObject sits in each slot, and
 * m_cardsMap keeps each card's Lua table by gid; both change as animations start or finish.
 * Coroutines run on the BanPickConfig instance, Play and PlayMove chain clips and tweens through
 * callbacks, and counters call a Lua callback once a whole batch is done.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;
namespace Chronicle
{
    public class BanPickMgr
    {
        private static BanPickMgr s_Instance;
        /// <summary>
        /// Created on the first read; the private constructor leaves this getter as the only way to
        /// obtain an instance.
        /// </summary>
        public static BanPickMgr Instance
        {
            get
            {
                return s_Instance ?? (s_Instance = new BanPickMgr());
            }
        }
        //现有的pos状态
        private Dictionary<int, GameObject> m_posMap = new Dictionary<int, GameObject>();

        //保存卡牌数据
        private Dictionary<uint, LuaTable> m_cardsMap = new Dictionary<uint, LuaTable>();

        private string[] s_Direction = { "Left", "Right", "Up", "Down" };

        private string[] s_Suffix = { "Start", "End" };

        /// <summary>
        /// Every clip name built by GetAnimationName starts with this prefix, followed by a
        /// direction and a state suffix.
        /// </summary>
        private const string s_Prefix = "Card_InHand_Move_";

        private enum s_MoveState
        {
            Start,
            Loop,
            End
        }

        private BanPickMgr() { }

        /// <summary>
        /// Stops all coroutines running on the shared BanPickConfig component, which includes every
        /// coroutine this class starts. It then clears both maps and resets the batch counters and
        /// callbacks, so the next phase starts from zero.
        /// </summary>
        public void Destroy()
        {
            BanPickConfig.GetInstance().StopAllCoroutines();
            m_posMap.Clear();
            m_cardsMap.Clear();
            lt_dropCards = null;
            fillLock = false;
            fillCount = 0;
            fillSum = 0;
            arrayTable = null;
            _fillCallback = null;
            dropSum = 0;
            dropCount = 0;
            _removeDone = null;
            removeSum = 0;
            removeCount = 0;
        }

        /// <summary>
        /// 保存卡牌位置状态信息
        /// </summary>
        /// <param name="position"></param>
        /// <param name="cardTb"></param>
        public void SavePosInfo(int position, LuaTable cardTb)
        {
            // The slot entry points at the GameObject for this gid. m_cardsMap keeps the table so
            // AddCardTo and RemoveCard can read its m_posIndex later. Any older slot entry for the
            // same card is left in place.
            uint gid = Convert.ToUInt32(cardTb["m_Gid"]);
            m_posMap[position] = Singleton<CharacterMgr>.GetInstance().GetCharacterGameObject(gid);
            m_cardsMap[gid] = cardTb;
        }

        /// <summary>
        /// 初始化卡牌位置
        /// </summary>
        /// <param name="card"></param>
        public void InitCardPosition(GameObject card)
        {
            // The card is parented to the ban-pick root before localPosition is set, so the
            // GetCell value is taken relative to that root.
            Vector3 localpos = BanPickConfig.GetInstance().GetCell();
            Transform root = UIRoot.GetBanPickCardRoot();
            card.transform.SetParent(root);
            card.transform.localPosition = localpos;
            card.transform.localRotation = Quaternion.Euler(Vector3.zero);
        }

        /// <summary>
        /// 存储掉落卡牌信息
        /// </summary>
        /// <param name="cardTbs"></param>
        public void SaveDropCards(LuaTable cardTbs)
        {
            // Only stores the table. WaitCards polls this field, so DropCards may be called either
            // before or after this.
            lt_dropCards = cardTbs;
        }

        /// <summary>
        /// 掉落卡牌
        /// </summary>
        public void DropCards()
        {
            BanPickConfig.GetInstance().StartCoroutine(WaitCards());
        }

        /// <summary>
        /// Waits frame by frame until a non-empty drop table is stored, then starts one _DropCard
        /// per card with index 1..n. dropCount keeps n so that _DropCard can tell which card is
        /// last.
        /// </summary>
        IEnumerator<object> WaitCards()
        {
            while (lt_dropCards == null || lt_dropCards.Length == 0)
            {
                yield return null;
            }
            dropCount = lt_dropCards.Length;
            int index = 0;
            foreach (var card in lt_dropCards.ToArrayTable())
            {
                LuaTable cardTb = card as LuaTable;
                int position = Convert.ToInt32(cardTb["m_posIndex"]);
                // The index is incremented before use, so even the first card waits one
                // DropInterval; with an interval of 0.2 the third card lands after 0.6 seconds.
                index++;
                BanPickConfig.GetInstance().StartCoroutine(_DropCard(cardTb, index, position));
            }
        }

        IEnumerator<object> _DropCard(LuaTable card, int index, int position)
        {
            yield return new WaitForSeconds(BanPickConfig.GetInstance().DropInterval * index);
            AddCardTo(card, position);
            // The extra wait after the last card only delays the end of this coroutine; nothing in
            // this class waits on it.
            if (dropCount == index)
            {
                yield return new WaitForSeconds(BanPickConfig.GetInstance().DropTime); 
            }
        }

        /// <summary>
        /// cardTbs holds bare gids rather than card tables. The counters are reset before any
        /// discard starts. _removeDone runs when removeCount reaches removeSum, so an empty list
        /// never calls it.
        /// </summary>
        public void RemoveCards(LuaTable cardTbs, LuaFunction callback)
        {
            _removeDone = callback;
            removeSum = cardTbs.Length;
            removeCount = 0;
            foreach (var card in cardTbs.ToArrayTable())
            {
                uint gid = Convert.ToUInt32(card);
                RemoveCard(gid);
            }
        }

        private void RemoveCard(uint gid)
        {
            GameObject card = Singleton<CharacterMgr>.GetInstance().GetCharacterGameObject(gid);
            // The cleanup runs from Play's finish callback. That callback is scheduled only when
            // the card has a CardMesh with an Animator and is active; otherwise the card is not
            // counted.
            Play(card, "Card_InHand_Discard", () =>
            {
                // The Lua GameShowMode.DestroyCardGo function gets the GameShowMode table as its
                // first argument, then the gid.
                Singleton<LuaManager>.GetInstance().CallFunction("GameShowMode.DestroyCardGo", Singleton<LuaManager>.GetInstance().GetLuaTable("GameShowMode", true), gid);
                LuaTable cardTb = m_cardsMap[gid];
                int position = Convert.ToInt32(cardTb["m_posIndex"]);
                // Only the slot entry is dropped; the card's table stays in m_cardsMap.
                m_posMap.Remove(position);
                removeCount++;
                if (removeCount == removeSum)
                {
                    DoLuaFunc(_removeDone);
                }
            });
        }


        /// <summary>
        ///  补卡接口
        /// </summary>
        /// <param name="cardTbs"></param>
        /// <param name="_callback"></param>
        public void FillCards(LuaTable cardTbs, LuaFunction _callback)
        {
            // Every card is registered in m_cardsMap up front and gets its own _FillCard
            // coroutine. fillLock lets only one FillCard animation run at a time. fillCount counts
            // finished cards, and _fillCallback runs once fillCount equals fillSum.
            _fillCallback = _callback;
            arrayTable = cardTbs.ToArrayTable();
            fillSum = arrayTable.Length;
            fillCount = 0;
            int index = 0;
            foreach (var card in arrayTable)
            {
                LuaTable cardTb = card as LuaTable;
                uint gid = Convert.ToUInt32(cardTb["m_Gid"]);
                m_cardsMap[gid] = cardTb;
                GameObject cardGo = Singleton<CharacterMgr>.GetInstance().GetCharacterGameObject(gid);
                BanPickConfig.GetInstance().StartCoroutine(_FillCard(cardTb, index++));
            }
        }

        IEnumerator<object> _FillCard(LuaTable card, int index)
        {
            // The first coroutine does not yield because the lock starts false, so it calls
            // FillCard at once and takes the lock. The others keep waiting until the move-finished
            // callback in FillCard clears it.
            while (fillLock)
            {
                yield return null;
            }
            FillCard(card, () =>
            {
                fillCount++;
                if (fillSum == fillCount)
                {
                    DoLuaFunc(_fillCallback);
                }
            });
        }

        /// <summary>
        /// 补卡 将卡牌放回指定位置 补位
        /// </summary>
        public void FillCard(LuaTable card, System.Action action)
        {
            SingletonComponent<AudioManager>.GetInstance().PlaySound(30060004);
            // The lock is set before the branch, so it stays held through the LeftEmpty retry
            // path. It is released only when the final tween finishes.
            fillLock = true;
            int position = Convert.ToInt32(card["m_posIndex"]);
            // When the slot is occupied, LeftEmpty moves that card and the ones after it up one
            // slot, and then FillCard runs again. On the retry the slot is free, because LeftEmpty
            // rebuilds m_posMap without an entry for positionStart. The sound plays again on each
            // retry.
            if (m_posMap.ContainsKey(position))
            {
                LeftEmpty(position, () =>
                {
                    FillCard(card, action);
                });
            }
            else
            {
                uint gid = Convert.ToUInt32(card["m_Gid"]);
                GameObject cardGo = Singleton<CharacterMgr>.GetInstance().GetCharacterGameObject(gid);
                Vector3 to = BanPickConfig.GetInstance().GetPosition(position);
                m_posMap[position] = cardGo;
                // A card for slot 8 is activated and placed at GetCard's position first, so its
                // tween starts from there.
                if (position == 8)
                {
                    cardGo.SetActive(true);
                    cardGo.transform.localPosition = BanPickConfig.GetInstance().GetCard();
                }
                // A lastPosition of -1 means the card comes from outside the slots.
                // GetAnimationName then picks Left for slots 1, 2, 5 and 6, and Right for any
                // other slot.
                string startAni = GetAnimationName(-1, position, s_MoveState.Start);
                Play(cardGo, startAni, () =>
                {
                });
                PlayMove(cardGo, to, BanPickConfig.GetInstance().DropTime, () =>
                 {
                     string endAni = GetAnimationName(-1, position, s_MoveState.End);
                     Play(cardGo, endAni, null);
                     fillLock = false;
                     if (action != null) action();
                 });
            }
        }

        /// <summary>
        /// Packs the listed cards into slots 1, 2, 3... in list order and skips gids that have no
        /// GameObject. sum starts as the number of existing cards and drops by one for each card
        /// already in its target slot. _fun therefore runs after the last moving card finishes, or
        /// at once if none move. Example: cards at slots 1, 3 and 4 give sum 3, then 2; the cards
        /// at 3 and 4 tween to 2 and 3, and the callback runs after both.
        /// </summary>
        public void RestCardsReset(LuaTable cardTbs, LuaFunction _fun)
        {
            int sum = 0;
            foreach (var card in cardTbs.ToArrayTable())
            {
                LuaTable cardTb = card as LuaTable;
                uint gid = Convert.ToUInt32(cardTb["m_Gid"]);
                GameObject cardGo = Singleton<CharacterMgr>.GetInstance().GetCharacterGameObject(gid);
                if (cardGo != null)
                    sum++;
            }
            // The map is rebuilt by SavePosInfo with the new indexes right away, before the tweens
            // end.
            m_posMap.Clear();
            int index = 1;
            int count = 0;
            foreach (var card in cardTbs.ToArrayTable())
            {
                LuaTable cardTb = card as LuaTable;
                uint gid = Convert.ToUInt32(cardTb["m_Gid"]);
                int lastPosition = Convert.ToInt32(cardTb["m_posIndex"]);
                GameObject cardGo = Singleton<CharacterMgr>.GetInstance().GetCharacterGameObject(gid);
                if (cardGo == null) continue;
                Vector3 to = BanPickConfig.GetInstance().GetPosition(index);
                // index keeps changing after this iteration, so its current value is copied for
                // the end-clip closure.
                int newPosition = index;
                if (lastPosition != index)
                {
                    string startAni = GetAnimationName(lastPosition, index, s_MoveState.Start);
                    Play(cardGo, startAni, () =>
                    {

                    });
                    PlayMove(cardGo, to, BanPickConfig.GetInstance().ExchangeTime, () =>
                    {
                        string endAni = GetAnimationName(lastPosition, newPosition, s_MoveState.End);
                        Play(cardGo, endAni, null);
                        count++;
                        if (count == sum)
                        {
                            DoLuaFunc(_fun);
                        }
                    });
                }
                else
                {
                    sum--;
                }
                SavePosInfo(index, cardTb);
                index++;
            }
            // This also covers an empty list and a list where every card is already in place.
            if (sum == 0)
            {
                DoLuaFunc(_fun);
            }
        }

        /// <summary>
        /// 补位 改变原来位置为空 向左补齐
        /// </summary>
        /// <param name="positionStart"></param>
        public void LeftEmpty(int positionStart, Action finishLeft)
        {
            // Moves each card from positionStart onward to slot i+1. sum assumes that slots
            // 1..Count are filled without gaps: with Count 6 and positionStart 3, sum is 4, so the
            // cards at slots 3 to 6 go to 4 to 7. Slots below positionStart are copied unchanged,
            // so each of them must exist. m_posMap is replaced, and finishLeft called, only after
            // sum moves complete and only when finishLeft is non-null. An empty slot inside the
            // range means fewer than sum moves run.
            int sum = m_posMap.Count - positionStart + 1;
            int count = 0;
            Dictionary<int, GameObject> tempMap = new Dictionary<int, GameObject>();
            for (int i = 1; i < positionStart; i++)
            {
                tempMap[i] = m_posMap[i];
            }
            for (int i = positionStart; i < positionStart + sum; i++)
            {
                if (m_posMap.ContainsKey(i))
                {
                    GameObject card = m_posMap[i];
                    Vector3 to = BanPickConfig.GetInstance().GetPosition(i + 1);
                    tempMap[i + 1] = card;
                    // Copies the loop value so each move callback names its own source slot.
                    int current = i;
                    PlayMove(card, to, BanPickConfig.GetInstance().ExchangeTime, () =>
                    {
                        string endAni6 = GetAnimationName(current, current + 1, s_MoveState.End);
                        Play(card, endAni6, null);
                        count++;
                        if (count == sum)
                        {
                            if (finishLeft != null)
                            {
                                m_posMap.Clear();
                                foreach (var key in tempMap.Keys)
                                {
                                    m_posMap[key] = tempMap[key];
                                }
                                finishLeft();
                            }
                        }
                    });
                    string startAni6 = GetAnimationName(current, current + 1, s_MoveState.Start);
                    Play(card, startAni6, () =>
                    {
                    });
                }
            }
        }

        /// <summary>
        /// fillLock serializes FillCard across the _FillCard coroutines, and fillCount and fillSum
        /// count completions for _fillCallback.
        /// </summary>
        bool fillLock = false;
        int fillCount = 0;
        int fillSum = 0;
        LuaArrayTable arrayTable;
        LuaFunction _fillCallback;
        /// <summary>
        /// If the target slot is taken, the card in it goes back to the slot given by its own
        /// table's m_posIndex, found through its CardMesh gid. The new card is recorded at the
        /// target and tweens in only after that exchange finishes. Example: a card dropped on slot
        /// 3 where a card with m_posIndex 5 sits sends that card to 5, then moves into 3. A free
        /// slot is recorded and gets a start clip, a tween and an end clip.
        /// </summary>
        void AddCardTo(LuaTable card, int position)
        {
            if (m_posMap.ContainsKey(position))
            {
                GameObject cardRight = m_posMap[position];
                LuaTable oppcardTb = m_cardsMap[Convert.ToUInt32(cardRight.GetComponent<CardMesh>().Gid)];
                int oppPosition = Convert.ToInt32(oppcardTb["m_posIndex"]);
                Vector3 oppTo = BanPickConfig.GetInstance().GetPosition(oppPosition);
                m_posMap[oppPosition] = cardRight;
                SavePosInfo(position, card);
                PlayMove(cardRight, oppTo, BanPickConfig.GetInstance().ExchangeTime, () =>
                {
                    uint gid = Convert.ToUInt32(card["m_Gid"]);
                    GameObject card2 = Singleton<CharacterMgr>.GetInstance().GetCharacterGameObject(gid);
                    Vector3 to2 = BanPickConfig.GetInstance().GetPosition(position);
                    PlayMove(card2, to2, BanPickConfig.GetInstance().DropTime, () =>
                     {
                         string startAni = GetAnimationName(-1, position, s_MoveState.Start);
                         Play(card2, startAni, null);
                     });
                    string startAni2 = GetAnimationName(-1, position, s_MoveState.Start);
                    Play(card2, startAni2, null);
                });
                string exChangeAni = GetAnimationName(position, oppPosition, s_MoveState.Start);
                Play(cardRight, exChangeAni, null);
            }
            else
            {
                SavePosInfo(position, card);
                // A card for slot 7 is only recorded here; _FinishCoin later brings it in from
                // slot 8's position.
                if (position == 7) return;
                uint gid = Convert.ToUInt32(card["m_Gid"]);
                GameObject card0 = Singleton<CharacterMgr>.GetInstance().GetCharacterGameObject(gid);
                Vector3 to = BanPickConfig.GetInstance().GetPosition(position);
                string startAni = GetAnimationName(-1, position, s_MoveState.Start);
                Play(card0, startAni, () =>
                {
                    PlayMove(card0, to, BanPickConfig.GetInstance().DropTime, () =>
                    {
                        string endAni = GetAnimationName(-1, position, s_MoveState.End);
                        Play(card0, endAni, () =>
                        {
                        });
                    });
                });
            }
        }

        /// <summary>
        /// dropSum counts cards that have reached the hand and is reset only by Destroy. dropCount
        /// holds the size of the current drop, and lt_dropCards holds the drop table that WaitCards
        /// polls.
        /// </summary>
        int dropSum = 0;
        int dropCount = 0;
        LuaTable lt_dropCards;
        /// <summary>
        /// 最终倾洒到手牌
        /// </summary>
        public void FinishTrans()
        {
            Debug.Log("<color=yellow> FinishTrans </color>");
            List<GameObject> cardList = new List<GameObject>();
            foreach (var card in m_posMap.Values)
            {
                cardList.Add(card);
            }
            Vector3 target = BanPickConfig.GetInstance().GetHand();
            int baseDepth = 10;
            int index = 1;
            for (int i = 0; i < (m_posMap.Values.Count); i++)
            {
                if (m_posMap.ContainsKey(i + 1))
                {
                    GameObject card = m_posMap[i + 1];
                    BanPickConfig.GetInstance().StartCoroutine(_DropToHand(card, target, index++, cardList));
                    CardMesh mesh = card.GetComponent<CardMesh>();
                    mesh.SetDepth(baseDepth--, ERenderQueue.CardInHandStartQueue);
                }
            }
        }

        int baseDepth;
        /// <summary>
        /// Each card waits HandInterval times its index and is pushed DepthStep times its index
        /// along z, so the cards stack. On arrival its CardBpHandle is replaced by a CardHandle
        /// that keeps the same CardMesh. Positions 8 to 1 resolve to the Left clips: 8 folds to 4,
        /// and 4 minus 1 is positive.
        /// </summary>
        IEnumerator<object> _DropToHand(GameObject cardGo, Vector3 target, int index, List<GameObject> list)
        {
            yield return new WaitForSeconds(BanPickConfig.GetInstance().HandInterval * index);
            string startAni = GetAnimationName(8, 1, s_MoveState.Start);
            Play(cardGo, startAni, () =>
            {

            });
            target = target + new Vector3(0, 0, BanPickConfig.GetInstance().DepthStep * index);
            PlayMove(cardGo, target, BanPickConfig.GetInstance().HandTime, () =>
            {
                string endAni = GetAnimationName(8, 1, s_MoveState.End);
                Play(cardGo, endAni, null);
                CardBpHandle bp = cardGo.GetComponent<CardBpHandle>();
                CardHandle handle = cardGo.AddComponent<CardHandle>();
                handle.CardMesh = bp.CardMesh;
                UnityEngine.Object.Destroy(bp);
                dropSum++;
                // SpreadToHand runs once the number of arrived cards equals the size of the
                // collected list.
                if (dropSum == list.Count)
                {
                    SpreadToHand(list);
                }
            });
        }

        /// <summary>
        /// bp流程结束后 将所有手卡排序
        /// </summary>
        public void SpreadToHand(List<GameObject> list)
        {
            BanPickConfig.GetInstance().StartCoroutine(_SpreadToHand());
        }

        IEnumerator<object> _SpreadToHand()
        {
            yield return new WaitForSeconds(BanPickConfig.GetInstance().DropToSpread);
        }

        /// <summary>
        /// Builds s_Prefix, a direction and a state suffix. A difference of exactly 4 is vertical:
        /// 5 to 1 gives Up and 1 to 5 gives Down. Any other pair is folded into 1..4 by subtracting
        /// 4 once from values above 4 and then compared: 6 to 3 becomes 2 to 3, which gives Right.
        /// Equal positions give an empty direction, such as Card_InHand_Move__End.
        /// </summary>
        private string GetAnimationName(int lastPosition, int newPosition, s_MoveState state)
        {
            string direction = string.Empty;

            if (lastPosition == -1)
            {
                if (newPosition == 1 || newPosition == 2 || newPosition == 5 || newPosition == 6)
                {
                    direction = "Left";
                }
                else
                {
                    direction = "Right";
                }
            }

            if (lastPosition != newPosition && lastPosition != -1)
            {
                if (lastPosition - newPosition == 4)
                {
                    direction = "Up";
                }
                if (lastPosition - newPosition == -4)
                {
                    direction = "Down";
                }

                if (Math.Abs(lastPosition - newPosition) != 4)
                {
                    if (lastPosition > 4)
                    {
                        lastPosition = lastPosition - 4;
                    }
                    if (newPosition > 4)
                    {
                        newPosition = newPosition - 4;
                    }
                    direction = lastPosition - newPosition > 0 ? "Left" : "Right";
                }
            }
            else if (lastPosition == newPosition)
            {
                direction = string.Empty;
            }

            string suffix = string.Empty;

            switch (state)
            {
                case s_MoveState.Start:
                    suffix = "_Start";
                    break;
                case s_MoveState.Loop:
                    suffix = "_Loop";
                    break;
                case s_MoveState.End:
                    suffix = "_End";
                    break;
                default:
                    break;
            }

            direction = s_Prefix + direction + suffix;

            return direction;
        }

        int removeSum = 0;
        int removeCount = 0;
        LuaFunction _removeDone;
        /// <summary>
        /// Returns early on an empty name or a null card. A name containing End first sets the
        /// MoveEnd flag. The clip length is read from the Base Layer state straight after PlayAnim.
        /// action is scheduled only when an Animator exists and the card is active; otherwise it
        /// never runs.
        /// </summary>
        private void Play(GameObject card, string name, System.Action action)
        {

            if (string.IsNullOrEmpty(name) || card == null) return;
            if (name.Contains("End"))
            {
                PlayMoveEnd(card);
            }
            CardMesh mCardMesh = card.GetComponent<CardMesh>();
            Animator anim = null != mCardMesh ? mCardMesh.GetComponentInChildren<Animator>() : null;
            if (null != mCardMesh)
            {
                mCardMesh.PlayAnim(name);
                if (null != anim)
                {
                    float duration = anim.GetCurrentAnimatorStateInfo(anim.GetLayerIndex("Base Layer")).length;
                    if (card.activeSelf)
                        mCardMesh.StartCoroutine(AnimFinish(duration, action));
                }
            }
        }

        /// <summary>
        /// 卡牌结束移动时 播放的动画（ 带有一个Bool判断） 解决卡牌Z轴移动时bug
        /// </summary>
        /// <param name="card"></param>
        private void PlayMoveEnd(GameObject card)
        {
            CardMesh mCardMesh = card.GetComponent<CardMesh>();
            if (null != mCardMesh)
            {
                Animator anim = mCardMesh.GetComponentInChildren<Animator>();
                if (anim != null)
                {
                    anim.SetBool("MoveEnd", true);
                }
            }
        }

        /// <summary>
        /// Fires 0.3 seconds before the measured length, so the next chained step overlaps the end
        /// of the clip.
        /// </summary>
        private IEnumerator<object> AnimFinish(float duration, System.Action action)
        {
            yield return new WaitForSeconds(duration - 0.3f);
            if (action != null)
            {
                action();
            }
        }

        /// <summary>
        /// Makes a protected call with no arguments, then disposes the function. A null func does
        /// nothing.
        /// </summary>
        private void DoLuaFunc(LuaFunction func)
        {
            if (null != func)
            {
                func.BeginPCall();
                func.PCall();
                func.EndPCall();
                func.Dispose();
            }
        }

        /// <summary>
        /// The start point is the card's local position at call time. An existing TweenLocal is
        /// reused, or one is added on first use.
        /// </summary>
        private void PlayMove(GameObject card, Vector3 to, float time, System.Action action)
        {
            Vector3 from = card.transform.localPosition;
            TweenLocal _T = card.GetComponent<TweenLocal>();
            if(_T == null)
            {
              _T = card.AddComponent<TweenLocal>();
            }
            _T.InterV3_Time(from, to, time, () =>
            {
                if (action != null)
                {
                    action();
                }
            });
        }

        /// <summary>
        /// coin
        /// </summary>
        /// <param name="coin"></param>
        /// <param name="isFirstTurn"></param>
        public void CoinAni(GameObject coin, bool isFirstTurn)
        {
            BanPickConfig.GetInstance().StartCoroutine(CoinBegin(coin, isFirstTurn));
        }

        /// <summary>
        /// After 0.5 seconds the coin is shown, plays its 1st or 2nd clip depending on the turn, is
        /// placed on the CoinAnchor object and moved to the front UI layer. _FinishCoin then runs.
        /// </summary>
        IEnumerator<object> CoinBegin(GameObject coin, bool isFirstTurn)
        {
            yield return new WaitForSeconds(0.5f);
            coin.SetActive(true);
            GameObject target = GameObject.Find("CoinAnchor");
   
            Vector3 to = BanPickConfig.GetInstance().GetWorldPos(8);
            Vector3 screen = CameraMgr.Instance.SceneCamera.WorldToViewportPoint(to);
            Vector3 world = UIRoot.m_uiMainCamera.ViewportToWorldPoint(screen);

            Animator anim = coin.gameObject.GetComponent<Animator>();
            anim.Play(isFirstTurn ? "1st" : "2nd");
           
            coin.transform.position = target.transform.position;
            UIRoot.EnterFront_Ext(coin,null ,false,false);
         
            BanPickConfig.GetInstance().StartCoroutine(_FinishCoin(coin, anim));
        }

        /// <summary>
        /// Waits for the clip length plus 0.8 seconds. With at least 7 recorded slots, the card at
        /// key 7 is shown at slot 8's position and tweened to slot 7 over 0.5 seconds before the
        /// Lua PickBanStage.ReleaseLockBP is called. With fewer slots, it is called at once.
        /// </summary>
        IEnumerator<object> _FinishCoin(GameObject coin,Animator anim)
        {
            float duration = anim.GetCurrentAnimatorStateInfo(anim.GetLayerIndex("Base Layer")).length;
            yield return new WaitForSeconds(duration + 0.8f);
            if (m_posMap.Count >= 7)
            {
                GameObject go = m_posMap[7];
                go.SetActive(true);
                go.transform.localPosition = BanPickConfig.GetInstance().GetPosition(8);
                Vector3 to = BanPickConfig.GetInstance().GetPosition(7);
                PlayMove(go, to, 0.5f, () =>
                {
                    Singleton<LuaManager>.GetInstance().CallFunction("PickBanStage.ReleaseLockBP");
                });
            }
            else
            {
                Singleton<LuaManager>.GetInstance().CallFunction("PickBanStage.ReleaseLockBP");
               
            }
        }
    }
}
