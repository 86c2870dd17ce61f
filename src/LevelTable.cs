/*
 * Copies every row of the global Lua table LevelTable into a static dictionary keyed by row id,
 * then answers lookups from that dictionary. Init walks the Lua rows once, converting scalar
 * fields with Convert and rebuilding each Lua array field as a zero-based C# array. IsHas, Get and
 * GetAllTale only read what Init stored, so Init must run after the Lua state has loaded
 * LevelTable and before any lookup.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using System.Collections;
using System.Collections.Generic;
using LuaInterface;
using DG;
using DG.Tweening;


public class LevelTable
{
	/// <summary>
	/// Shared by all callers and never cleared, so a second Init overwrites rows with matching ids
	/// and keeps the others.
	/// </summary>
	private static Dictionary<uint, LevelTable> m_table = new Dictionary<uint, LevelTable>();
	public String m_sName;
	public Int32 m_iType;
	public Int32[] m_viMapID;
	public Int32 m_iCPCount;
	public String m_sStartSequence;
	public String m_sDebutGuide;
	public String m_sBanPickGuide;
	public String[] m_vsShowCardGuide;
	public String[] m_vsPlayCardGuide;
	public String[] m_vsDealCardGuide;
	public String m_sIntroPic;
	public Int32[] m_viDialogue;
	public Int32 m_iLevelName;
	public Int32 m_iLevelDesc;
	public Int32[] m_viLevelStarDesc;
	public String m_sBossIcon;

	public static void Init()
	{
		// Fetches the global table by name from the shared Lua state; ToDictTable exposes its
		// key/value pairs to a C# foreach.
		var table = Singleton<LuaManager>.GetInstance().GetLuaState().GetTable("LevelTable", true);
		var dictm = table.ToDictTable();
		LuaTable tableEntity = null;
		foreach (DictionaryEntry item in dictm)
		{
			// Each row value must be a Lua table; a value of another type makes this cast throw
			// InvalidCastException.
			tableEntity = (LuaTable)item.Value;
			var tabletemp = new LevelTable();
			tabletemp.m_sName = Convert.ToString( tableEntity["m_sName"]);
			tabletemp.m_iType = Convert.ToInt32( tableEntity["m_iType"]);
			// A field that is not a Lua table leaves the array null; otherwise the array is sized
			// by the Lua length of that table before it is filled.
			tabletemp.m_viMapID = (tableEntity["m_viMapID"] as LuaTable) == null ? null : new Int32[(tableEntity["m_viMapID"] as LuaTable).Length];
			if ((tableEntity["m_viMapID"] as LuaTable) != null) {
				var tabletemp_array_m_viMapID = (tableEntity["m_viMapID"] as LuaTable).ToDictTable();
				foreach (DictionaryEntry item_array_m_viMapID in tabletemp_array_m_viMapID) {
					// Lua arrays start at 1, so key - 1 gives the C# index: {4, 6} has keys 1 and
					// 2 and becomes [0] = 4, [1] = 6. Keys must run from 1 to Length, or the store
					// throws IndexOutOfRangeException.
					tabletemp.m_viMapID[Convert.ToInt32(item_array_m_viMapID.Key) - 1] = Convert.ToInt32(item_array_m_viMapID.Value);
				}
				// Releases the temporary pair view of the nested table before the next field is
				// read.
				tabletemp_array_m_viMapID.Dispose();
			}
			tabletemp.m_iCPCount = Convert.ToInt32( tableEntity["m_iCPCount"]);
			tabletemp.m_sStartSequence = Convert.ToString( tableEntity["m_sStartSequence"]);
			tabletemp.m_sDebutGuide = Convert.ToString( tableEntity["m_sDebutGuide"]);
			tabletemp.m_sBanPickGuide = Convert.ToString( tableEntity["m_sBanPickGuide"]);
			// The guide arrays and the later array fields repeat the null-or-fill steps of
			// m_viMapID, converting each element to the field's element type.
			tabletemp.m_vsShowCardGuide = (tableEntity["m_vsShowCardGuide"] as LuaTable) == null ? null : new String[(tableEntity["m_vsShowCardGuide"] as LuaTable).Length];
			if ((tableEntity["m_vsShowCardGuide"] as LuaTable) != null) {
				var tabletemp_array_m_vsShowCardGuide = (tableEntity["m_vsShowCardGuide"] as LuaTable).ToDictTable();
				foreach (DictionaryEntry item_array_m_vsShowCardGuide in tabletemp_array_m_vsShowCardGuide) {
					tabletemp.m_vsShowCardGuide[Convert.ToInt32(item_array_m_vsShowCardGuide.Key) - 1] = Convert.ToString(item_array_m_vsShowCardGuide.Value);
				}
				tabletemp_array_m_vsShowCardGuide.Dispose();
			}
			tabletemp.m_vsPlayCardGuide = (tableEntity["m_vsPlayCardGuide"] as LuaTable) == null ? null : new String[(tableEntity["m_vsPlayCardGuide"] as LuaTable).Length];
			if ((tableEntity["m_vsPlayCardGuide"] as LuaTable) != null) {
				var tabletemp_array_m_vsPlayCardGuide = (tableEntity["m_vsPlayCardGuide"] as LuaTable).ToDictTable();
				foreach (DictionaryEntry item_array_m_vsPlayCardGuide in tabletemp_array_m_vsPlayCardGuide) {
					tabletemp.m_vsPlayCardGuide[Convert.ToInt32(item_array_m_vsPlayCardGuide.Key) - 1] = Convert.ToString(item_array_m_vsPlayCardGuide.Value);
				}
				tabletemp_array_m_vsPlayCardGuide.Dispose();
			}
			tabletemp.m_vsDealCardGuide = (tableEntity["m_vsDealCardGuide"] as LuaTable) == null ? null : new String[(tableEntity["m_vsDealCardGuide"] as LuaTable).Length];
			if ((tableEntity["m_vsDealCardGuide"] as LuaTable) != null) {
				var tabletemp_array_m_vsDealCardGuide = (tableEntity["m_vsDealCardGuide"] as LuaTable).ToDictTable();
				foreach (DictionaryEntry item_array_m_vsDealCardGuide in tabletemp_array_m_vsDealCardGuide) {
					tabletemp.m_vsDealCardGuide[Convert.ToInt32(item_array_m_vsDealCardGuide.Key) - 1] = Convert.ToString(item_array_m_vsDealCardGuide.Value);
				}
				tabletemp_array_m_vsDealCardGuide.Dispose();
			}
			tabletemp.m_sIntroPic = Convert.ToString( tableEntity["m_sIntroPic"]);
			tabletemp.m_viDialogue = (tableEntity["m_viDialogue"] as LuaTable) == null ? null : new Int32[(tableEntity["m_viDialogue"] as LuaTable).Length];
			if ((tableEntity["m_viDialogue"] as LuaTable) != null) {
				var tabletemp_array_m_viDialogue = (tableEntity["m_viDialogue"] as LuaTable).ToDictTable();
				foreach (DictionaryEntry item_array_m_viDialogue in tabletemp_array_m_viDialogue) {
					tabletemp.m_viDialogue[Convert.ToInt32(item_array_m_viDialogue.Key) - 1] = Convert.ToInt32(item_array_m_viDialogue.Value);
				}
				tabletemp_array_m_viDialogue.Dispose();
			}
			tabletemp.m_iLevelName = Convert.ToInt32( tableEntity["m_iLevelName"]);
			tabletemp.m_iLevelDesc = Convert.ToInt32( tableEntity["m_iLevelDesc"]);
			tabletemp.m_viLevelStarDesc = (tableEntity["m_viLevelStarDesc"] as LuaTable) == null ? null : new Int32[(tableEntity["m_viLevelStarDesc"] as LuaTable).Length];
			if ((tableEntity["m_viLevelStarDesc"] as LuaTable) != null) {
				var tabletemp_array_m_viLevelStarDesc = (tableEntity["m_viLevelStarDesc"] as LuaTable).ToDictTable();
				foreach (DictionaryEntry item_array_m_viLevelStarDesc in tabletemp_array_m_viLevelStarDesc) {
					tabletemp.m_viLevelStarDesc[Convert.ToInt32(item_array_m_viLevelStarDesc.Key) - 1] = Convert.ToInt32(item_array_m_viLevelStarDesc.Value);
				}
				tabletemp_array_m_viLevelStarDesc.Dispose();
			}
			tabletemp.m_sBossIcon = Convert.ToString( tableEntity["m_sBossIcon"]);
			// The row's Lua key becomes the lookup id; Convert.ToUInt32 throws OverflowException
			// for a negative key.
			m_table[(uint)Convert.ToUInt32(item.Key)] = tabletemp;
		}
		tableEntity.Dispose();
		table.Dispose();
		dictm.Dispose();
	}

	/// <summary>
	/// Checks for a row without logging, for callers that expect some ids to be absent.
	/// </summary>
	public static bool IsHas(uint _id)
	{
		LevelTable table = null;
		if (m_table.TryGetValue(_id, out table))
			return true;

		return false;
	}

	/// <summary>
	/// Returns the cached row, or logs an error naming the table and id and returns null, so
	/// callers must handle null.
	/// </summary>
	public static LevelTable Get(uint _id)
	{
		LevelTable table = null;
		if (!m_table.TryGetValue(_id, out table))
		{
			Debug.LogError("在表LevelTable中没找到 id = " + _id);
		}
		return table;
	}
	/// <summary>
	/// Hands out the cache itself, not a copy; changes made through it are seen by IsHas and Get.
	/// </summary>
	public static Dictionary<uint, LevelTable> GetAllTale()
	{
		return m_table;
	}
}
