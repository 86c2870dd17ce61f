/*
 * Copies the global Lua table NameSuffix, one string field per row, into a static dictionary keyed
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


public class NameSuffix
{
	private static Dictionary<uint, NameSuffix> m_table = new Dictionary<uint, NameSuffix>();
	public String m_sSuffix;

	public static void Init()
	{
		var table = Singleton<LuaManager>.GetInstance().GetLuaState().GetTable("NameSuffix", true);
		var dictm = table.ToDictTable();
		LuaTable tableEntity = null;
		foreach (DictionaryEntry item in dictm)
		{
			tableEntity = (LuaTable)item.Value;
			var tabletemp = new NameSuffix();
			tabletemp.m_sSuffix = Convert.ToString( tableEntity["m_sSuffix"]);
			m_table[(uint)Convert.ToUInt32(item.Key)] = tabletemp;
		}
		tableEntity.Dispose();
		table.Dispose();
		dictm.Dispose();
	}

	public static bool IsHas(uint _id)
	{
		NameSuffix table = null;
		if (m_table.TryGetValue(_id, out table))
			return true;

		return false;
	}

	/// <summary>
	/// Logs an error naming the table and id and returns null for an unknown id, so callers check
	/// for null or call IsHas first.
	/// </summary>
	public static NameSuffix Get(uint _id)
	{
		NameSuffix table = null;
		if (!m_table.TryGetValue(_id, out table))
		{
			Debug.LogError("在表NameSuffix中没找到 id = " + _id);
		}
		return table;
	}
	public static Dictionary<uint, NameSuffix> GetAllTale()
	{
		return m_table;
	}
}
