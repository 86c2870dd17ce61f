/*
 * Copies each row of the global Lua table OpenSystem into a static dictionary keyed by row id.
 * Init converts m_iQuest and m_sRemark directly and rebuilds the two Lua arrays, m_viSystem and
 * m_viLanguage, as zero-based Int32 arrays; the lookup methods read only the dictionary.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using System.Collections;
using System.Collections.Generic;
using LuaInterface;
using DG;
using DG.Tweening;


public class OpenSystem
{
	/// <summary>
	/// Shared cache that Init adds to without clearing, so rows with matching ids are replaced on a
	/// second load.
	/// </summary>
	private static Dictionary<uint, OpenSystem> m_table = new Dictionary<uint, OpenSystem>();
	public Int32 m_iQuest;
	public Int32[] m_viSystem;
	public Int32[] m_viLanguage;
	public String m_sRemark;

	public static void Init()
	{
		var table = Singleton<LuaManager>.GetInstance().GetLuaState().GetTable("OpenSystem", true);
		var dictm = table.ToDictTable();
		LuaTable tableEntity = null;
		foreach (DictionaryEntry item in dictm)
		{
			tableEntity = (LuaTable)item.Value;
			var tabletemp = new OpenSystem();
			tabletemp.m_iQuest = Convert.ToInt32( tableEntity["m_iQuest"]);
			// Null when the Lua field is not a table; otherwise sized by the table's Lua length
			// before filling.
			tabletemp.m_viSystem = (tableEntity["m_viSystem"] as LuaTable) == null ? null : new Int32[(tableEntity["m_viSystem"] as LuaTable).Length];
			if ((tableEntity["m_viSystem"] as LuaTable) != null) {
				var tabletemp_array_m_viSystem = (tableEntity["m_viSystem"] as LuaTable).ToDictTable();
				foreach (DictionaryEntry item_array_m_viSystem in tabletemp_array_m_viSystem) {
					// Lua key k is stored at index k - 1: {12, 15} gives m_viSystem[0] = 12 and
					// m_viSystem[1] = 15. A key outside 1..Length throws IndexOutOfRangeException.
					tabletemp.m_viSystem[Convert.ToInt32(item_array_m_viSystem.Key) - 1] = Convert.ToInt32(item_array_m_viSystem.Value);
				}
				tabletemp_array_m_viSystem.Dispose();
			}
			// Follows the same null-or-fill steps as m_viSystem.
			tabletemp.m_viLanguage = (tableEntity["m_viLanguage"] as LuaTable) == null ? null : new Int32[(tableEntity["m_viLanguage"] as LuaTable).Length];
			if ((tableEntity["m_viLanguage"] as LuaTable) != null) {
				var tabletemp_array_m_viLanguage = (tableEntity["m_viLanguage"] as LuaTable).ToDictTable();
				foreach (DictionaryEntry item_array_m_viLanguage in tabletemp_array_m_viLanguage) {
					tabletemp.m_viLanguage[Convert.ToInt32(item_array_m_viLanguage.Key) - 1] = Convert.ToInt32(item_array_m_viLanguage.Value);
				}
				tabletemp_array_m_viLanguage.Dispose();
			}
			tabletemp.m_sRemark = Convert.ToString( tableEntity["m_sRemark"]);
			m_table[(uint)Convert.ToUInt32(item.Key)] = tabletemp;
		}
		tableEntity.Dispose();
		table.Dispose();
		dictm.Dispose();
	}

	public static bool IsHas(uint _id)
	{
		OpenSystem table = null;
		if (m_table.TryGetValue(_id, out table))
			return true;

		return false;
	}

	/// <summary>
	/// Logs an error naming the table and id and returns null when no row exists for _id.
	/// </summary>
	public static OpenSystem Get(uint _id)
	{
		OpenSystem table = null;
		if (!m_table.TryGetValue(_id, out table))
		{
			Debug.LogError("在表OpenSystem中没找到 id = " + _id);
		}
		return table;
	}
	public static Dictionary<uint, OpenSystem> GetAllTale()
	{
		return m_table;
	}
}
