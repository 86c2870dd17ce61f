/*
 * Builds a static dictionary of hero rows from the global Lua table HeroTable. Init walks each Lua
 * entry, copies every scalar field by name into a new HeroTable through System.Convert, turns five
 * nested Lua lists into C# arrays and stores the row under its key as a uint. IsHas, Get and
 * GetAllTale then read that same dictionary. Init therefore has to run after the Lua state holds
 * the table and before any lookup.
 */
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

/// <summary>
/// Hero.txt  m_kHero
/// </summary>

public class HeroTable
{
    public string m_sName;   // 职业拼音
    public int m_iName;   // 职业名字
    public int m_iJob;   // 职业
    public int m_iModelID;   // 模型编号
    /// <summary>
    /// Null when the row has no list; otherwise the entries are kept as strings and are not parsed
    /// into numbers here.
    /// </summary>
    public string[] m_vsModelScale;   // 缩放.实际缩放的时候,模型*比例。目前不讨论层级关系,只根据配置值来设置
    public string m_sFile;   // 角色文件位置
    public string m_sShowPrefabPath;   // Prefab位置
    public string m_sHalfModelPath;   // 半身像模型
    public int m_iInitHP;   // 初始血量
    public int m_iInitAttack;   // 初始掉落攻击
    public int m_iInitArmor;   // 初始盔甲
    public int m_iInitCoin;   // 初始元宝
    public int m_iInitWeaponAttack;   // 初始武器攻击
    public int m_iInitWeaponDur;   // 初始武器耐久
    /// <summary>
    /// One entry per Lua list item, with Lua index k at k-1; null when the row has no list.
    /// </summary>
    public string[] m_vsAttackP;   // 普通攻击的技能表现体
    public string m_sKillP;   // 处决的技能表现体
    public string m_sSupportP;   // 协战的技能表现体
    public string m_sAttackPlayerP;   // 攻击玩家的技能表现体
    public string m_sDeadP;   // 死亡的技能表现体。
    public string m_sStartCheckPointP;   // 出生效果的技能表现体。
    public string m_sEndCheckPointP;   // 死亡效果的技能表现体。
    /// <summary>
    /// Filled like m_vsAttackP from a 1-based Lua list, or null.
    /// </summary>
    public string[] m_vsDuelP;   // 决斗技能表现
    public string m_sDuelVictoryLP;   // 决斗胜利时左侧角色效果1
    public string m_sDuelVictoryRP;   // 决斗胜利时右侧角色效果2
    public string m_sDuelLostRP;   // 决斗失败时右侧角色效果2
    public string m_sDuelDrawP;   // 决斗平局
    public string m_sHalfModelWalkInP;   // 进入战场行走技能表现。
    public string m_sHalfModelDeployMiniatureP;   // 进入场景行走结束后，模型缩小技能表现
    public string m_sHalfModelLeaveP;   // 离开战场时将复制一份模型p
    public uint m_uiWeakHitBge;   // 无被击者时，普通攻击的技能音效
    public uint m_uiMediumHitBge;   // 一个敌人时，普通攻击的技能音效
    public uint m_uiStrongHitBge;   // 多个敌人时，普通攻击的技能音效
    public string m_sAttackType;   // 攻击音效类型
    public string m_sHitType;   // 攻击音效类型
    public string m_sRecommendCardGroup;   // 推荐卡组
    public string m_sHeroPicture;   // 英雄头像（规划编号：原图：961*741.选牌：105*81.职业选择：94*83.选牌红点：94*83.选牌红点绿箭头：103*91）
    public string m_sVerticalDeckPaint;   // 牌堆竖版（规划编号：原图：181*271.牌堆：181*271.选牌：181*271.卡牌介绍：181*271.卡组界面：181*271.）
    public string m_sHorizontalDeckPaint;   // 牌堆横版（规划编号：原图：540*265.牌堆：540*265.选牌：181*89.卡牌介绍：181*89.卡组界面：181*89.）
    public int m_iHeroSkill;   // 英雄技能1
    public string m_sSkillPicture;   // 技能图片（规划编号：原图：58*58.牌堆：58*58.选牌：45*45.卡牌介绍：45*45.卡组界面：30*30.）
    public int m_iSkillName;   // 技能名称
    public int m_iSkillDescribe;   // 技能描述
    public int m_iHeroSkill2;   // 英雄技能2
    public string m_sSkill2Picture;   // 技能图片
    public int m_iSkill2Name;   // 技能名称
    public int m_iSkill2Describe;   // 技能描述
    public string m_sHeroPortrait;   // 英雄头像（规划编号：原图：890*446.英雄信息：890*446.语音对话：108*54.职业选择：外：106*156；内：88*104.）
    public int m_iJobName;   // 职业名称
    public int m_iJobDes;   // 职业介绍1
    public int m_iJobDes1;   // 职业介绍2
    public string m_sVsPortrait;   // 角色特写小头像
    public string m_sBattlePortrait;   // 战斗中头像
    /// <summary>
    /// Int array copied from a 1-based Lua list, or null when the row has none.
    /// </summary>
    public int[] m_viChatID;   // 英雄对话ID
    public string m_sHeroIcon;   // 英雄图标
    public uint m_uiHeroSoundID;   // 英雄音效ID
    public uint m_uiWeaponBge;   // 武器攻击时候的音效
    /// <summary>
    /// Held as strings; null when the row has no list.
    /// </summary>
    public string[] m_vsClassTrain;   // 角色培养界面显示的章节ID

	/// <summary>
	/// Fields keep their defaults until Init sets them; an instance built outside Init is not in
	/// m_table.
	/// </summary>
	public HeroTable(){}

	
	public static void Init()
	{
        // The table is fetched by its global name from the Lua state owned by the LuaManager
        // singleton, so the script that defines HeroTable must already be loaded.
        LuaTable tab = Singleton<LuaManager>.GetInstance().GetLuaState().GetTable("HeroTable");
        LuaDictTable dic = tab.ToDictTable();
        LuaTable itemTab = null;
			
		// Each entry pairs a row key with that row's Lua table. No id order is assumed, since each
		// row is stored by its key.
		foreach (System.Collections.DictionaryEntry item in dic)
		{
            itemTab = item.Value as LuaTable;
            HeroTable csItem = new HeroTable();
					
			// String columns go through Convert.ToString, so a Lua number such as 3 is stored as
			// the text "3".
			csItem.m_sName = System.Convert.ToString(itemTab["m_sName"]);
			// Int columns go through Convert.ToInt32, which rounds a fractional number to the
			// nearest even integer at .5 and throws OverflowException outside the int range.
			csItem.m_iName = System.Convert.ToInt32(itemTab["m_iName"]);
			csItem.m_iJob = System.Convert.ToInt32(itemTab["m_iJob"]);
			csItem.m_iModelID = System.Convert.ToInt32(itemTab["m_iModelID"]);
			// The array is sized from the Lua length before any element is copied. When the value
			// is not a Lua table, the field stays null and the copy below is skipped.
			csItem.m_vsModelScale = itemTab["m_vsModelScale"] as LuaTable == null ? null : new string[(itemTab["m_vsModelScale"] as LuaTable).Length];
			LuaDictTable m_vsModelScaledic = null;
			if (itemTab["m_vsModelScale"] as LuaTable != null)
			{			
				m_vsModelScaledic = (itemTab["m_vsModelScale"] as LuaTable).ToDictTable();
					
				foreach (System.Collections.DictionaryEntry dictem in m_vsModelScaledic)
				{
					// Lua lists are 1-based: {"1.2", "0.8"} arrives as keys 1 and 2 and fills
					// slots 0 and 1. The keys must run from 1 to the Lua length, or the write
					// falls outside the array.
					csItem.m_vsModelScale[System.Convert.ToInt32(dictem.Key) - 1] = System.Convert.ToString(dictem.Value);
				}
			}
			csItem.m_sFile = System.Convert.ToString(itemTab["m_sFile"]);
			csItem.m_sShowPrefabPath = System.Convert.ToString(itemTab["m_sShowPrefabPath"]);
			csItem.m_sHalfModelPath = System.Convert.ToString(itemTab["m_sHalfModelPath"]);
			csItem.m_iInitHP = System.Convert.ToInt32(itemTab["m_iInitHP"]);
			csItem.m_iInitAttack = System.Convert.ToInt32(itemTab["m_iInitAttack"]);
			csItem.m_iInitArmor = System.Convert.ToInt32(itemTab["m_iInitArmor"]);
			csItem.m_iInitCoin = System.Convert.ToInt32(itemTab["m_iInitCoin"]);
			csItem.m_iInitWeaponAttack = System.Convert.ToInt32(itemTab["m_iInitWeaponAttack"]);
			csItem.m_iInitWeaponDur = System.Convert.ToInt32(itemTab["m_iInitWeaponDur"]);
			// Same pattern as m_vsModelScale: the size comes from the Lua length, and the field is
			// null when the list is absent.
			csItem.m_vsAttackP = itemTab["m_vsAttackP"] as LuaTable == null ? null : new string[(itemTab["m_vsAttackP"] as LuaTable).Length];
			LuaDictTable m_vsAttackPdic = null;
			if (itemTab["m_vsAttackP"] as LuaTable != null)
			{			
				m_vsAttackPdic = (itemTab["m_vsAttackP"] as LuaTable).ToDictTable();
					
				foreach (System.Collections.DictionaryEntry dictem in m_vsAttackPdic)
				{
					csItem.m_vsAttackP[System.Convert.ToInt32(dictem.Key) - 1] = System.Convert.ToString(dictem.Value);
				}
			}
			csItem.m_sKillP = System.Convert.ToString(itemTab["m_sKillP"]);
			csItem.m_sSupportP = System.Convert.ToString(itemTab["m_sSupportP"]);
			csItem.m_sAttackPlayerP = System.Convert.ToString(itemTab["m_sAttackPlayerP"]);
			csItem.m_sDeadP = System.Convert.ToString(itemTab["m_sDeadP"]);
			csItem.m_sStartCheckPointP = System.Convert.ToString(itemTab["m_sStartCheckPointP"]);
			csItem.m_sEndCheckPointP = System.Convert.ToString(itemTab["m_sEndCheckPointP"]);
			csItem.m_vsDuelP = itemTab["m_vsDuelP"] as LuaTable == null ? null : new string[(itemTab["m_vsDuelP"] as LuaTable).Length];
			LuaDictTable m_vsDuelPdic = null;
			if (itemTab["m_vsDuelP"] as LuaTable != null)
			{			
				m_vsDuelPdic = (itemTab["m_vsDuelP"] as LuaTable).ToDictTable();
					
				foreach (System.Collections.DictionaryEntry dictem in m_vsDuelPdic)
				{
					csItem.m_vsDuelP[System.Convert.ToInt32(dictem.Key) - 1] = System.Convert.ToString(dictem.Value);
				}
			}
			csItem.m_sDuelVictoryLP = System.Convert.ToString(itemTab["m_sDuelVictoryLP"]);
			csItem.m_sDuelVictoryRP = System.Convert.ToString(itemTab["m_sDuelVictoryRP"]);
			csItem.m_sDuelLostRP = System.Convert.ToString(itemTab["m_sDuelLostRP"]);
			csItem.m_sDuelDrawP = System.Convert.ToString(itemTab["m_sDuelDrawP"]);
			csItem.m_sHalfModelWalkInP = System.Convert.ToString(itemTab["m_sHalfModelWalkInP"]);
			csItem.m_sHalfModelDeployMiniatureP = System.Convert.ToString(itemTab["m_sHalfModelDeployMiniatureP"]);
			csItem.m_sHalfModelLeaveP = System.Convert.ToString(itemTab["m_sHalfModelLeaveP"]);
			// The sound columns use ToUInt32, so a negative value throws OverflowException and
			// ends Init. Rows already stored stay in m_table.
			csItem.m_uiWeakHitBge = System.Convert.ToUInt32(itemTab["m_uiWeakHitBge"]);
			csItem.m_uiMediumHitBge = System.Convert.ToUInt32(itemTab["m_uiMediumHitBge"]);
			csItem.m_uiStrongHitBge = System.Convert.ToUInt32(itemTab["m_uiStrongHitBge"]);
			csItem.m_sAttackType = System.Convert.ToString(itemTab["m_sAttackType"]);
			csItem.m_sHitType = System.Convert.ToString(itemTab["m_sHitType"]);
			csItem.m_sRecommendCardGroup = System.Convert.ToString(itemTab["m_sRecommendCardGroup"]);
			csItem.m_sHeroPicture = System.Convert.ToString(itemTab["m_sHeroPicture"]);
			csItem.m_sVerticalDeckPaint = System.Convert.ToString(itemTab["m_sVerticalDeckPaint"]);
			csItem.m_sHorizontalDeckPaint = System.Convert.ToString(itemTab["m_sHorizontalDeckPaint"]);
			csItem.m_iHeroSkill = System.Convert.ToInt32(itemTab["m_iHeroSkill"]);
			csItem.m_sSkillPicture = System.Convert.ToString(itemTab["m_sSkillPicture"]);
			csItem.m_iSkillName = System.Convert.ToInt32(itemTab["m_iSkillName"]);
			csItem.m_iSkillDescribe = System.Convert.ToInt32(itemTab["m_iSkillDescribe"]);
			csItem.m_iHeroSkill2 = System.Convert.ToInt32(itemTab["m_iHeroSkill2"]);
			csItem.m_sSkill2Picture = System.Convert.ToString(itemTab["m_sSkill2Picture"]);
			csItem.m_iSkill2Name = System.Convert.ToInt32(itemTab["m_iSkill2Name"]);
			csItem.m_iSkill2Describe = System.Convert.ToInt32(itemTab["m_iSkill2Describe"]);
			csItem.m_sHeroPortrait = System.Convert.ToString(itemTab["m_sHeroPortrait"]);
			csItem.m_iJobName = System.Convert.ToInt32(itemTab["m_iJobName"]);
			csItem.m_iJobDes = System.Convert.ToInt32(itemTab["m_iJobDes"]);
			csItem.m_iJobDes1 = System.Convert.ToInt32(itemTab["m_iJobDes1"]);
			csItem.m_sVsPortrait = System.Convert.ToString(itemTab["m_sVsPortrait"]);
			csItem.m_sBattlePortrait = System.Convert.ToString(itemTab["m_sBattlePortrait"]);
			// This is the only int list in the row; each value goes through Convert.ToInt32
			// instead of ToString.
			csItem.m_viChatID = itemTab["m_viChatID"] as LuaTable == null ? null : new int[(itemTab["m_viChatID"] as LuaTable).Length];
			LuaDictTable m_viChatIDdic = null;
			if (itemTab["m_viChatID"] as LuaTable != null)
			{			
				m_viChatIDdic = (itemTab["m_viChatID"] as LuaTable).ToDictTable();
					
				foreach (System.Collections.DictionaryEntry dictem in m_viChatIDdic)
				{
					csItem.m_viChatID[System.Convert.ToInt32(dictem.Key) - 1] = System.Convert.ToInt32(dictem.Value);
				}
			}
			csItem.m_sHeroIcon = System.Convert.ToString(itemTab["m_sHeroIcon"]);
			csItem.m_uiHeroSoundID = System.Convert.ToUInt32(itemTab["m_uiHeroSoundID"]);
			csItem.m_uiWeaponBge = System.Convert.ToUInt32(itemTab["m_uiWeaponBge"]);
			// Filled the same way as the other string lists, with 1-based keys shifted down by
			// one.
			csItem.m_vsClassTrain = itemTab["m_vsClassTrain"] as LuaTable == null ? null : new string[(itemTab["m_vsClassTrain"] as LuaTable).Length];
			LuaDictTable m_vsClassTraindic = null;
			if (itemTab["m_vsClassTrain"] as LuaTable != null)
			{			
				m_vsClassTraindic = (itemTab["m_vsClassTrain"] as LuaTable).ToDictTable();
					
				foreach (System.Collections.DictionaryEntry dictem in m_vsClassTraindic)
				{
					csItem.m_vsClassTrain[System.Convert.ToInt32(dictem.Key) - 1] = System.Convert.ToString(dictem.Value);
				}
			}

			// The row is stored only after every field is filled, so a conversion exception
			// partway through leaves it out. A repeated id replaces the earlier row.
			m_table[System.Convert.ToUInt32(item.Key)] = csItem;


            // Each per-list dict table is released after its values have been copied into an
            // array; a list that was absent left its variable null and is skipped.
            if (m_vsModelScaledic != null)
            {
                m_vsModelScaledic.Dispose();
            }
            if (m_vsAttackPdic != null)
            {
                m_vsAttackPdic.Dispose();
            }
            if (m_vsDuelPdic != null)
            {
                m_vsDuelPdic.Dispose();
            }
            if (m_viChatIDdic != null)
            {
                m_viChatIDdic.Dispose();
            }
            if (m_vsClassTraindic != null)
            {
                m_vsClassTraindic.Dispose();
            }
		}
		
		// After the loop itemTab holds the last row's table. With an empty Lua table it is still
		// null, and nothing is released here.
		if (itemTab != null)
		{
			itemTab.Dispose();
		}
		tab.Dispose();
		dic.Dispose();
	}
	
	
	public static bool IsHas(uint _id)
	{
		HeroTable had;
		// Only presence is checked; the found row is discarded.
		if (m_table.TryGetValue(_id, out had))
		{
			return true;
		}
		
		return false;
	}
	
	// 此函数 将自动检查如果没有找到id 的信息 会有 debug 信息
	// 如果要处理 找不到id 的情况，那么调用 IsHas，如果存在，再来Get信息。
	public static HeroTable Get(uint _id)
	{
		HeroTable infoHeroTable;
		// On a miss the log names the table and the id, and null comes back. Any field read on
		// that result throws NullReferenceException.
		if (!m_table.TryGetValue(_id, out infoHeroTable))
		{
			Debug.LogError("在表HeroTable中没找到 id = " + _id);
		}
		
		return infoHeroTable;
	}
	
	
	static Dictionary<uint, HeroTable> m_table = new Dictionary<uint, HeroTable>();
	/// <summary>
	/// Returns the dictionary that Init filled, not a copy, so callers can iterate every hero row
	/// but can also change what Get returns.
	/// </summary>
	public static Dictionary<uint, HeroTable> GetAllTale()
	{
		return m_table;
	}
	
}
