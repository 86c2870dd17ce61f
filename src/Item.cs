/*
 * Loads the global Lua table "Item" into a static dictionary of Item records keyed by unsigned id,
 * then answers lookups from it. Init must run after the Lua state holds that table and before
 * IsHas, Get or GetAllTale, which only read the dictionary that Init filled.
 */
using DataTable;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;

//道具表 试导表
public class Item
{
	public string m_sNote;
	public int m_iType;
	public string m_sName;
	public string m_sItem;
	public string m_sPrefab;
	public string m_sDesc;
	public string m_sRewardDesc;
	public int m_iPackSource;
	public string[] m_vsPackContent;
	public string[] m_vsPackNum;


	/// <summary>
	/// Each entry of the Lua table becomes one Item, stored under its key converted with
	/// Convert.ToUInt32, so a negative key throws OverflowException instead of being stored.
	/// Calling Init again replaces entries with the same id and keeps all others.
	/// </summary>
	public static void Init()
	{
		LuaInterface.LuaTable table = Singleton<LuaManager>.GetInstance().GetLuaState().GetTable("Item", true);
		LuaInterface.LuaDictTable dt = table.ToDictTable();
		LuaTable t = null;
		foreach (System.Collections.DictionaryEntry en in dt)
		{
			t = (LuaInterface.LuaTable)en.Value;
			Item temp = new Item();
			temp.m_sNote = System.Convert.ToString(t["m_sNote"]);
			temp.m_iType = System.Convert.ToInt32(t["m_iType"]);
			temp.m_sName = System.Convert.ToString(t["m_sName"]);
			temp.m_sItem = System.Convert.ToString(t["m_sItem"]);
			temp.m_sPrefab = System.Convert.ToString(t["m_sPrefab"]);
			temp.m_sDesc = System.Convert.ToString(t["m_sDesc"]);
			temp.m_sRewardDesc = System.Convert.ToString(t["m_sRewardDesc"]);
			temp.m_iPackSource = System.Convert.ToInt32(t["m_iPackSource"]);
			// Lua lists start at 1, so the string array is sized by the list length and each key k
			// is written to slot k-1. For example, {"a","b"} fills slots 0 and 1. When the field
			// is missing, the array stays null.
			temp.m_vsPackContent = ((LuaTable)t["m_vsPackContent"] == null) ? null : new string[ ((LuaTable)t["m_vsPackContent"]).Length];
			if ((LuaTable)t["m_vsPackContent"] != null)
			{
				LuaInterface.LuaDictTable dt_1 = ((LuaTable)t["m_vsPackContent"]).ToDictTable();
				foreach (System.Collections.DictionaryEntry en_1 in dt_1)
				{
					temp.m_vsPackContent[System.Convert.ToInt32(en_1.Key) - 1] = System.Convert.ToString(en_1.Value);
				}
				dt_1.Dispose();
			}
			temp.m_vsPackNum = ((LuaTable)t["m_vsPackNum"] == null) ? null : new string[ ((LuaTable)t["m_vsPackNum"]).Length];
			if ((LuaTable)t["m_vsPackNum"] != null)
			{
				LuaInterface.LuaDictTable dt_2 = ((LuaTable)t["m_vsPackNum"]).ToDictTable();
				foreach (System.Collections.DictionaryEntry en_2 in dt_2)
				{
					temp.m_vsPackNum[System.Convert.ToInt32(en_2.Key) - 1] = System.Convert.ToString(en_2.Value);
				}
				dt_2.Dispose();
			}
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
		Item temp = null;
		if (m_table.TryGetValue(_id, out temp))
		{
			return true;
		}
		return false;
	}

	public static Item Get(uint _id)
	{
		Item temp = null;
		if (!m_table.TryGetValue(_id, out temp))
		{
			// An unknown id is logged and null is returned; IsHas answers the same question
			// without logging.
			UnityEngine.Debug.LogError("在表Item中没找到 id = " + _id);
		}
		return temp;
	}
	public static Dictionary<uint, Item> GetAllTale()
	{
		return m_table;
	}
	private static Dictionary<uint, Item> m_table = new Dictionary<uint, Item>();
}
