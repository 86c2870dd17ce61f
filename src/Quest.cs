/*
 * Loads the global Lua table "Quest" into a static dictionary of Quest records keyed by unsigned
 * id and answers lookups from it. Init has to run after the Lua state holds that table. IsHas, Get
 * and GetAllTale only read what Init stored. GetAllTale hands out that same dictionary rather than
 * a copy, so changes made through it affect every later lookup.
 */
using DataTable;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;

//任务表 试导表
public class Quest
{
	public string m_sRemark1;
	public string m_sRemark2;
	public string m_sName;
	public int[] m_viNextQuest;
	public int m_iMainType;
	public int m_iType;
	public int m_iWeight;
	public int[] m_viOccupation;
	public int[] m_viBattleType;
	public int m_iFinishNum;
	public int m_iPara1;
	public int m_iPara2;
	public int m_iPara3;
	public int m_iPara4;
	public string m_sDec;
	public int m_iActivity;
	public uint m_uiItem1;
	public int m_iItemNum1;
	public uint m_uiItem2;
	public int m_iItemNum2;


	/// <summary>
	/// Each row becomes a Quest whose scalar fields are read by name through Convert. A missing
	/// numeric field becomes 0 and a missing string field becomes an empty string. Rows are stored
	/// under their key, and an id that is already present is replaced.
	/// </summary>
	public static void Init()
	{
		LuaInterface.LuaTable table = Singleton<LuaManager>.GetInstance().GetLuaState().GetTable("Quest", true);
		LuaInterface.LuaDictTable dt = table.ToDictTable();
		LuaTable t = null;
		foreach (System.Collections.DictionaryEntry en in dt)
		{
			t = (LuaInterface.LuaTable)en.Value;
			Quest temp = new Quest();
			temp.m_sRemark1 = System.Convert.ToString(t["m_sRemark1"]);
			temp.m_sRemark2 = System.Convert.ToString(t["m_sRemark2"]);
			temp.m_sName = System.Convert.ToString(t["m_sName"]);
			// The three int lists follow the same pattern. The array is sized from the Lua list
			// length, and entry k goes to index k-1, so {3,5} yields [3,5]. A key below 1 or above
			// that length throws IndexOutOfRangeException.
			temp.m_viNextQuest = ((LuaTable)t["m_viNextQuest"] == null) ? null : new int[ ((LuaTable)t["m_viNextQuest"]).Length];
			if ((LuaTable)t["m_viNextQuest"] != null)
			{
				LuaInterface.LuaDictTable dt_1 = ((LuaTable)t["m_viNextQuest"]).ToDictTable();
				foreach (System.Collections.DictionaryEntry en_1 in dt_1)
				{
					temp.m_viNextQuest[System.Convert.ToInt32(en_1.Key) - 1] = System.Convert.ToInt32(en_1.Value);
				}
				dt_1.Dispose();
			}
			temp.m_iMainType = System.Convert.ToInt32(t["m_iMainType"]);
			temp.m_iType = System.Convert.ToInt32(t["m_iType"]);
			temp.m_iWeight = System.Convert.ToInt32(t["m_iWeight"]);
			temp.m_viOccupation = ((LuaTable)t["m_viOccupation"] == null) ? null : new int[ ((LuaTable)t["m_viOccupation"]).Length];
			if ((LuaTable)t["m_viOccupation"] != null)
			{
				LuaInterface.LuaDictTable dt_2 = ((LuaTable)t["m_viOccupation"]).ToDictTable();
				foreach (System.Collections.DictionaryEntry en_2 in dt_2)
				{
					temp.m_viOccupation[System.Convert.ToInt32(en_2.Key) - 1] = System.Convert.ToInt32(en_2.Value);
				}
				dt_2.Dispose();
			}
			temp.m_viBattleType = ((LuaTable)t["m_viBattleType"] == null) ? null : new int[ ((LuaTable)t["m_viBattleType"]).Length];
			if ((LuaTable)t["m_viBattleType"] != null)
			{
				LuaInterface.LuaDictTable dt_3 = ((LuaTable)t["m_viBattleType"]).ToDictTable();
				foreach (System.Collections.DictionaryEntry en_3 in dt_3)
				{
					temp.m_viBattleType[System.Convert.ToInt32(en_3.Key) - 1] = System.Convert.ToInt32(en_3.Value);
				}
				dt_3.Dispose();
			}
			temp.m_iFinishNum = System.Convert.ToInt32(t["m_iFinishNum"]);
			temp.m_iPara1 = System.Convert.ToInt32(t["m_iPara1"]);
			temp.m_iPara2 = System.Convert.ToInt32(t["m_iPara2"]);
			temp.m_iPara3 = System.Convert.ToInt32(t["m_iPara3"]);
			temp.m_iPara4 = System.Convert.ToInt32(t["m_iPara4"]);
			temp.m_sDec = System.Convert.ToString(t["m_sDec"]);
			temp.m_iActivity = System.Convert.ToInt32(t["m_iActivity"]);
			// Item ids are read as unsigned, so a negative value in the table throws
			// OverflowException and stops the rest of Init.
			temp.m_uiItem1 = System.Convert.ToUInt32(t["m_uiItem1"]);
			temp.m_iItemNum1 = System.Convert.ToInt32(t["m_iItemNum1"]);
			temp.m_uiItem2 = System.Convert.ToUInt32(t["m_uiItem2"]);
			temp.m_iItemNum2 = System.Convert.ToInt32(t["m_iItemNum2"]);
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
		Quest temp = null;
		if (m_table.TryGetValue(_id, out temp))
		{
			return true;
		}
		return false;
	}

	public static Quest Get(uint _id)
	{
		Quest temp = null;
		if (!m_table.TryGetValue(_id, out temp))
		{
			// An unknown id logs an error and returns null; IsHas answers the same question
			// without logging.
			UnityEngine.Debug.LogError("在表Quest中没找到 id = " + _id);
		}
		return temp;
	}
	public static Dictionary<uint, Quest> GetAllTale()
	{
		return m_table;
	}
	private static Dictionary<uint, Quest> m_table = new Dictionary<uint, Quest>();
}
