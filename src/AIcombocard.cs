/*
 * Loads the Lua table "AIcombocard" into a static dictionary keyed by id, for lookup once Init has
 * run. Each row pairs a play position with a card group.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Security.AccessControl;
using LuaInterface;

//卡牌组出牌顺序
public class AIcombocard 
{
	//出牌位置
	public int m_iCardPos;
	//应该打出的牌组
	public int m_iCardGroup;
	private static Dictionary<uint,AIcombocard> m_table = new Dictionary<uint,AIcombocard>();

	public static void Init()
	{
		LuaTable tale = Singleton<LuaManager>.GetInstance().GetLuaState().GetTable ("AIcombocard");
		LuaDictTable cfgs = tale.ToDictTable ();
		LuaTable cfg = null;
		foreach (DictionaryEntry item in cfgs) {
			cfg = (LuaTable)item.Value;
			AIcombocard table = new AIcombocard();
			table.m_iCardPos = Convert.ToInt32 (cfg["m_iCardPos"]);
			table.m_iCardGroup = Convert.ToInt32 (cfg["m_iCardGroup"]);
			// Rows are stored under the Lua key, not under m_iCardPos, so finding the group for a
			// position means scanning GetAllTale.
			m_table [Convert.ToUInt32 (item.Key)] = table;
		}
		if (cfg != null)
			cfg.Dispose ();
		// The Lua table handles are disposed only after every row has been copied into C# fields.
		tale.Dispose ();
		cfgs.Dispose ();
	}
	
	public static bool IsHas(uint _id)
	{
		AIcombocard item = null;
		if( m_table.TryGetValue(_id, out item) )
		{
			return true;
		}
	
		return false;
	}
	
	public static AIcombocard Get(uint _id)
	{
		AIcombocard item = null;
		if( !m_table.TryGetValue(_id, out item) )
		{
			Debug.LogError("在表AIcombocard中没找到 id = " + _id);
		}
	
		return item;
	}
	
	public static Dictionary<uint,AIcombocard> GetAllTale()
	{
		return m_table;
	}
}
