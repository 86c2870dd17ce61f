/*
 * Loads the global Lua table PageSetTable, three string fields per row, into a static dictionary
 * keyed by row id, then answers lookups from it. Init must run after the Lua state holds the table
 * and before any lookup.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using System.Collections;
using System.Collections.Generic;
using LuaInterface;
using DG;
using DG.Tweening;


public class PageSetTable
{
	private static Dictionary<uint, PageSetTable> m_table = new Dictionary<uint, PageSetTable>();
	public String m_sName;
	public String m_sPageMatPathL;
	public String m_sPageMatPathR;

	public static void Init()
	{
		var table = Singleton<LuaManager>.GetInstance().GetLuaState().GetTable("PageSetTable", true);
		var dictm = table.ToDictTable();
		LuaTable tableEntity = null;
		foreach (DictionaryEntry item in dictm)
		{
			tableEntity = (LuaTable)item.Value;
			var tabletemp = new PageSetTable();
			tabletemp.m_sName = Convert.ToString( tableEntity["m_sName"]);
			tabletemp.m_sPageMatPathL = Convert.ToString( tableEntity["m_sPageMatPathL"]);
			tabletemp.m_sPageMatPathR = Convert.ToString( tableEntity["m_sPageMatPathR"]);
			// A negative row key makes Convert.ToUInt32 throw OverflowException; a repeated Init
			// replaces rows with the same id.
			m_table[(uint)Convert.ToUInt32(item.Key)] = tabletemp;
		}
		tableEntity.Dispose();
		table.Dispose();
		dictm.Dispose();
	}

	public static bool IsHas(uint _id)
	{
		PageSetTable table = null;
		if (m_table.TryGetValue(_id, out table))
			return true;

		return false;
	}

	/// <summary>
	/// Returns null, after logging the table name and id, for an id that was not loaded.
	/// </summary>
	public static PageSetTable Get(uint _id)
	{
		PageSetTable table = null;
		if (!m_table.TryGetValue(_id, out table))
		{
			Debug.LogError("在表PageSetTable中没找到 id = " + _id);
		}
		return table;
	}
	public static Dictionary<uint, PageSetTable> GetAllTale()
	{
		return m_table;
	}
}
