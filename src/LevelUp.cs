/*
 * Loads the global Lua table LevelUp into a static dictionary of LevelUp rows keyed by row id,
 * then serves lookups from it. Init converts the two integer fields with Convert.ToInt32, which
 * yields 0 for a null value, and turns each of the six m_viJobReward Lua arrays into a zero-based
 * Int32 array. The lookup methods read only the dictionary, so they return nothing useful until
 * Init has run.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using System.Collections;
using System.Collections.Generic;
using LuaInterface;
using DG;
using DG.Tweening;


public class LevelUp
{
	/// <summary>
	/// Filled only by Init and never cleared; rows with the same id are replaced on a repeated
	/// Init.
	/// </summary>
	private static Dictionary<uint, LevelUp> m_table = new Dictionary<uint, LevelUp>();
	public Int32 m_iADDXp;
	public Int32 m_iTotalXp;
	public Int32[] m_viJobReward2;
	public Int32[] m_viJobReward3;
	public Int32[] m_viJobReward4;
	public Int32[] m_viJobReward5;
	public Int32[] m_viJobReward6;
	public Int32[] m_viJobReward7;

	public static void Init()
	{
		var table = Singleton<LuaManager>.GetInstance().GetLuaState().GetTable("LevelUp", true);
		var dictm = table.ToDictTable();
		LuaTable tableEntity = null;
		foreach (DictionaryEntry item in dictm)
		{
			// The cast requires every row value to be a Lua table; any other type throws
			// InvalidCastException.
			tableEntity = (LuaTable)item.Value;
			var tabletemp = new LevelUp();
			tabletemp.m_iADDXp = Convert.ToInt32( tableEntity["m_iADDXp"]);
			tabletemp.m_iTotalXp = Convert.ToInt32( tableEntity["m_iTotalXp"]);
			// Stays null when the Lua field is not a table; otherwise sized by that table's Lua
			// length.
			tabletemp.m_viJobReward2 = (tableEntity["m_viJobReward2"] as LuaTable) == null ? null : new Int32[(tableEntity["m_viJobReward2"] as LuaTable).Length];
			if ((tableEntity["m_viJobReward2"] as LuaTable) != null) {
				var tabletemp_array_m_viJobReward2 = (tableEntity["m_viJobReward2"] as LuaTable).ToDictTable();
				foreach (DictionaryEntry item_array_m_viJobReward2 in tabletemp_array_m_viJobReward2) {
					// Shifts the 1-based Lua key down by one: key 3 with value 50 sets
					// m_viJobReward2[2] = 50. A key outside 1..Length throws
					// IndexOutOfRangeException.
					tabletemp.m_viJobReward2[Convert.ToInt32(item_array_m_viJobReward2.Key) - 1] = Convert.ToInt32(item_array_m_viJobReward2.Value);
				}
				tabletemp_array_m_viJobReward2.Dispose();
			}
			// m_viJobReward3 through m_viJobReward7 repeat the same null-or-fill steps, each
			// disposing its own temporary pair view.
			tabletemp.m_viJobReward3 = (tableEntity["m_viJobReward3"] as LuaTable) == null ? null : new Int32[(tableEntity["m_viJobReward3"] as LuaTable).Length];
			if ((tableEntity["m_viJobReward3"] as LuaTable) != null) {
				var tabletemp_array_m_viJobReward3 = (tableEntity["m_viJobReward3"] as LuaTable).ToDictTable();
				foreach (DictionaryEntry item_array_m_viJobReward3 in tabletemp_array_m_viJobReward3) {
					tabletemp.m_viJobReward3[Convert.ToInt32(item_array_m_viJobReward3.Key) - 1] = Convert.ToInt32(item_array_m_viJobReward3.Value);
				}
				tabletemp_array_m_viJobReward3.Dispose();
			}
			tabletemp.m_viJobReward4 = (tableEntity["m_viJobReward4"] as LuaTable) == null ? null : new Int32[(tableEntity["m_viJobReward4"] as LuaTable).Length];
			if ((tableEntity["m_viJobReward4"] as LuaTable) != null) {
				var tabletemp_array_m_viJobReward4 = (tableEntity["m_viJobReward4"] as LuaTable).ToDictTable();
				foreach (DictionaryEntry item_array_m_viJobReward4 in tabletemp_array_m_viJobReward4) {
					tabletemp.m_viJobReward4[Convert.ToInt32(item_array_m_viJobReward4.Key) - 1] = Convert.ToInt32(item_array_m_viJobReward4.Value);
				}
				tabletemp_array_m_viJobReward4.Dispose();
			}
			tabletemp.m_viJobReward5 = (tableEntity["m_viJobReward5"] as LuaTable) == null ? null : new Int32[(tableEntity["m_viJobReward5"] as LuaTable).Length];
			if ((tableEntity["m_viJobReward5"] as LuaTable) != null) {
				var tabletemp_array_m_viJobReward5 = (tableEntity["m_viJobReward5"] as LuaTable).ToDictTable();
				foreach (DictionaryEntry item_array_m_viJobReward5 in tabletemp_array_m_viJobReward5) {
					tabletemp.m_viJobReward5[Convert.ToInt32(item_array_m_viJobReward5.Key) - 1] = Convert.ToInt32(item_array_m_viJobReward5.Value);
				}
				tabletemp_array_m_viJobReward5.Dispose();
			}
			tabletemp.m_viJobReward6 = (tableEntity["m_viJobReward6"] as LuaTable) == null ? null : new Int32[(tableEntity["m_viJobReward6"] as LuaTable).Length];
			if ((tableEntity["m_viJobReward6"] as LuaTable) != null) {
				var tabletemp_array_m_viJobReward6 = (tableEntity["m_viJobReward6"] as LuaTable).ToDictTable();
				foreach (DictionaryEntry item_array_m_viJobReward6 in tabletemp_array_m_viJobReward6) {
					tabletemp.m_viJobReward6[Convert.ToInt32(item_array_m_viJobReward6.Key) - 1] = Convert.ToInt32(item_array_m_viJobReward6.Value);
				}
				tabletemp_array_m_viJobReward6.Dispose();
			}
			tabletemp.m_viJobReward7 = (tableEntity["m_viJobReward7"] as LuaTable) == null ? null : new Int32[(tableEntity["m_viJobReward7"] as LuaTable).Length];
			if ((tableEntity["m_viJobReward7"] as LuaTable) != null) {
				var tabletemp_array_m_viJobReward7 = (tableEntity["m_viJobReward7"] as LuaTable).ToDictTable();
				foreach (DictionaryEntry item_array_m_viJobReward7 in tabletemp_array_m_viJobReward7) {
					tabletemp.m_viJobReward7[Convert.ToInt32(item_array_m_viJobReward7.Key) - 1] = Convert.ToInt32(item_array_m_viJobReward7.Value);
				}
				tabletemp_array_m_viJobReward7.Dispose();
			}
			// The Lua key must convert to a non-negative integer, or Convert.ToUInt32 throws.
			m_table[(uint)Convert.ToUInt32(item.Key)] = tabletemp;
		}
		tableEntity.Dispose();
		table.Dispose();
		dictm.Dispose();
	}

	/// <summary>
	/// Tests for an id without the error log that Get writes.
	/// </summary>
	public static bool IsHas(uint _id)
	{
		LevelUp table = null;
		if (m_table.TryGetValue(_id, out table))
			return true;

		return false;
	}

	/// <summary>
	/// Returns null and logs an error naming the table and id when no row was loaded for _id.
	/// </summary>
	public static LevelUp Get(uint _id)
	{
		LevelUp table = null;
		if (!m_table.TryGetValue(_id, out table))
		{
			Debug.LogError("在表LevelUp中没找到 id = " + _id);
		}
		return table;
	}
	/// <summary>
	/// Returns the live cache, so adding or removing entries through it changes later lookups.
	/// </summary>
	public static Dictionary<uint, LevelUp> GetAllTale()
	{
		return m_table;
	}
}
