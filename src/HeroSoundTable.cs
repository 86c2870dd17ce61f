/*
 * Loads the global Lua table HeroSoundTable into a static dictionary from uint id to a row holding
 * one name string and fourteen uint sound ids, one for each game moment. IsHas, Get and GetAllTale
 * answer from that dictionary and only read m_table. Init must therefore run first, or every
 * lookup misses.
 */
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

/// <summary>
/// HeroSound.txt  m_kHeroSound
/// </summary>

public class HeroSoundTable
{
    public string m_sName;   // 指向文件内部的配置表Sound的键值
    public uint m_uiFirst;   // 起手
    public uint m_uiSecond;   // 二手
    public uint m_uiBegin1;   // 开场语1
    public uint m_uiBegin2;   // 开场语2
    public uint m_uiReady;   // 静候
    public uint m_uiUrge;   // 催促
    public uint m_uiFinalAttack;   // 最后一击
    public uint m_uiWin;   // 胜利
    public uint m_uiLose;   // 失败
    public uint m_uiPass;   // 过关
    public uint m_uiUnavailable;   // 已经行动过
    public uint m_uiBeDead;   // 死亡
    public uint m_uiMoreCoin;   // 更多元宝
    public uint m_uiLastChapter;   // 极限挑战

	public HeroSoundTable(){}

	
	public static void Init()
	{
        LuaTable tab = Singleton<LuaManager>.GetInstance().GetLuaState().GetTable("HeroSoundTable");
        LuaDictTable dic = tab.ToDictTable();
        LuaTable itemTab = null;
			
		foreach (System.Collections.DictionaryEntry item in dic)
		{
            itemTab = item.Value as LuaTable;
            HeroSoundTable csItem = new HeroSoundTable();
					
			csItem.m_sName = System.Convert.ToString(itemTab["m_sName"]);
			// Each id goes through Convert.ToUInt32, which throws OverflowException for a negative
			// number and rounds a fractional one to the nearest even integer at .5, so 2.5 becomes
			// 2 and 3.5 becomes 4. An exception stops Init, and rows stored before it stay in
			// m_table.
			csItem.m_uiFirst = System.Convert.ToUInt32(itemTab["m_uiFirst"]);
			csItem.m_uiSecond = System.Convert.ToUInt32(itemTab["m_uiSecond"]);
			csItem.m_uiBegin1 = System.Convert.ToUInt32(itemTab["m_uiBegin1"]);
			csItem.m_uiBegin2 = System.Convert.ToUInt32(itemTab["m_uiBegin2"]);
			csItem.m_uiReady = System.Convert.ToUInt32(itemTab["m_uiReady"]);
			csItem.m_uiUrge = System.Convert.ToUInt32(itemTab["m_uiUrge"]);
			csItem.m_uiFinalAttack = System.Convert.ToUInt32(itemTab["m_uiFinalAttack"]);
			csItem.m_uiWin = System.Convert.ToUInt32(itemTab["m_uiWin"]);
			csItem.m_uiLose = System.Convert.ToUInt32(itemTab["m_uiLose"]);
			csItem.m_uiPass = System.Convert.ToUInt32(itemTab["m_uiPass"]);
			csItem.m_uiUnavailable = System.Convert.ToUInt32(itemTab["m_uiUnavailable"]);
			csItem.m_uiBeDead = System.Convert.ToUInt32(itemTab["m_uiBeDead"]);
			csItem.m_uiMoreCoin = System.Convert.ToUInt32(itemTab["m_uiMoreCoin"]);
			csItem.m_uiLastChapter = System.Convert.ToUInt32(itemTab["m_uiLastChapter"]);

			// The row is stored only after all fifteen fields are set; a later row with the same
			// id replaces it.
			m_table[System.Convert.ToUInt32(item.Key)] = csItem;

		}
		
		// After the loop itemTab holds the table from the last pass, or is still null if the Lua
		// table was empty.
		if (itemTab != null)
		{
			itemTab.Dispose();
		}
		tab.Dispose();
		dic.Dispose();
	}
	
	
	public static bool IsHas(uint _id)
	{
		HeroSoundTable had;
		if (m_table.TryGetValue(_id, out had))
		{
			return true;
		}
		
		return false;
	}
	
	// 此函数 将自动检查如果没有找到id 的信息 会有 debug 信息
	// 如果要处理 找不到id 的情况，那么调用 IsHas，如果存在，再来Get信息。
	public static HeroSoundTable Get(uint _id)
	{
		HeroSoundTable infoHeroSoundTable;
		// A miss logs an error and returns null, so reading a field straight off Get needs the id
		// to exist.
		if (!m_table.TryGetValue(_id, out infoHeroSoundTable))
		{
			Debug.LogError("在表HeroSoundTable中没找到 id = " + _id);
		}
		
		return infoHeroSoundTable;
	}
	
	
	static Dictionary<uint, HeroSoundTable> m_table = new Dictionary<uint, HeroSoundTable>();
	/// <summary>
	/// Returns the shared dictionary, not a copy, so a caller's change affects later Get and IsHas
	/// calls.
	/// </summary>
	public static Dictionary<uint, HeroSoundTable> GetAllTale()
	{
		return m_table;
	}
	
}
