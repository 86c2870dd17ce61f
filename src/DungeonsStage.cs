/*
 * Loads the global Lua table DungeonsStage into a static dictionary of DungeonsStage rows keyed by
 * uint id, and answers lookups from it. Init must run once the Lua state holds that table and
 * before IsHas, Get or GetAllTale, which all read the same m_table and find nothing until then.
 * Each Lua row becomes one object, and its array field is copied from a 1-based Lua list.
 */
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

/// <summary>
/// Dungeons.txt  m_pkDungeons
/// </summary>

public class DungeonsStage
{
    /// <summary>
    /// Null when the row has no m_viType table; otherwise it is as long as the Lua list.
    /// </summary>
    public int[] m_viType;   // 类型
    public int m_iChapter;   // 章节
    public int m_iBossIndex; // BOSS关卡

	public DungeonsStage(){}

	
	public static void Init()
	{
        LuaTable tab = Singleton<LuaManager>.GetInstance().GetLuaState().GetTable("DungeonsStage");
        LuaDictTable dic = tab.ToDictTable();
        LuaTable itemTab = null;
			
		foreach (System.Collections.DictionaryEntry item in dic)
		{
            itemTab = item.Value as LuaTable;
            DungeonsStage csItem = new DungeonsStage();
					
			csItem.m_viType = itemTab["m_viType"] as LuaTable == null ? null : new int[(itemTab["m_viType"] as LuaTable).Length];
			LuaDictTable m_viTypedic = null;
			if (itemTab["m_viType"] as LuaTable != null)
			{			
				m_viTypedic = (itemTab["m_viType"] as LuaTable).ToDictTable();
					
				foreach (System.Collections.DictionaryEntry dictem in m_viTypedic)
				{
					// Lua lists start at 1, hence the -1: {3, 5} arrives as keys 1 and 2 and fills
					// m_viType[0]=3 and m_viType[1]=5. Every key must lie in 1..Length, because
					// the array was sized from the Lua length.
					csItem.m_viType[System.Convert.ToInt32(dictem.Key) - 1] = System.Convert.ToInt32(dictem.Value);
				}
			}
			csItem.m_iChapter = System.Convert.ToInt32(itemTab["m_iChapter"]);
			csItem.m_iBossIndex = System.Convert.ToInt32(itemTab["m_iBossIndex"]);

			// Indexer assignment rather than Add, so a repeated id keeps the last row read instead
			// of throwing.
			m_table[System.Convert.ToUInt32(item.Key)] = csItem;


            if (m_viTypedic != null)
            {
                m_viTypedic.Dispose();
            }
		}
		
		if (itemTab != null)
		{
			itemTab.Dispose();
		}
		tab.Dispose();
		dic.Dispose();
	}
	
	
	public static bool IsHas(uint _id)
	{
		DungeonsStage had;
		if (m_table.TryGetValue(_id, out had))
		{
			return true;
		}
		
		return false;
	}
	
	// 此函数 将自动检查如果没有找到id 的信息 会有 debug 信息
	// 如果要处理 找不到id 的情况，那么调用 IsHas，如果存在，再来Get信息。
	public static DungeonsStage Get(uint _id)
	{
		DungeonsStage infoDungeonsStage;
		// On a miss TryGetValue leaves the out value null, so null is returned after the log line.
		if (!m_table.TryGetValue(_id, out infoDungeonsStage))
		{
			Debug.LogError("在表DungeonsStage中没找到 id = " + _id);
		}
		
		return infoDungeonsStage;
	}
	
	
	static Dictionary<uint, DungeonsStage> m_table = new Dictionary<uint, DungeonsStage>();
	/// <summary>
	/// Hands out the live dictionary itself, so a change made by a caller shows up in every later
	/// Get and IsHas.
	/// </summary>
	public static Dictionary<uint, DungeonsStage> GetAllTale()
	{
		return m_table;
	}
	
}
