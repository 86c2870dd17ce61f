/*
 * Reads the global Lua table "XP" into a static dictionary of XP rows keyed by unsigned id, each
 * row holding a type, a chapter and a value. Init fills the dictionary, and IsHas, Get and
 * GetAllTale read it.
 */
using DataTable;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;

//XP表 试导表
public class XP
{
	public int m_iType;
	public int m_iChapter;
	public int m_iXpValue;


	public static void Init()
	{
		LuaInterface.LuaTable table = Singleton<LuaManager>.GetInstance().GetLuaState().GetTable("XP", true);
		LuaInterface.LuaDictTable dt = table.ToDictTable();
		LuaTable t = null;
		foreach (System.Collections.DictionaryEntry en in dt)
		{
			t = (LuaInterface.LuaTable)en.Value;
			XP temp = new XP();
			temp.m_iType = System.Convert.ToInt32(t["m_iType"]);
			temp.m_iChapter = System.Convert.ToInt32(t["m_iChapter"]);
			temp.m_iXpValue = System.Convert.ToInt32(t["m_iXpValue"]);
			// The row's key becomes its id. A later row, or a repeated Init, with the same key
			// replaces the earlier entry, and a missing number field is stored as 0.
			m_table[System.Convert.ToUInt32(en.Key)] = temp;
		}
		
		if (t != null)
		{
			t.Dispose();
		}
		table.Dispose();
		dt.Dispose();
	}
	public static bool IsHas(uint _id)
	{
		XP temp = null;
		if (m_table.TryGetValue(_id, out temp))
		{
			return true;
		}
		return false;
	}

	public static XP Get(uint _id)
	{
		XP temp = null;
		if (!m_table.TryGetValue(_id, out temp))
		{
			UnityEngine.Debug.LogError("在表XP中没找到 id = " + _id);
		}
		return temp;
	}
	public static Dictionary<uint, XP> GetAllTale()
	{
		return m_table;
	}
	private static Dictionary<uint, XP> m_table = new Dictionary<uint, XP>();
}
