/*
 * Loads each row of the global Lua table NoticeOnStart into a static dictionary keyed by row id.
 * Init converts scalar fields with Convert and rebuilds m_vsContent from its 1-based Lua array;
 * lookups read only the dictionary and find nothing until Init has run.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using System.Collections;
using System.Collections.Generic;
using LuaInterface;
using DG;
using DG.Tweening;


public class NoticeOnStart
{
	/// <summary>
	/// Filled only by Init and never cleared; a repeated Init replaces rows that share an id.
	/// </summary>
	private static Dictionary<uint, NoticeOnStart> m_table = new Dictionary<uint, NoticeOnStart>();
	public String m_sName;
	public Int32 m_iPriority;
	public Int32 m_iSwitch;
	public String m_sPrefabPath;
	public String[] m_vsContent;
	public string m_sButtonTxt1;
	public string m_sLink;

	public static void Init()
	{
		var table = Singleton<LuaManager>.GetInstance().GetLuaState().GetTable("NoticeOnStart", true);
		var dictm = table.ToDictTable();
		LuaTable tableEntity = null;
		foreach (DictionaryEntry item in dictm)
		{
			tableEntity = (LuaTable)item.Value;
			var tabletemp = new NoticeOnStart();
			tabletemp.m_sName = Convert.ToString( tableEntity["m_sName"]);
			tabletemp.m_iPriority = Convert.ToInt32( tableEntity["m_iPriority"]);
			tabletemp.m_iSwitch = Convert.ToInt32( tableEntity["m_iSwitch"]);
			tabletemp.m_sPrefabPath = Convert.ToString( tableEntity["m_sPrefabPath"]);
			// Stays null when the Lua field is not a table; otherwise sized by that table's Lua
			// length.
			tabletemp.m_vsContent = (tableEntity["m_vsContent"] as LuaTable) == null ? null : new String[(tableEntity["m_vsContent"] as LuaTable).Length];
			if ((tableEntity["m_vsContent"] as LuaTable) != null) {
				var tabletemp_array_m_vsContent = (tableEntity["m_vsContent"] as LuaTable).ToDictTable();
				foreach (DictionaryEntry item_array_m_vsContent in tabletemp_array_m_vsContent) {
					// Lua key 2 lands at index 1, for example; a key outside 1..Length throws
					// IndexOutOfRangeException.
					tabletemp.m_vsContent[Convert.ToInt32(item_array_m_vsContent.Key) - 1] = Convert.ToString(item_array_m_vsContent.Value);
				}
				tabletemp_array_m_vsContent.Dispose();
			}
			tabletemp.m_sButtonTxt1 = Convert.ToString( tableEntity["m_sButtonTxt1"]);
			tabletemp.m_sLink = Convert.ToString( tableEntity["m_sLink"]);
			// A negative row key makes Convert.ToUInt32 throw OverflowException.
			m_table[(uint)Convert.ToUInt32(item.Key)] = tabletemp;
		}
		tableEntity.Dispose();
		table.Dispose();
		dictm.Dispose();
	}

	public static bool IsHas(uint _id)
	{
		NoticeOnStart table = null;
		if (m_table.TryGetValue(_id, out table))
			return true;

		return false;
	}

	/// <summary>
	/// Returns null, after logging the table name and id, for an id Init did not store.
	/// </summary>
	public static NoticeOnStart Get(uint _id)
	{
		NoticeOnStart table = null;
		if (!m_table.TryGetValue(_id, out table))
		{
			Debug.LogError("在表NoticeOnStart中没找到 id = " + _id);
		}
		return table;
	}
	public static Dictionary<uint, NoticeOnStart> GetAllTale()
	{
		return m_table;
	}
}
