/*
 * Reads the global Lua table ExpressionTable into a static dictionary from uint id to a row
 * holding one string, m_sItem, and answers lookups from it. Init must run before IsHas, Get or
 * GetAllTale can return anything.
 */
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

/// <summary>
/// Expression.txt  m_kExpression
/// </summary>

public class ExpressionTable
{
    public string m_sItem;

	public ExpressionTable(){}

	
	public static void Init()
	{
        LuaTable tab = Singleton<LuaManager>.GetInstance().GetLuaState().GetTable("ExpressionTable");
        LuaDictTable dic = tab.ToDictTable();
        LuaTable itemTab = null;
			
		foreach (System.Collections.DictionaryEntry item in dic)
		{
            itemTab = item.Value as LuaTable;
            ExpressionTable csItem = new ExpressionTable();
					
			// Convert.ToString turns the Lua value into text, so a numeric value is stored in
			// string form.
			csItem.m_sItem = System.Convert.ToString(itemTab["m_sItem"]);

			// Convert.ToUInt32 on the Lua key throws for a negative or non-numeric key; a repeated
			// id overwrites the earlier row.
			m_table[System.Convert.ToUInt32(item.Key)] = csItem;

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
		ExpressionTable had;
		if (m_table.TryGetValue(_id, out had))
		{
			return true;
		}
		
		return false;
	}
	
	// 此函数 将自动检查如果没有找到id 的信息 会有 debug 信息
	// 如果要处理 找不到id 的情况，那么调用 IsHas，如果存在，再来Get信息。
	public static ExpressionTable Get(uint _id)
	{
		ExpressionTable infoExpressionTable;
		// A miss returns null after the log.
		if (!m_table.TryGetValue(_id, out infoExpressionTable))
		{
			Debug.LogError("在表ExpressionTable中没找到 id = " + _id);
		}
		
		return infoExpressionTable;
	}
	
	
	static Dictionary<uint, ExpressionTable> m_table = new Dictionary<uint, ExpressionTable>();
	/// <summary>
	/// Returns the live dictionary, not a copy.
	/// </summary>
	public static Dictionary<uint, ExpressionTable> GetAllTale()
	{
		return m_table;
	}
	
}
