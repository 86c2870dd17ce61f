/*
 * Loads the one-field global Lua table MaskWord into a static id-keyed dictionary and answers
 * lookups from it; Init must run before any lookup.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using System.Collections;
using System.Collections.Generic;
using LuaInterface;
using DG;
using DG.Tweening;


public class MaskWord
{
	private static Dictionary<uint, MaskWord> m_table = new Dictionary<uint, MaskWord>();
	public String m_sMaskWord;

	public static void Init()
	{
		var table = Singleton<LuaManager>.GetInstance().GetLuaState().GetTable("MaskWord", true);
		var dictm = table.ToDictTable();
		LuaTable tableEntity = null;
		foreach (DictionaryEntry item in dictm)
		{
			tableEntity = (LuaTable)item.Value;
			var tabletemp = new MaskWord();
			tabletemp.m_sMaskWord = Convert.ToString( tableEntity["m_sMaskWord"]);
			m_table[(uint)Convert.ToUInt32(item.Key)] = tabletemp;
		}
		tableEntity.Dispose();
		table.Dispose();
		dictm.Dispose();
	}

	public static bool IsHas(uint _id)
	{
		MaskWord table = null;
		if (m_table.TryGetValue(_id, out table))
			return true;

		return false;
	}

	/// <summary>
	/// Yields null, after logging the table name and id, when no row was loaded for _id; IsHas
	/// tests without logging.
	/// </summary>
	public static MaskWord Get(uint _id)
	{
		MaskWord table = null;
		if (!m_table.TryGetValue(_id, out table))
		{
			Debug.LogError("在表MaskWord中没找到 id = " + _id);
		}
		return table;
	}
	public static Dictionary<uint, MaskWord> GetAllTale()
	{
		return m_table;
	}
}
