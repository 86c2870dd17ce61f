/*
 * Copies the global Lua table NamePrefix, one string field per row, into a static dictionary keyed
 * by row id; IsHas, Get and GetAllTale read only that dictionary after Init.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using System.Collections;
using System.Collections.Generic;
using LuaInterface;
using DG;
using DG.Tweening;


public class NamePrefix
{
	private static Dictionary<uint, NamePrefix> m_table = new Dictionary<uint, NamePrefix>();
	public String m_sPrefix;

	public static void Init()
	{
		var table = Singleton<LuaManager>.GetInstance().GetLuaState().GetTable("NamePrefix", true);
		var dictm = table.ToDictTable();
		LuaTable tableEntity = null;
		foreach (DictionaryEntry item in dictm)
		{
			tableEntity = (LuaTable)item.Value;
			var tabletemp = new NamePrefix();
			tabletemp.m_sPrefix = Convert.ToString( tableEntity["m_sPrefix"]);
			m_table[(uint)Convert.ToUInt32(item.Key)] = tabletemp;
		}
		tableEntity.Dispose();
		table.Dispose();
		dictm.Dispose();
	}

	public static bool IsHas(uint _id)
	{
		NamePrefix table = null;
		if (m_table.TryGetValue(_id, out table))
			return true;

		return false;
	}

	/// <summary>
	/// Logs an error naming the table and id and returns null for an unknown id, so callers check
	/// for null or call IsHas first.
	/// </summary>
	public static NamePrefix Get(uint _id)
	{
		NamePrefix table = null;
		if (!m_table.TryGetValue(_id, out table))
		{
			Debug.LogError("在表NamePrefix中没找到 id = " + _id);
		}
		return table;
	}
	public static Dictionary<uint, NamePrefix> GetAllTale()
	{
		return m_table;
	}
}
