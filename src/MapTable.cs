/*
 * Copies each row of the global Lua table MapTable into a static dictionary of MapTable objects
 * keyed by row id. Init reads scalar fields through Convert and rebuilds the single array field,
 * m_vsSlotMoveTime, from its 1-based Lua form; the lookup methods read only that dictionary and
 * find nothing before Init.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using System.Collections;
using System.Collections.Generic;
using LuaInterface;
using DG;
using DG.Tweening;


public class MapTable
{
	/// <summary>
	/// Never cleared, so re-running Init replaces rows with matching ids and keeps the rest.
	/// </summary>
	private static Dictionary<uint, MapTable> m_table = new Dictionary<uint, MapTable>();
	public String m_sName;
	public String m_sModelName;
	public Int32 m_iNCount;
	public String[] m_vsSlotMoveTime;
	public String m_sBGMP1;
	public String m_sBGMP2;
	public Int32 m_iZTestScale;
	public Int32 m_iMaxZTest;
	public Int32 m_iMinZTest;
	public String m_sVerticalPaint;
	public Int32 m_iPageid;
	public Int32 m_iBGESceneRise;
	public Int32 m_iBGESceneFall;
	public Int32 m_iEnvironmentalStart;
	public Int32 m_iEnvironmentalEnd;

	public static void Init()
	{
		var table = Singleton<LuaManager>.GetInstance().GetLuaState().GetTable("MapTable", true);
		var dictm = table.ToDictTable();
		LuaTable tableEntity = null;
		foreach (DictionaryEntry item in dictm)
		{
			tableEntity = (LuaTable)item.Value;
			var tabletemp = new MapTable();
			tabletemp.m_sName = Convert.ToString( tableEntity["m_sName"]);
			tabletemp.m_sModelName = Convert.ToString( tableEntity["m_sModelName"]);
			tabletemp.m_iNCount = Convert.ToInt32( tableEntity["m_iNCount"]);
			// Left null when the Lua field is not a table; otherwise sized by the Lua length and
			// filled with each element converted by Convert.ToString.
			tabletemp.m_vsSlotMoveTime = (tableEntity["m_vsSlotMoveTime"] as LuaTable) == null ? null : new String[(tableEntity["m_vsSlotMoveTime"] as LuaTable).Length];
			if ((tableEntity["m_vsSlotMoveTime"] as LuaTable) != null) {
				var tabletemp_array_m_vsSlotMoveTime = (tableEntity["m_vsSlotMoveTime"] as LuaTable).ToDictTable();
				foreach (DictionaryEntry item_array_m_vsSlotMoveTime in tabletemp_array_m_vsSlotMoveTime) {
					// Lua key 1 maps to index 0; keys outside 1..Length throw
					// IndexOutOfRangeException.
					tabletemp.m_vsSlotMoveTime[Convert.ToInt32(item_array_m_vsSlotMoveTime.Key) - 1] = Convert.ToString(item_array_m_vsSlotMoveTime.Value);
				}
				tabletemp_array_m_vsSlotMoveTime.Dispose();
			}
			tabletemp.m_sBGMP1 = Convert.ToString( tableEntity["m_sBGMP1"]);
			tabletemp.m_sBGMP2 = Convert.ToString( tableEntity["m_sBGMP2"]);
			tabletemp.m_iZTestScale = Convert.ToInt32( tableEntity["m_iZTestScale"]);
			tabletemp.m_iMaxZTest = Convert.ToInt32( tableEntity["m_iMaxZTest"]);
			tabletemp.m_iMinZTest = Convert.ToInt32( tableEntity["m_iMinZTest"]);
			tabletemp.m_sVerticalPaint = Convert.ToString( tableEntity["m_sVerticalPaint"]);
			tabletemp.m_iPageid = Convert.ToInt32( tableEntity["m_iPageid"]);
			tabletemp.m_iBGESceneRise = Convert.ToInt32( tableEntity["m_iBGESceneRise"]);
			tabletemp.m_iBGESceneFall = Convert.ToInt32( tableEntity["m_iBGESceneFall"]);
			tabletemp.m_iEnvironmentalStart = Convert.ToInt32( tableEntity["m_iEnvironmentalStart"]);
			tabletemp.m_iEnvironmentalEnd = Convert.ToInt32( tableEntity["m_iEnvironmentalEnd"]);
			// A negative row key makes Convert.ToUInt32 throw OverflowException.
			m_table[(uint)Convert.ToUInt32(item.Key)] = tabletemp;
		}
		tableEntity.Dispose();
		table.Dispose();
		dictm.Dispose();
	}

	public static bool IsHas(uint _id)
	{
		MapTable table = null;
		if (m_table.TryGetValue(_id, out table))
			return true;

		return false;
	}

	/// <summary>
	/// Logs an error naming the table and id and returns null when the id was not loaded.
	/// </summary>
	public static MapTable Get(uint _id)
	{
		MapTable table = null;
		if (!m_table.TryGetValue(_id, out table))
		{
			Debug.LogError("在表MapTable中没找到 id = " + _id);
		}
		return table;
	}
	/// <summary>
	/// Returns the cache itself rather than a copy.
	/// </summary>
	public static Dictionary<uint, MapTable> GetAllTale()
	{
		return m_table;
	}
}
