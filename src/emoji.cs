/*
 * Reads the global Lua table "emoji" into a static dictionary of key and image strings indexed by
 * unsigned id. Init fills it once, and IsHas, Get and GetAllTale then read it.
 */
using DataTable;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;

//Emojiïŋ―ïŋ―
public class emoji
{
	public string m_sKey;
	public string m_sImg;


	public static void Init()
	{
		LuaInterface.LuaTable table = Singleton<LuaManager>.GetInstance().GetLuaState().GetTable("emoji", true);
		LuaInterface.LuaDictTable dt = table.ToDictTable();
		LuaTable t = null;
		foreach (System.Collections.DictionaryEntry en in dt)
		{
			t = (LuaInterface.LuaTable)en.Value;
			emoji temp = new emoji();
			// Missing string fields become empty strings through Convert.ToString rather than
			// null.
			temp.m_sKey = System.Convert.ToString(t["m_sKey"]);
			temp.m_sImg = System.Convert.ToString(t["m_sImg"]);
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
		emoji temp = null;
		if (m_table.TryGetValue(_id, out temp))
		{
			return true;
		}
		return false;
	}

	public static emoji Get(uint _id)
	{
		emoji temp = null;
		if (!m_table.TryGetValue(_id, out temp))
		{
			// For an unknown id, Get logs an error and returns null, so callers that skip IsHas
			// must check for null.
			UnityEngine.Debug.LogError("在表emoji中没找到 id = " + _id);
		}
		return temp;
	}
	public static Dictionary<uint, emoji> GetAllTale()
	{
		return m_table;
	}
	private static Dictionary<uint, emoji> m_table = new Dictionary<uint, emoji>();
}
