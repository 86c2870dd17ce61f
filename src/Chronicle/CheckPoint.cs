/*
 * Tracks the player's four card slots under "Point_1" and the enemy's four under "Point_2", and
 * moves cards between slots and the hand. Each of my slots holds two references: a committed card,
 * changed by MoveCardToPoint and MoveCardToHand, which reparent the card and report to Lua, and a
 * temporary card, changed while dragging by MoveTempCardToPoint and MoveTempCardOutofPoint, which
 * only animate toward the slot. One pending CardEventInfo records a card pushed aside during a
 * drag so recoverCardEvent can put it back on the next temp move or drag-out; committed moves drop
 * it. Initialize must run before the other methods, since their lookups walk lists it builds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

namespace Chronicle
{
	public class CheckPoint
	{
		/// <summary>
		/// Created on first access to Instance; creating it does not call Initialize.
		/// </summary>
		private static CheckPoint s_Instance = null;
		/// <summary>
		/// The card displaced by the current drag and the slot it came from, or null when nothing
		/// needs restoring.
		/// </summary>
		private CardEventInfo m_CardEventInfo = null;
		/// <summary>
		/// Filled in child-name order "1" to "4", so a slot's list position is its pointIndex minus
		/// one.
		/// </summary>
		private List<PointInfo> m_MyPointInfos;
		private List<PointInfo> m_EnemyPointInfos;
		/// <summary>
		/// The "CardIdlePosition" child of Point_1, where a displaced card waits when the dragged
		/// card came from the hand.
		/// </summary>
		private Transform m_TempAnchor;

		public static CheckPoint Instance
		{
			get { return s_Instance ?? (s_Instance = new CheckPoint());}
		}

		/// <summary>
		/// Expects children named "1" to "4", each with "_Anchor" and the _SlotEffect children; if
		/// one is missing, Find returns null and the next member access on it throws.
		/// </summary>
		public void Initialize()
		{
			//Add my point infos
			m_MyPointInfos = new List<PointInfo>();
			m_EnemyPointInfos = new List<PointInfo>();
			Transform myPoint = GameObject.Find("Point_1").transform;
			for (int i = 1; i < 5; ++i)
			{
				// pointIndex comes from the child's name, so child "3" gets pointIndex 3 and sits
				// at list position 2.
				Transform point = myPoint.Find(Convert.ToString(i));
				PointInfo pointInfo = new PointInfo()
				{
					cardHandle = null,
					tempCardHandle = null,
					point = point,
					pointIndex = Convert.ToInt32(point.name),
					anchor = point.Find("_Anchor"),
					isLock = false,
					effects = new Dictionary<EPointEffectType, Animator>(),
				};

				Transform empty = point.Find("_SlotEffect/FX_ChangJing_JieDianBlur");
				Transform press = point.Find("_SlotEffect/FX_ChangJing_JieDianTuoDong");
				Transform adsorb = point.Find("_SlotEffect/FX_ChangJing_JieDianXuanTin");
				Transform enter = point.Find("_SlotEffect/FX_ChangJing_JieDianGreen");
				Transform head = point.Find("_SlotEffect/FX_ChangJing_JieDianTouXiang");
				pointInfo.effects.Add(EPointEffectType.EEmpty, empty.GetComponent<Animator>());
				pointInfo.effects.Add(EPointEffectType.ECardPress, press.GetComponent<Animator>());
				pointInfo.effects.Add(EPointEffectType.ECardAdsorb, adsorb.GetComponent<Animator>());
				pointInfo.effects.Add(EPointEffectType.ECardEnter, enter.GetComponent<Animator>());
				pointInfo.effects.Add(EPointEffectType.EHead, head.GetComponent<Animator>());

				m_MyPointInfos.Add(pointInfo);
			}

			//Add enemy point infos
			Transform enemyPoint = GameObject.Find("Point_2").transform;
			// Enemy slots get only the EEmpty effect, and isLock stays at its default of false.
			for (int i = 1; i < 5; ++i)
			{
				Transform point = enemyPoint.Find(Convert.ToString(i));
				PointInfo pointInfo = new PointInfo()
				{
					cardHandle = null,
					tempCardHandle = null,
					point = point,
					pointIndex = Convert.ToInt32(point.name),
					anchor = point.Find("_Anchor"),
					effects = new Dictionary<EPointEffectType, Animator>(),
				};

				Transform efEmpty = point.Find("_SlotEffect/FX_ChangJing_EnemyJieDian");
				pointInfo.effects.Add(EPointEffectType.EEmpty, efEmpty.GetComponent<Animator>());

				m_EnemyPointInfos.Add(pointInfo);
			}

			//Add temp anchor
			m_TempAnchor = myPoint.Find("CardIdlePosition");
		}

		/// <summary>
		/// Clears only my slots; the enemy list and the singleton instance stay until Initialize
		/// rebuilds them.
		/// </summary>
		public void Destroy()
		{
			if (m_MyPointInfos != null)
			{
				m_MyPointInfos.Clear();
				m_MyPointInfos = null;
			}

			m_CardEventInfo = null;
			m_TempAnchor = null;
		}

		public bool ContainCard(CardHandle handle)
		{
			foreach (PointInfo info in m_MyPointInfos)
			{
				if (info.cardHandle == handle)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// index is the 0-based list position, so the slot with pointIndex 1 is index 0, and an
		/// index of 4 or more returns null.
		/// </summary>
		public CardHandle GetCardInPoint(int index)
		{
			return index < m_MyPointInfos.Count ? m_MyPointInfos[index].cardHandle : null;
		}

		public GameObject GetPointGo(int index)
		{
			return index < m_MyPointInfos.Count ? m_MyPointInfos[index].point.gameObject : null;
		}

		public bool IsPointLock(int index)
		{
			// An index past the end reports the slot as unlocked.
			return index < m_MyPointInfos.Count && m_MyPointInfos[index].isLock;
		}

		public bool IsPointLock(CardHandle cardHandle)
		{
			foreach (PointInfo info in m_MyPointInfos)
			{
				if (info.cardHandle == cardHandle)
				{
					return info.isLock;
				}
			}
			return false;
		}

		public void LockPoint(int index)
		{
			if (index < m_MyPointInfos.Count)
			{
				m_MyPointInfos[index].isLock = true;
			}
		}

		public void UnlockPoint(int index)
		{
			if (index < m_MyPointInfos.Count)
			{
				m_MyPointInfos[index].isLock = false;
			}
		}

		/// <summary>
		/// boxCollider's parent name is the 1-based slot number, so "2" selects m_MyPointInfos[1].
		/// If the card is already in a slot, it swaps with the target's occupant or simply moves;
		/// if it comes from the hand, the occupant is sent to the hand first.
		/// </summary>
		public void MoveCardToPoint(CardHandle cardHandle, Transform boxCollider)
		{
			int index = Convert.ToInt32(boxCollider.parent.name);
			PointInfo pointInfo = m_MyPointInfos[index - 1];

			PointInfo posInfo = getPointInfoOfCard(cardHandle);
			if (posInfo != null)
			{
				if (pointInfo.cardHandle != null)
				{
					CardHandle cardHandleInPoint = pointInfo.cardHandle;
					// Both slots are emptied before either is filled because onLeavePoint resets
					// CheckPointIndex to -1; entering first would leave the moved card marked as
					// out of every slot.
					onLeavePoint(cardHandleInPoint, pointInfo);
					onLeavePoint(cardHandle, posInfo);

					onEnterPoint(cardHandleInPoint, posInfo);
					onEnterPoint(cardHandle, pointInfo);
				}
				else
				{
					onLeavePoint(cardHandle, posInfo);
					onEnterPoint(cardHandle, pointInfo);
				}

				#region Lua callback
				// Lua gets the old slot's pointIndex and the new 1-based slot number.
				Singleton<LuaManager>.GetInstance().CallFunction(
					"ClientBattleCardPack.onExchangeCheckPoint",
					new object[] { posInfo.pointIndex, index }
				);
				#endregion
			}
			else
			{
				if (pointInfo.cardHandle != null)
				{
					// This also fires onOutCheckPoint for the slot and clears any pending card
					// event.
					MoveCardToHand(pointInfo.cardHandle);
				}

				onEnterPoint(cardHandle, pointInfo);

				#region Lua callback
				// Lua gets the card's Gid and the 1-based slot number.
				Singleton<LuaManager>.GetInstance().CallFunction(
					"ClientBattleCardPack.onInCheckPoint",
					new object[] { cardHandle.CardMesh.Gid, index }
				);
				#endregion
			}
			// A committed move drops any pending displaced-card record, so a later
			// recoverCardEvent cannot pull a card back.
			clearCardEvent();
		}

		public void MoveCardToHand(CardHandle cardHandle)
		{
			cardHandle.CardMove.StopMove();
			// Dividing undoes the CardScaleInCheckPoint scale applied when the card entered a
			// slot.
			cardHandle.transform.localScale /= CardHandleConfig.CardScaleInCheckPoint;
			bool isHero = (CardTable.Get(cardHandle.CardMesh.Tid).m_iType == 3);

			PointInfo pointInfo = getPointInfoOfCard(cardHandle);
			if (pointInfo != null)
			{
				// pointInfo.cardHandle is cardHandle here, because getPointInfoOfCard matched on
				// it.
				onLeavePoint(pointInfo.cardHandle, pointInfo);

				#region Lua callback
				Singleton<LuaManager>.GetInstance().CallFunction(
					"ClientBattleCardPack.onOutCheckPoint",
					new object[] { pointInfo.pointIndex }
				);
				#endregion
			}
			else
			{
				// For a card not in a slot, depth comes from its parent's name: parent "Card3"
				// gives index 3 and depth 3 - 1 + 10 = 12. A hero keeps index 0, which gives depth
				// 9.
				int index = 0;
				if (!isHero)
				{
					index = Convert.ToInt32(cardHandle.transform.parent.name.Replace("Card", string.Empty));
				}
				cardHandle.CardMesh.SetDepth(index - 1 + 10, ERenderQueue.CardInHandStartQueue);
			}

			// Heroes are returned by dispatching a Lua event; other cards go to HandMgr.
			if (isHero)
			{
				#region Lua callback
				LuaTable mc = Singleton<LuaManager>.GetInstance().GetLuaTable("ModuleContext", true);
				Singleton<LuaManager>.GetInstance().CallFunction(
					"ModuleContext.dispatchEvent",
					new object[] { mc, "show_self_hero_skill" }
				);
				#endregion
			}
			else
			{
				HandMgr.Instance.AddCardFromCheckPoint(cardHandle);
			}

			clearCardEvent();
		}

		#region Permanent point logics

		/// <summary>
		/// Returns the first slot whose committed card matches, or null.
		/// </summary>
		private PointInfo getPointInfoOfCard(CardHandle cardHandle)
		{
			foreach (PointInfo info in m_MyPointInfos)
			{
				if (info.cardHandle == cardHandle)
				{
					return info;
				}
			}
			return null;
		}

		/// <summary>
		/// Reparents the card to the slot anchor and sets it at the CardHeightInCheckPoint local
		/// offset; its draw depth equals pointIndex in the check-point queue.
		/// </summary>
		private void onEnterPoint(CardHandle cardHandle, PointInfo pointInfo)
		{
			pointInfo.cardHandle = cardHandle;
			cardHandle.transform.SetParent(pointInfo.anchor);
			cardHandle.transform.localPosition = Vector3.zero + CardHandleConfig.CardHeightInCheckPoint;
			cardHandle.CardMesh.SetDepth(pointInfo.pointIndex, ERenderQueue.CardInCheckPointQueue);
			cardHandle.CardMesh.CheckPointIndex = pointInfo.pointIndex;

			// onLeavePoint plays the opposite clip on each of these three effects, so the two
			// lists must stay paired.
			playPointEffect(pointInfo, EPointEffectType.ECardEnter, "FX_ChangJing_JieDianGreen_Star");
			playPointEffect(pointInfo, EPointEffectType.EEmpty, "FX_JieDianKongXian_Over");
			playPointEffect(pointInfo, EPointEffectType.EHead, "FX_ChangJing_JieDianTouXian_Over");
		}

		/// <summary>
		/// Does not reparent or move the card; callers place it afterward.
		/// </summary>
		private void onLeavePoint(CardHandle cardHandle, PointInfo pointInfo)
		{
			pointInfo.cardHandle = null;
			cardHandle.CardMesh.CheckPointIndex = -1;

			playPointEffect(pointInfo, EPointEffectType.ECardEnter, "FX_ChangJing_JieDianGreen_Over");
			playPointEffect(pointInfo, EPointEffectType.EEmpty, "FX_JieDianKongXian_Star");
			playPointEffect(pointInfo, EPointEffectType.EHead, "FX_ChangJing_JieDianTouXian_Star");
		}

		#endregion

		#region Temp point logics

		public bool ContainTempCard(CardHandle handle)
		{
			foreach (PointInfo info in m_MyPointInfos)
			{
				if (info.tempCardHandle == handle)
				{
					return true;
				}
			}
			return false;
		}

		public CardHandle GetTempCardInPoint(int index)
		{
			return index < m_MyPointInfos.Count ? m_MyPointInfos[index].tempCardHandle : null;
		}

		public bool HasTempCardHandle()
		{
			foreach (PointInfo info in m_MyPointInfos)
			{
				if (info.tempCardHandle != null)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Copies each slot's committed card into its temp field, so temporary state starts out
		/// equal to committed state.
		/// </summary>
		public void RefreshAllTempCardHandles()
		{
			foreach (PointInfo info in m_MyPointInfos)
			{
				info.tempCardHandle = info.cardHandle;
			}
		}

		//将临时卡替换到某个节点的列表中
		public bool MoveTempCardToPoint(CardHandle cardHandle, Transform boxCollider)
		{
			// The parent name is the 1-based slot number, so "3" gives index 2. Returns false if
			// the index is past the end or the card already hovers there, and true once the card
			// is placed.
			int index = Convert.ToInt32(boxCollider.parent.name) - 1;
			if (index >= m_MyPointInfos.Count)
			{
				return false;
			}
			PointInfo pointInfo = m_MyPointInfos[index];

			if (pointInfo.tempCardHandle == cardHandle)
			{
				return false;
			}

			// A card already hovering over another slot leaves that slot first.
			PointInfo posInfo = getPointInfoOfTempCard(cardHandle);
			if (posInfo != null)
			{
				//如果该卡牌是临时卡，先把该卡牌移除
				onTempLeavePoint(cardHandle, posInfo);
			}

			// Any card displaced by an earlier hover is returned before this slot is handled, so
			// at most one displaced card is pending.
			recoverCardEvent();
			// If the dragged card came from the hand, the target's temp occupant goes to the idle
			// anchor. Otherwise the occupant moves into the slot the dragged card is committed to,
			// which swaps the two.
			if (pointInfo.tempCardHandle != null)
			{
				CardHandle cardHandleInPoint = pointInfo.tempCardHandle;
				PointInfo card_posInfo = getPointInfoOfCard(cardHandle);

				if (card_posInfo == null)
				{
					onTempEnterTempPoint(cardHandleInPoint);
				}
				else
				{
					onTempLeavePoint(cardHandleInPoint, pointInfo);
					onTempEnterPoint(cardHandleInPoint, card_posInfo);
				}

				//记录卡牌事件，如果下落到指定地点没有成功，则进行恢复
				recordCardEvent(cardHandleInPoint, pointInfo);
			}

			//将临时卡替换为该临时卡
			onTempEnterPoint(cardHandle, pointInfo);
			return true;
		}

		//从某字段中将临时卡移除
		public void MoveTempCardOutofPoint(CardHandle cardHandle)
		{
			// If the card hovers over no slot, nothing happens, and any pending displaced card is
			// not restored.
			foreach (PointInfo info in m_MyPointInfos)
			{
				if (info.tempCardHandle == cardHandle)
				{
					onTempLeavePoint(info.tempCardHandle, info);
					cardHandle.CardMesh.SetDepth(0, ERenderQueue.CardDarggedQueue);

					// The card follows the pointer over 0.4 seconds.
					cardHandle.CardMove.MoveToPointer(0.4f);
					recoverCardEvent();
					return;
				}
			}
		}

		private PointInfo getPointInfoOfTempCard(CardHandle cardHandle)
		{
			foreach (PointInfo info in m_MyPointInfos)
			{
				if (info.tempCardHandle == cardHandle)
				{
					return info;
				}
			}
			return null;
		}

		/// <summary>
		/// Unlike onEnterPoint, this only animates the card to the anchor's world position plus the
		/// height offset over PointAdsorbCardTime; the card is not reparented.
		/// </summary>
		private void onTempEnterPoint(CardHandle cardHandle, PointInfo pointInfo)
		{
			pointInfo.tempCardHandle = cardHandle;
			Vector3 finalPos = pointInfo.anchor.position + CardHandleConfig.CardHeightInCheckPoint;
			cardHandle.CardMove.MoveToPoint(finalPos, CardHandleConfig.PointAdsorbCardTime);
			cardHandle.CardMesh.SetDepth(pointInfo.pointIndex, ERenderQueue.CardInCheckPointQueue);

			playPointEffect(pointInfo, EPointEffectType.ECardAdsorb, "FX_ChangJing_JieDianXuanTin_Star");
		}

		private void onTempLeavePoint(CardHandle cardHandle, PointInfo pointInfo)
		{
			pointInfo.tempCardHandle = null;
			// Keeps pointIndex as the depth but moves the card into the dragged queue.
			cardHandle.CardMesh.SetDepth(pointInfo.pointIndex, ERenderQueue.CardDarggedQueue);

			playPointEffect(pointInfo, EPointEffectType.ECardAdsorb, "FX_ChangJing_JieDianXuanTin_Over");
		}

		/// <summary>
		/// No slot records the card while it waits at the idle anchor, so getPointInfoOfTempCard
		/// returns null for it.
		/// </summary>
		private void onTempEnterTempPoint(CardHandle cardHandle)
		{
			cardHandle.CardMove.MoveToPoint(m_TempAnchor.position, CardHandleConfig.TempPointAdsorbCardTime);
			cardHandle.CardMesh.SetDepth(0, ERenderQueue.CardDarggedQueue);
		}

		/// <summary>
		/// Counterpart called by recoverCardEvent when the recorded card is at the idle anchor.
		/// </summary>
		private void onTempLeaveTempPoint(CardHandle cardHandle)
		{
			//Do nothing
		}
		#endregion

		/// <summary>
		/// Overwrites any earlier record; only one displaced card is tracked.
		/// </summary>
		private void recordCardEvent(CardHandle cardHandle, PointInfo pointInfo)
		{
			m_CardEventInfo = new CardEventInfo()
			{
				cardHandle = cardHandle,
				pointInfo = pointInfo,
			};
		}

		/// <summary>
		/// Example: A is committed in slot 1 and B in slot 2. Dragging A over slot 2 moves B's
		/// hover to slot 1 and records (B, slot 2). Dragging A on to slot 3 calls this method,
		/// which takes B out of slot 1's temp and brings it back to slot 2, then clears the record.
		/// </summary>
		private void recoverCardEvent()
		{
			if (m_CardEventInfo == null)
			{
				return;
			}

			PointInfo posInfo = getPointInfoOfTempCard(m_CardEventInfo.cardHandle);
			if (posInfo == null)
			{
				onTempLeaveTempPoint(m_CardEventInfo.cardHandle);
			}
			else
			{
				onTempLeavePoint(m_CardEventInfo.cardHandle, posInfo);
			}

			onTempEnterPoint(m_CardEventInfo.cardHandle, m_CardEventInfo.pointInfo);
			clearCardEvent();
		}

		private void clearCardEvent()
		{
			m_CardEventInfo = null;
		}

		#region Point Effects
		/// <summary>
		/// Plays the clip only on slots that have the effect type; enemy slots have only EEmpty, so
		/// other types do nothing there.
		/// </summary>
		public void PlayAllPointEffects(EPointEffectType effectType, string actionName, bool isMine = true)
		{
			List<PointInfo> posInfos = isMine ? m_MyPointInfos : m_EnemyPointInfos;

			foreach (PointInfo info in posInfos)
			{
				Animator effect;
				if (info.effects.TryGetValue(effectType, out effect))
				{
					effect.gameObject.SetActive(true);
					effect.Play(actionName);
				}
			}
		}

		public void HideAllPointEffects(bool isMine = true)
		{
			List<PointInfo> posInfos = isMine ? m_MyPointInfos : m_EnemyPointInfos;

			foreach (PointInfo info in posInfos)
			{
				foreach (KeyValuePair<EPointEffectType, Animator> pair in info.effects)
				{
					pair.Value.gameObject.SetActive(false);
				}
			}
		}

		/// <summary>
		/// Update(0) makes the Animator evaluate the new state at once, instead of at its next
		/// regular update.
		/// </summary>
		private void playPointEffect(PointInfo pointInfo, EPointEffectType effectType, string actionName)
		{
			Animator effect;
			if (pointInfo.effects.TryGetValue(effectType, out effect))
			{
				effect.gameObject.SetActive(true);
				effect.Play(actionName);
				effect.Update(0.0f);
			}
		}
		#endregion

		#region PointInfo
		/// <summary>
		/// A class rather than a struct, so changes through list entries such as
		/// m_MyPointInfos[index].isLock affect the stored slot.
		/// </summary>
		private class PointInfo
		{
			public CardHandle cardHandle { get; set; }				//卡牌
			public CardHandle tempCardHandle { get; set; }		//临时卡
			public Transform point { get; set; }					//节点
			public int pointIndex { get; set; }						//节点索引
			public Transform anchor { get; set; }					//锚点
			public bool isLock { get; set; }						//是否锁定
			public Dictionary<EPointEffectType, Animator> effects { get; set; }
		}
		#endregion

		#region CardEventTyp
		/// <summary>
		/// The displaced card and the slot whose temp field it must return to.
		/// </summary>
		private class CardEventInfo
		{
			public CardHandle cardHandle { get; set; }
			public PointInfo pointInfo { get; set; }
		}
		#endregion
	}
}
