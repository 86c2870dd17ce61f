/*
 * Loads the global Lua table Environment into a static uint-keyed dictionary of Environment rows,
 * each a name plus an int array. IsHas, Get and GetAllTale are all served from that one
 * dictionary, so Init must run before any lookup or they find nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

public class Environment
{
    public string m_sName;
    /// <summary>
    /// Null when the row has no m_viSource table; Lua index k lands at k-1.
    /// </summary>
    public int[] m_viSource;

	public Environment(){}

	
	public static void Init()
	{
        LuaTable tab = Singleton<LuaManager>.GetInstance().GetLuaState().GetTable("Environment");
        LuaDictTable dic = tab.ToDictTable();
        LuaTable itemTab = null;
			
		foreach (System.Collections.DictionaryEntry item in dic)
		{
            itemTab = item.Value as LuaTable;
            Environment csItem = new Environment();
					
			csItem.m_sName = System.Convert.ToString(itemTab["m_sName"]);
			csItem.m_viSource = itemTab["m_viSource"] as LuaTable == null ? null : new int[(itemTab["m_viSource"] as LuaTable).Length];
			LuaDictTable m_viSourcedic = null;
			if (itemTab["m_viSource"] as LuaTable != null)
			{			
				m_viSourcedic = (itemTab["m_viSource"] as LuaTable).ToDictTable();
					
				foreach (System.Collections.DictionaryEntry dictem in m_viSourcedic)
				{
					// Example: m_viSource = {10, 20, 30} gives keys 1..3 and the array [10, 20,
					// 30]. A key above the Lua length would fall outside the array.
					csItem.m_viSource[System.Convert.ToInt32(dictem.Key) - 1] = System.Convert.ToInt32(dictem.Value);
				}
			}

			// A repeated id replaces the earlier row instead of throwing.
			m_table[System.Convert.ToUInt32(item.Key)] = csItem;


            // The per-row inner table is released once its values have been copied into the array.
            if (m_viSourcedic != null)
            {
                m_viSourcedic.Dispose();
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
		Environment had;
		if (m_table.TryGetValue(_id, out had))
		{
			return true;
		}
		
		return false;
	}
	
	// 此函数 将自动检查如果没有找到id 的信息 会有 debug 信息
	// 如果要处理 找不到id 的情况，那么调用 IsHas，如果存在，再来Get信息。
	public static Environment Get(uint _id)
	{
		Environment infoEnvironment;
		// On a miss the out value stays null, and that null is what the caller gets back.
		if (!m_table.TryGetValue(_id, out infoEnvironment))
		{
			Debug.LogError("在表Environment中没找到 id = " + _id);
		}
		
		return infoEnvironment;
	}
	
	
	static Dictionary<uint, Environment> m_table = new Dictionary<uint, Environment>();
	/// <summary>
	/// Returns the shared dictionary, not a copy.
	/// </summary>
	public static Dictionary<uint, Environment> GetAllTale()
	{
		return m_table;
	}
	
}
