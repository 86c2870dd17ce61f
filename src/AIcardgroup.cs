/*
 * Loads the Lua table "AIcardgroup" into a static dictionary keyed by id and answers lookups from
 * it. It follows the same pattern as the attribute table: call Init, then use Get, IsHas or
 * GetAllTale.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Security.AccessControl;
using LuaInterface;

//卡牌组
public class AIcardgroup 
{
	//卡牌组，从1开始
	public int m_iCardGroup;
	//卡牌ＩＤ
	public int m_iCardID;
	//卡牌次数
	public int m_iCardCount;
	//卡牌次数1的左边
	public int m_iLeftCard;
	//卡牌价值权重，相比获取时，没有一直得到那张牌
	public int m_iValueWeight;
	private static Dictionary<uint,AIcardgroup> m_table = new Dictionary<uint,AIcardgroup>();

	public static void Init()
	{
		LuaTable tale = Singleton<LuaManager>.GetInstance().GetLuaState().GetTable ("AIcardgroup");
		LuaDictTable cfgs = tale.ToDictTable ();
		LuaTable cfg = null;
		foreach (DictionaryEntry item in cfgs) {
			cfg = (LuaTable)item.Value;
			AIcardgroup table = new AIcardgroup();
			table.m_iCardGroup = Convert.ToInt32 (cfg["m_iCardGroup"]);
			table.m_iCardID = Convert.ToInt32 (cfg["m_iCardID"]);
			table.m_iCardCount = Convert.ToInt32 (cfg["m_iCardCount"]);
			table.m_iLeftCard = Convert.ToInt32 (cfg["m_iLeftCard"]);
			table.m_iValueWeight = Convert.ToInt32 (cfg["m_iValueWeight"]);
			// Keys must convert to a non-negative integer within uint range. Otherwise
			// Convert.ToUInt32 throws, and Init stops partway with the earlier rows already
			// stored.
			m_table [Convert.ToUInt32 (item.Key)] = table;
		}
		if (cfg != null)
			cfg.Dispose ();
		tale.Dispose ();
		cfgs.Dispose ();
	}
	
	public static bool IsHas(uint _id)
	{
		AIcardgroup item = null;
		if( m_table.TryGetValue(_id, out item) )
		{
			return true;
		}
	
		return false;
	}
	
	public static AIcardgroup Get(uint _id)
	{
		AIcardgroup item = null;
		if( !m_table.TryGetValue(_id, out item) )
		{
			Debug.LogError("在表AIcardgroup中没找到 id = " + _id);
		}
	
		return item;
	}
	
	public static Dictionary<uint,AIcardgroup> GetAllTale()
	{
		// Returns the live dictionary, so a caller's changes affect every later Get and IsHas.
		return m_table;
	}
}
