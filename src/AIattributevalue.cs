/*
 * Loads the Lua table "AIattributevalue" into a static dictionary of attribute rows keyed by id,
 * and answers lookups from it. Init must run first; before that IsHas returns false and Get
 * returns null.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Security.AccessControl;
using LuaInterface;

//玩家属性数值表
public class AIattributevalue 
{
	//血量
	public int m_iHP;
	//护甲
	public int m_iArmor;
	//金币
	public int m_iCoin;
	//基础攻击力
	public int m_iBaseAtk;
	//临时攻击力
	public int m_iTempAtk;
	//总攻击力
	public int m_iTotalAtk;
	//手牌
	public int m_iHandCard;
	//牌库
	public int m_iCardLibrary;
	//血量上限，大于等于0，表示有血量上限，反之则删除血量上限
	public int m_iHPLimit;
	private static Dictionary<uint,AIattributevalue> m_table = new Dictionary<uint,AIattributevalue>();

	public static void Init()
	{
		LuaTable tale = Singleton<LuaManager>.GetInstance().GetLuaState().GetTable ("AIattributevalue");
		LuaDictTable cfgs = tale.ToDictTable ();
		LuaTable cfg = null;
		// Each key becomes the id, and each value, a Lua table, supplies the fields. A field
		// absent from a row converts from null to 0.
		foreach (DictionaryEntry item in cfgs) {
			cfg = (LuaTable)item.Value;
			AIattributevalue table = new AIattributevalue();
			table.m_iHP = Convert.ToInt32 (cfg["m_iHP"]);
			table.m_iArmor = Convert.ToInt32 (cfg["m_iArmor"]);
			table.m_iCoin = Convert.ToInt32 (cfg["m_iCoin"]);
			table.m_iBaseAtk = Convert.ToInt32 (cfg["m_iBaseAtk"]);
			table.m_iTempAtk = Convert.ToInt32 (cfg["m_iTempAtk"]);
			table.m_iTotalAtk = Convert.ToInt32 (cfg["m_iTotalAtk"]);
			table.m_iHandCard = Convert.ToInt32 (cfg["m_iHandCard"]);
			table.m_iCardLibrary = Convert.ToInt32 (cfg["m_iCardLibrary"]);
			table.m_iHPLimit = Convert.ToInt32 (cfg["m_iHPLimit"]);
			// Indexer assignment, so a repeated id or a second Init call overwrites the earlier
			// row rather than throwing.
			m_table [Convert.ToUInt32 (item.Key)] = table;
		}
		if (cfg != null)
			cfg.Dispose ();
		tale.Dispose ();
		cfgs.Dispose ();
	}
	
	public static bool IsHas(uint _id)
	{
		AIattributevalue item = null;
		if( m_table.TryGetValue(_id, out item) )
		{
			return true;
		}
	
		return false;
	}
	
	public static AIattributevalue Get(uint _id)
	{
		AIattributevalue item = null;
		// A miss logs an error and returns null, so callers must check the result; IsHas probes
		// without logging.
		if( !m_table.TryGetValue(_id, out item) )
		{
			Debug.LogError("在表AIattributevalue中没找到 id = " + _id);
		}
	
		return item;
	}
	
	public static Dictionary<uint,AIattributevalue> GetAllTale()
	{
		// The live dictionary is returned, so a caller's changes affect every later lookup.
		return m_table;
	}
}
