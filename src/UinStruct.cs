/*
 * Copies game configuration out of Lua globals into static C# dictionaries, one class per Lua
 * table, using the class name as the table name. Every class follows the same pattern. Public
 * fields describe one row, and a static Init reads the Lua table through the LuaManager singleton.
 * Init builds a new instance per row and stores it in the private static m_table under the row key
 * converted to uint, while IsHas, Get and GetAllTale only read that dictionary. Init has to run
 * after the Lua state holds the table and before any lookup, because until then every dictionary
 * is empty. Scalars pass through System.Convert and Lua sequences are rebuilt as 0-based C#
 * arrays, so the stored rows hold only plain C# values.
 */
using System.Collections.Generic;

/// <summary>
/// One row of global tuning values: model scales as percentages (150 would mean a factor of 1.5),
/// presentation and sound ids, deck limits, shop prices and season counts. The Lua table may hold
/// several rows, and Get picks one by its id.
/// </summary>
public class ConfigTable
{
	//玩家模型显示缩放比例百分数
	public int m_iPlayerModelScale;
	//卡牌模型显示缩放比例百分数
	public int m_iCardModelScale;
	//卡牌站位的缩小
	public int m_iMovePID1;
	//卡牌站位的放大
	public int m_iMovePID2;
	//卡牌站位的交换
	public int m_iMovePID3;
	//卡牌站位的移动
	public int m_iMovePID4;
	//卡牌站位的封印
	public int m_iMovePID5;
	//支援死亡通用表现
	public int m_iSupportDeathPID;
	//单挑成功通用表现
	public int m_iSuccessPID;
	//单挑失败通用表现
	public int m_iFailPID;
	//单挑对决通用表现
	public int[] m_viDuelAttackPID;
	//单挑对决成功通用
	public int m_iDuelSuccessPID;
	//单挑对决平局通用
	public int m_iDuelDrawPID;
	//单挑对决失败通用
	public int m_iDuelFailPID;
	//虚弱状态持续结束效果
	public int m_iWeakEndPID;
	//临时牺牲攻击力状态持续结束效果
	public int m_iTempAtkEndPID;
	//单挑威力低于10时，骑士方采用的对决
	public int m_iKnightNormalDuelAtkPID;
	//单挑威力低于10时，大师方采用的对决
	public int m_iMasterNormalDuelAtkPID;
	//重选卡牌点击后的音效
	public uint m_uiResetSelectCardSound;
	//选卡阶段点击开始后的音效
	public uint m_uiStartButtonSound;
	//卡牌拾起音效
	public uint m_uiPickUpCardSound;
	//卡牌放下音效
	public uint m_uiPutDownCardSound;
	//卡牌翻开音效
	public uint m_uiDefaultShowCardSound;
	//发到手牌的音效
	public uint m_uiDrawCard;
	//开始按钮放下的音效
	public uint m_uiStartButtonPutDownSound;
	//登场时的音效
	public uint m_uiEnemyAppear;
	//停顿时的音效
	public uint m_uiEnemyWait;
	//思考时的音效
	public uint m_uiEnemyThink;
	//利敌时的音效
	public uint m_uiEnemyProfit;
	//害敌时的音效
	public uint m_uiEnemyHarm;
	//胜利时的音效
	public uint m_uiEnemyWin;
	//失败时的音效
	public uint m_uiEnemyLose;
	//平局时的音效
	public uint m_uiEnemyDraw;
	//显示天空盒的音效
	public uint m_uiShowSkyBox;
	//翻书的音效
	public uint m_uiBookTurning;
	//背景音乐
	public uint m_uiMainBgm;
	//大演出遇敌时的音效
	public uint m_uiStage;
	//边缘演出遇敌时的音效
	public uint m_uiCalState;
	//胜利时候的背景音乐
	public uint m_uiVictory;
	//失败时的背景音乐
	public uint m_uiLose;
	//一个玩家最大拥有的卡组数量
	public int m_iMaxGroup;
	//卡组中最多卡牌数量
	public int m_iMaxCard;
	//竞技商店消耗funhouse代币
	public int m_iArenaCoin;
	//竞技商店消耗钻石
	public int m_iArenaDiamond;
	//卡组生成成就系统对应卡组解锁等级
	public string m_sRecommendCardGroupDeblockingLevel;
	//卡牌品质白色
	public int m_iwhite;
	//卡牌品质绿色
	public int m_igreen;
	//卡牌品质蓝色
	public int m_iblue;
	//卡牌品质红色
	public int m_ired;
	//卡牌品质钻石
	public int m_idiamond;
	//赛季胜利场次
	public int m_iSeasonToWin;
	//赢指定次数场次的奖励，数量
	public int m_iSeasonToWinAward;
	//角色改名消耗的钻石数量
	public int m_iRenamedDiamondPrice;

	
	/// <summary>
	/// Fills m_table from the Lua global "ConfigTable" by walking every top-level pair, treating
	/// each value as a row table and copying its named fields one by one. The other classes below
	/// repeat this same procedure with their own field lists.
	/// </summary>
	public static void Init()
	{
		// Precondition: the Lua state must already contain a global table with exactly this name,
		// so the Lua config scripts have to be loaded before Init is called.
		LuaInterface.LuaTable table = Singleton<LuaManager>.GetInstance().GetLuaState().GetTable("ConfigTable");
		// The dictionary view lets the rows be enumerated as DictionaryEntry pairs whose Key is
		// the Lua row key and whose Value is the row itself.
		LuaInterface.LuaDictTable lua_table = table.ToDictTable();
		// Declared outside the loop because the Dispose call after the loop uses it; by then it
		// refers to the last row visited.
		LuaInterface.LuaTable lua_item_table = null;
		foreach (System.Collections.DictionaryEntry state_pair in lua_table)
		{
			// Each top-level value is cast to LuaTable, so a row that is not itself a table makes
			// the cast throw InvalidCastException and stops Init partway.
			lua_item_table = (LuaInterface.LuaTable)state_pair.Value;
		// A new instance per row means rows never share field values or arrays.
		ConfigTable config_table_data = new ConfigTable();
			// Convert.ToInt32 turns a null field into 0 and parses numeric strings. If a value
			// arrives as a floating-point number it is rounded to nearest with halves going to
			// even, so 2.5 becomes 2 and 3.5 becomes 4.
			config_table_data.m_iPlayerModelScale = System.Convert.ToInt32(lua_item_table["m_iPlayerModelScale"]);
			config_table_data.m_iCardModelScale = System.Convert.ToInt32(lua_item_table["m_iCardModelScale"]);
			config_table_data.m_iMovePID1 = System.Convert.ToInt32(lua_item_table["m_iMovePID1"]);
			config_table_data.m_iMovePID2 = System.Convert.ToInt32(lua_item_table["m_iMovePID2"]);
			config_table_data.m_iMovePID3 = System.Convert.ToInt32(lua_item_table["m_iMovePID3"]);
			config_table_data.m_iMovePID4 = System.Convert.ToInt32(lua_item_table["m_iMovePID4"]);
			config_table_data.m_iMovePID5 = System.Convert.ToInt32(lua_item_table["m_iMovePID5"]);
			config_table_data.m_iSupportDeathPID = System.Convert.ToInt32(lua_item_table["m_iSupportDeathPID"]);
			config_table_data.m_iSuccessPID = System.Convert.ToInt32(lua_item_table["m_iSuccessPID"]);
			config_table_data.m_iFailPID = System.Convert.ToInt32(lua_item_table["m_iFailPID"]);
			// Allocates the array only when the field exists, sized from the Lua table's Length.
			// An absent field leaves the array null, so readers must check for null and not only
			// for zero length. A field holding a non-table value throws here on the cast.
			config_table_data.m_viDuelAttackPID = (LuaInterface.LuaTable)lua_item_table["m_viDuelAttackPID"] != null ? new int[((LuaInterface.LuaTable)lua_item_table["m_viDuelAttackPID"]).Length] : null;
			LuaInterface.LuaDictTable lua_m_viDuelAttackPID = null;
			// Same null test as the allocation above, so the copy runs exactly when an array was
			// created.
			if ((LuaInterface.LuaTable)lua_item_table["m_viDuelAttackPID"] != null)
			{
				lua_m_viDuelAttackPID = ((LuaInterface.LuaTable)lua_item_table["m_viDuelAttackPID"]).ToDictTable();
				foreach (System.Collections.DictionaryEntry m_viDuelAttackPID_pair in lua_m_viDuelAttackPID)
				{
					// Lua sequences are 1-based, so key k goes to index k - 1. For {5, 8, 13} that
					// gives [0]=5, [1]=8, [2]=13. A key of 0 or a key above Length throws
					// IndexOutOfRangeException. Writing by key makes the result independent of
					// enumeration order.
					config_table_data.m_viDuelAttackPID[System.Convert.ToInt32(m_viDuelAttackPID_pair.Key) - 1] = System.Convert.ToInt32(m_viDuelAttackPID_pair.Value);
				}
				// Releases only the dictionary view built for this array; the copied ints stay in
				// the C# array.
				lua_m_viDuelAttackPID.Dispose();
			}
			config_table_data.m_iDuelSuccessPID = System.Convert.ToInt32(lua_item_table["m_iDuelSuccessPID"]);
			config_table_data.m_iDuelDrawPID = System.Convert.ToInt32(lua_item_table["m_iDuelDrawPID"]);
			config_table_data.m_iDuelFailPID = System.Convert.ToInt32(lua_item_table["m_iDuelFailPID"]);
			config_table_data.m_iWeakEndPID = System.Convert.ToInt32(lua_item_table["m_iWeakEndPID"]);
			config_table_data.m_iTempAtkEndPID = System.Convert.ToInt32(lua_item_table["m_iTempAtkEndPID"]);
			config_table_data.m_iKnightNormalDuelAtkPID = System.Convert.ToInt32(lua_item_table["m_iKnightNormalDuelAtkPID"]);
			config_table_data.m_iMasterNormalDuelAtkPID = System.Convert.ToInt32(lua_item_table["m_iMasterNormalDuelAtkPID"]);
			// Sound ids are unsigned, so ToUInt32 throws OverflowException when the Lua data holds
			// a negative number, rather than wrapping it.
			config_table_data.m_uiResetSelectCardSound = System.Convert.ToUInt32(lua_item_table["m_uiResetSelectCardSound"]);
			config_table_data.m_uiStartButtonSound = System.Convert.ToUInt32(lua_item_table["m_uiStartButtonSound"]);
			config_table_data.m_uiPickUpCardSound = System.Convert.ToUInt32(lua_item_table["m_uiPickUpCardSound"]);
			config_table_data.m_uiPutDownCardSound = System.Convert.ToUInt32(lua_item_table["m_uiPutDownCardSound"]);
			config_table_data.m_uiDefaultShowCardSound = System.Convert.ToUInt32(lua_item_table["m_uiDefaultShowCardSound"]);
			config_table_data.m_uiDrawCard = System.Convert.ToUInt32(lua_item_table["m_uiDrawCard"]);
			config_table_data.m_uiStartButtonPutDownSound = System.Convert.ToUInt32(lua_item_table["m_uiStartButtonPutDownSound"]);
			config_table_data.m_uiEnemyAppear = System.Convert.ToUInt32(lua_item_table["m_uiEnemyAppear"]);
			config_table_data.m_uiEnemyWait = System.Convert.ToUInt32(lua_item_table["m_uiEnemyWait"]);
			config_table_data.m_uiEnemyThink = System.Convert.ToUInt32(lua_item_table["m_uiEnemyThink"]);
			config_table_data.m_uiEnemyProfit = System.Convert.ToUInt32(lua_item_table["m_uiEnemyProfit"]);
			config_table_data.m_uiEnemyHarm = System.Convert.ToUInt32(lua_item_table["m_uiEnemyHarm"]);
			config_table_data.m_uiEnemyWin = System.Convert.ToUInt32(lua_item_table["m_uiEnemyWin"]);
			config_table_data.m_uiEnemyLose = System.Convert.ToUInt32(lua_item_table["m_uiEnemyLose"]);
			config_table_data.m_uiEnemyDraw = System.Convert.ToUInt32(lua_item_table["m_uiEnemyDraw"]);
			config_table_data.m_uiShowSkyBox = System.Convert.ToUInt32(lua_item_table["m_uiShowSkyBox"]);
			config_table_data.m_uiBookTurning = System.Convert.ToUInt32(lua_item_table["m_uiBookTurning"]);
			config_table_data.m_uiMainBgm = System.Convert.ToUInt32(lua_item_table["m_uiMainBgm"]);
			config_table_data.m_uiStage = System.Convert.ToUInt32(lua_item_table["m_uiStage"]);
			config_table_data.m_uiCalState = System.Convert.ToUInt32(lua_item_table["m_uiCalState"]);
			config_table_data.m_uiVictory = System.Convert.ToUInt32(lua_item_table["m_uiVictory"]);
			config_table_data.m_uiLose = System.Convert.ToUInt32(lua_item_table["m_uiLose"]);
			config_table_data.m_iMaxGroup = System.Convert.ToInt32(lua_item_table["m_iMaxGroup"]);
			config_table_data.m_iMaxCard = System.Convert.ToInt32(lua_item_table["m_iMaxCard"]);
			config_table_data.m_iArenaCoin = System.Convert.ToInt32(lua_item_table["m_iArenaCoin"]);
			config_table_data.m_iArenaDiamond = System.Convert.ToInt32(lua_item_table["m_iArenaDiamond"]);
			// Kept as the raw string from Lua; nothing here parses it into levels, so any format
			// it has is interpreted elsewhere.
			config_table_data.m_sRecommendCardGroupDeblockingLevel = System.Convert.ToString(lua_item_table["m_sRecommendCardGroupDeblockingLevel"]);
			config_table_data.m_iwhite = System.Convert.ToInt32(lua_item_table["m_iwhite"]);
			config_table_data.m_igreen = System.Convert.ToInt32(lua_item_table["m_igreen"]);
			config_table_data.m_iblue = System.Convert.ToInt32(lua_item_table["m_iblue"]);
			config_table_data.m_ired = System.Convert.ToInt32(lua_item_table["m_ired"]);
			config_table_data.m_idiamond = System.Convert.ToInt32(lua_item_table["m_idiamond"]);
			config_table_data.m_iSeasonToWin = System.Convert.ToInt32(lua_item_table["m_iSeasonToWin"]);
			config_table_data.m_iSeasonToWinAward = System.Convert.ToInt32(lua_item_table["m_iSeasonToWinAward"]);
			config_table_data.m_iRenamedDiamondPrice = System.Convert.ToInt32(lua_item_table["m_iRenamedDiamondPrice"]);
			// The row key is converted to uint and the row is assigned through the indexer. Two
			// keys converting to the same uint, or a second Init call, overwrite rather than
			// throw, and m_table is never cleared.
			m_table[System.Convert.ToUInt32(state_pair.Key)] = config_table_data;
		}
		
		// Disposes the Lua-side handles after the copy; the stored rows do not reference them.
		lua_item_table.Dispose();
		table.Dispose();
		lua_table.Dispose();
	}


	/// <summary>
	/// Pure existence test with no logging, suited to probing ids that may legitimately be absent.
	/// </summary>
	public static bool IsHas(uint _id)
	{
		ConfigTable data = null;
		if (m_table.TryGetValue(_id, out data))
		{
			return true;
		}
		return false;
	}


	/// <summary>
	/// Returns the row for _id, or null when Init has not loaded it. A miss is logged as an error
	/// but nothing is thrown, so callers must still null-check the result.
	/// </summary>
	public static ConfigTable Get(uint _id)
	{
		ConfigTable data = null;
		if (false == m_table.TryGetValue(_id, out data))
		{
			// The message embeds the table name and id, so a miss can be traced back to the config
			// table that lacked the row.
			UnityEngine.Debug.LogError("在表ConfigTable中没找到 id = " + _id);
		}
		// On a miss TryGetValue has set data to null, which is what gets returned.
		return data;
	}

	/// <summary>
	/// Returns the live dictionary itself, so any change a caller makes to it changes what IsHas
	/// and Get see afterwards.
	/// </summary>
	public static Dictionary<uint, ConfigTable> GetAllTale()
	{
        return m_table;
	}

	/// <summary>
	/// Static and shared by every caller. It starts empty and is filled only by Init.
	/// </summary>
	private static Dictionary<uint, ConfigTable> m_table = new Dictionary<uint, ConfigTable> ();
}

/// <summary>
/// One row per default deck entry, holding three integer fields; m_iName holds a number for the
/// language library, not display text.
/// </summary>
public class Defaultcardgroup
{
	//配合DJ语言库的命名规则
	public int m_iName;
	//同一职业
	public int m_iProfession;
	//同一卡组
	public int m_iGroupID;

	
	/// <summary>
	/// Same load procedure as ConfigTable.Init, reading the Lua global "Defaultcardgroup" and
	/// copying its three integer fields, with no array fields to rebuild.
	/// </summary>
	public static void Init()
	{
		LuaInterface.LuaTable table = Singleton<LuaManager>.GetInstance().GetLuaState().GetTable("Defaultcardgroup");
		LuaInterface.LuaDictTable lua_table = table.ToDictTable();
		LuaInterface.LuaTable lua_item_table = null;
		foreach (System.Collections.DictionaryEntry state_pair in lua_table)
		{
			lua_item_table = (LuaInterface.LuaTable)state_pair.Value;
		Defaultcardgroup config_table_data = new Defaultcardgroup();
			// The name is converted as an integer, so a Lua string here must be numeric or ToInt32
			// throws FormatException.
			config_table_data.m_iName = System.Convert.ToInt32(lua_item_table["m_iName"]);
			config_table_data.m_iProfession = System.Convert.ToInt32(lua_item_table["m_iProfession"]);
			config_table_data.m_iGroupID = System.Convert.ToInt32(lua_item_table["m_iGroupID"]);
			// Keyed by the Lua row key, not by m_iGroupID; several rows can carry the same group
			// id, and finding them needs a scan of GetAllTale.
			m_table[System.Convert.ToUInt32(state_pair.Key)] = config_table_data;
		}
		
		lua_item_table.Dispose();
		table.Dispose();
		lua_table.Dispose();
	}


	/// <summary>
	/// Existence check only. Unlike Get, it never logs.
	/// </summary>
	public static bool IsHas(uint _id)
	{
		Defaultcardgroup data = null;
		if (m_table.TryGetValue(_id, out data))
		{
			return true;
		}
		return false;
	}


	/// <summary>
	/// A missing id logs an error and yields null.
	/// </summary>
	public static Defaultcardgroup Get(uint _id)
	{
		Defaultcardgroup data = null;
		if (false == m_table.TryGetValue(_id, out data))
		{
			UnityEngine.Debug.LogError("在表Defaultcardgroup中没找到 id = " + _id);
		}
		return data;
	}

	/// <summary>
	/// Exposes the backing dictionary directly rather than a copy.
	/// </summary>
	public static Dictionary<uint, Defaultcardgroup> GetAllTale()
	{
        return m_table;
	}

	/// <summary>
	/// Empty until Init runs; a Get before then logs a miss for every id.
	/// </summary>
	private static Dictionary<uint, Defaultcardgroup> m_table = new Dictionary<uint, Defaultcardgroup> ();
}

/// <summary>
/// A demo deck for one job: m_viCard and m_viCount are parallel arrays where entry i of m_viCount
/// is the count of card m_viCard[i], according to the field comments.
/// </summary>
public class DemoCardGroup
{
	//职业类型
	public uint m_uiJob;
	//卡牌id，从低到高排序
	public int[] m_viCard;
	//卡牌数量，与卡牌顺序对象，没有0
	public int[] m_viCount;
	//卡组名字
	public string m_sName;

	
	/// <summary>
	/// Loads the Lua global "DemoCardGroup" the same way as ConfigTable.Init, rebuilding two int
	/// arrays per row.
	/// </summary>
	public static void Init()
	{
		LuaInterface.LuaTable table = Singleton<LuaManager>.GetInstance().GetLuaState().GetTable("DemoCardGroup");
		LuaInterface.LuaDictTable lua_table = table.ToDictTable();
		LuaInterface.LuaTable lua_item_table = null;
		foreach (System.Collections.DictionaryEntry state_pair in lua_table)
		{
			lua_item_table = (LuaInterface.LuaTable)state_pair.Value;
		DemoCardGroup config_table_data = new DemoCardGroup();
			// Read as unsigned, so a negative job value throws OverflowException.
			config_table_data.m_uiJob = System.Convert.ToUInt32(lua_item_table["m_uiJob"]);
			// m_viCard is sized from its own Lua table's Length; a row without this field keeps a
			// null array.
			config_table_data.m_viCard = (LuaInterface.LuaTable)lua_item_table["m_viCard"] != null ? new int[((LuaInterface.LuaTable)lua_item_table["m_viCard"]).Length] : null;
			LuaInterface.LuaDictTable lua_m_viCard = null;
			if ((LuaInterface.LuaTable)lua_item_table["m_viCard"] != null)
			{
				lua_m_viCard = ((LuaInterface.LuaTable)lua_item_table["m_viCard"]).ToDictTable();
				foreach (System.Collections.DictionaryEntry m_viCard_pair in lua_m_viCard)
				{
					// Key k is stored at k - 1, so Lua {1001, 1002} becomes [0]=1001, [1]=1002.
					// The ascending order mentioned in the field comment comes from the data, not
					// from any sorting here.
					config_table_data.m_viCard[System.Convert.ToInt32(m_viCard_pair.Key) - 1] = System.Convert.ToInt32(m_viCard_pair.Value);
				}
				lua_m_viCard.Dispose();
			}
			// Sized independently of m_viCard, so pairing m_viCard[i] with m_viCount[i] relies on
			// the data giving both sequences the same length.
			config_table_data.m_viCount = (LuaInterface.LuaTable)lua_item_table["m_viCount"] != null ? new int[((LuaInterface.LuaTable)lua_item_table["m_viCount"]).Length] : null;
			LuaInterface.LuaDictTable lua_m_viCount = null;
			if ((LuaInterface.LuaTable)lua_item_table["m_viCount"] != null)
			{
				lua_m_viCount = ((LuaInterface.LuaTable)lua_item_table["m_viCount"]).ToDictTable();
				foreach (System.Collections.DictionaryEntry m_viCount_pair in lua_m_viCount)
				{
					// Same 1-based to 0-based copy as m_viCard, with the same
					// IndexOutOfRangeException for a key outside 1..Length.
					config_table_data.m_viCount[System.Convert.ToInt32(m_viCount_pair.Key) - 1] = System.Convert.ToInt32(m_viCount_pair.Value);
				}
				lua_m_viCount.Dispose();
			}
			// Convert.ToString maps a null field to an empty string instead of null.
			config_table_data.m_sName = System.Convert.ToString(lua_item_table["m_sName"]);
			// Rows are stored under their Lua key converted to uint.
			m_table[System.Convert.ToUInt32(state_pair.Key)] = config_table_data;
		}
		
		lua_item_table.Dispose();
		table.Dispose();
		lua_table.Dispose();
	}


	/// <summary>
	/// Reports whether a demo deck with this id was loaded.
	/// </summary>
	public static bool IsHas(uint _id)
	{
		DemoCardGroup data = null;
		if (m_table.TryGetValue(_id, out data))
		{
			return true;
		}
		return false;
	}


	/// <summary>
	/// Logs and returns null for an unknown id, so a null check is needed before reading the
	/// arrays.
	/// </summary>
	public static DemoCardGroup Get(uint _id)
	{
		DemoCardGroup data = null;
		if (false == m_table.TryGetValue(_id, out data))
		{
			UnityEngine.Debug.LogError("在表DemoCardGroup中没找到 id = " + _id);
		}
		return data;
	}

	/// <summary>
	/// Returns the shared dictionary, not a snapshot.
	/// </summary>
	public static Dictionary<uint, DemoCardGroup> GetAllTale()
	{
        return m_table;
	}

	/// <summary>
	/// Holds every demo deck loaded by Init, keyed by row id.
	/// </summary>
	private static Dictionary<uint, DemoCardGroup> m_table = new Dictionary<uint, DemoCardGroup> ();
}

/// <summary>
/// One dialog definition: a name, a prefab path, string parameters, two button labels and appear
/// and disappear sound ids.
/// </summary>
public class Dialog
{
	//唯一名字
	public string m_sName;
	//使用预设路径
	public string m_sPrefabPath;
	//payload参数
	public string[] m_vsContent;
	//按钮文字1
	public string m_sButtonTxt1;
	//按钮文字2
	public string m_sButtonTxt2;
	//出现音效
	public uint m_uiAppear;
	//消失音效
	public uint m_uiDisappear;

	
	/// <summary>
	/// Loads the Lua global "Dialog" the same way as ConfigTable.Init, with one string array per
	/// row.
	/// </summary>
	public static void Init()
	{
		LuaInterface.LuaTable table = Singleton<LuaManager>.GetInstance().GetLuaState().GetTable("Dialog");
		LuaInterface.LuaDictTable lua_table = table.ToDictTable();
		LuaInterface.LuaTable lua_item_table = null;
		foreach (System.Collections.DictionaryEntry state_pair in lua_table)
		{
			lua_item_table = (LuaInterface.LuaTable)state_pair.Value;
		Dialog config_table_data = new Dialog();
			config_table_data.m_sName = System.Convert.ToString(lua_item_table["m_sName"]);
			config_table_data.m_sPrefabPath = System.Convert.ToString(lua_item_table["m_sPrefabPath"]);
			// The only string array in the file. It is null when the row has no m_vsContent table
			// and otherwise sized from that table's Length.
			config_table_data.m_vsContent = (LuaInterface.LuaTable)lua_item_table["m_vsContent"] != null ? new string[((LuaInterface.LuaTable)lua_item_table["m_vsContent"]).Length] : null;
			LuaInterface.LuaDictTable lua_m_vsContent = null;
			if ((LuaInterface.LuaTable)lua_item_table["m_vsContent"] != null)
			{
				lua_m_vsContent = ((LuaInterface.LuaTable)lua_item_table["m_vsContent"]).ToDictTable();
				foreach (System.Collections.DictionaryEntry m_vsContent_pair in lua_m_vsContent)
				{
					// Each element passes through Convert.ToString, so Lua numbers become their
					// text form and the 1-based key maps to index key - 1.
					config_table_data.m_vsContent[System.Convert.ToInt32(m_vsContent_pair.Key) - 1] = System.Convert.ToString(m_vsContent_pair.Value);
				}
				lua_m_vsContent.Dispose();
			}
			config_table_data.m_sButtonTxt1 = System.Convert.ToString(lua_item_table["m_sButtonTxt1"]);
			config_table_data.m_sButtonTxt2 = System.Convert.ToString(lua_item_table["m_sButtonTxt2"]);
			// Sound ids are converted as unsigned, and a negative value throws OverflowException.
			config_table_data.m_uiAppear = System.Convert.ToUInt32(lua_item_table["m_uiAppear"]);
			config_table_data.m_uiDisappear = System.Convert.ToUInt32(lua_item_table["m_uiDisappear"]);
			// Stored by numeric row key; the m_sName field is not used as a key, so looking up by
			// name means scanning GetAllTale.
			m_table[System.Convert.ToUInt32(state_pair.Key)] = config_table_data;
		}
		
		lua_item_table.Dispose();
		table.Dispose();
		lua_table.Dispose();
	}


	/// <summary>
	/// True only if Init stored a row under this id.
	/// </summary>
	public static bool IsHas(uint _id)
	{
		Dialog data = null;
		if (m_table.TryGetValue(_id, out data))
		{
			return true;
		}
		return false;
	}


	/// <summary>
	/// A miss is logged and null is returned, with no exception.
	/// </summary>
	public static Dialog Get(uint _id)
	{
		Dialog data = null;
		if (false == m_table.TryGetValue(_id, out data))
		{
			UnityEngine.Debug.LogError("在表Dialog中没找到 id = " + _id);
		}
		return data;
	}

	/// <summary>
	/// The caller receives the live dictionary.
	/// </summary>
	public static Dictionary<uint, Dialog> GetAllTale()
	{
        return m_table;
	}

	/// <summary>
	/// Dialog rows keyed by uint id, filled by Init.
	/// </summary>
	private static Dictionary<uint, Dialog> m_table = new Dictionary<uint, Dialog> ();
}

/// <summary>
/// One dungeon boss entry linking a deck group, stage, difficulty level, job, card ids, pictures
/// and a description.
/// </summary>
public class DungeonsBossTable
{
	//名字
	public string m_sName;
	//卡组组id
	public int m_iGroupid;
	//关卡
	public int m_iStage;
	//对应难易度
	public int m_iLevelid;
	//职业
	public int m_ijob;
	//对应卡牌
	public int[] m_viCardid;
	//对应卡图
	public string m_sPicture;
	//描述
	public string m_sDesc;
	//描述的id
	public string m_sDescId;
	//大反派头像
	public int m_iHero;
	//停留画面
	public string m_sBossImage;

	
	/// <summary>
	/// Loads the Lua global "DungeonsBossTable" the same way as ConfigTable.Init, rebuilding
	/// m_viCardid as an int array.
	/// </summary>
	public static void Init()
	{
		LuaInterface.LuaTable table = Singleton<LuaManager>.GetInstance().GetLuaState().GetTable("DungeonsBossTable");
		LuaInterface.LuaDictTable lua_table = table.ToDictTable();
		LuaInterface.LuaTable lua_item_table = null;
		foreach (System.Collections.DictionaryEntry state_pair in lua_table)
		{
			lua_item_table = (LuaInterface.LuaTable)state_pair.Value;
		DungeonsBossTable config_table_data = new DungeonsBossTable();
			config_table_data.m_sName = System.Convert.ToString(lua_item_table["m_sName"]);
			config_table_data.m_iGroupid = System.Convert.ToInt32(lua_item_table["m_iGroupid"]);
			config_table_data.m_iStage = System.Convert.ToInt32(lua_item_table["m_iStage"]);
			config_table_data.m_iLevelid = System.Convert.ToInt32(lua_item_table["m_iLevelid"]);
			config_table_data.m_ijob = System.Convert.ToInt32(lua_item_table["m_ijob"]);
			// Null when the row has no m_viCardid table, otherwise an array of that table's
			// Length.
			config_table_data.m_viCardid = (LuaInterface.LuaTable)lua_item_table["m_viCardid"] != null ? new int[((LuaInterface.LuaTable)lua_item_table["m_viCardid"]).Length] : null;
			LuaInterface.LuaDictTable lua_m_viCardid = null;
			if ((LuaInterface.LuaTable)lua_item_table["m_viCardid"] != null)
			{
				lua_m_viCardid = ((LuaInterface.LuaTable)lua_item_table["m_viCardid"]).ToDictTable();
				foreach (System.Collections.DictionaryEntry m_viCardid_pair in lua_m_viCardid)
				{
					// Lua key 1 fills index 0. A key outside 1..Length throws and aborts Init.
					config_table_data.m_viCardid[System.Convert.ToInt32(m_viCardid_pair.Key) - 1] = System.Convert.ToInt32(m_viCardid_pair.Value);
				}
				lua_m_viCardid.Dispose();
			}
			config_table_data.m_sPicture = System.Convert.ToString(lua_item_table["m_sPicture"]);
			config_table_data.m_sDesc = System.Convert.ToString(lua_item_table["m_sDesc"]);
			// This description id is converted as a string, whereas DungeonsBuff reads its
			// description id as an int.
			config_table_data.m_sDescId = System.Convert.ToString(lua_item_table["m_sDescId"]);
			config_table_data.m_iHero = System.Convert.ToInt32(lua_item_table["m_iHero"]);
			config_table_data.m_sBossImage = System.Convert.ToString(lua_item_table["m_sBossImage"]);
			// Later rows with a key converting to the same uint replace earlier ones.
			m_table[System.Convert.ToUInt32(state_pair.Key)] = config_table_data;
		}
		
		lua_item_table.Dispose();
		table.Dispose();
		lua_table.Dispose();
	}


	/// <summary>
	/// Existence test without logging.
	/// </summary>
	public static bool IsHas(uint _id)
	{
		DungeonsBossTable data = null;
		if (m_table.TryGetValue(_id, out data))
		{
			return true;
		}
		return false;
	}


	/// <summary>
	/// Returns null and logs an error when the id was not loaded.
	/// </summary>
	public static DungeonsBossTable Get(uint _id)
	{
		DungeonsBossTable data = null;
		if (false == m_table.TryGetValue(_id, out data))
		{
			UnityEngine.Debug.LogError("在表DungeonsBossTable中没找到 id = " + _id);
		}
		return data;
	}

	/// <summary>
	/// Gives direct access to the backing dictionary.
	/// </summary>
	public static Dictionary<uint, DungeonsBossTable> GetAllTale()
	{
        return m_table;
	}

	/// <summary>
	/// Boss rows keyed by uint id.
	/// </summary>
	private static Dictionary<uint, DungeonsBossTable> m_table = new Dictionary<uint, DungeonsBossTable> ();
}

/// <summary>
/// One dungeon buff: a language-table name, a list of buff type values, a group id, a description,
/// its id and a texture path.
/// </summary>
public class DungeonsBuff
{
	//名字,使用lang 语言表
	public string m_sName;
	//buff类型
	public int[] m_viBuffType;
	//组ID
	public int m_iGroup;
	//描述
	public string m_sDesc;
	//描述的id
	public int m_iDescId;
	//图片相对地址
	public string m_sTexture;

	
	/// <summary>
	/// Loads the Lua global "DungeonsBuff" the same way as ConfigTable.Init, rebuilding
	/// m_viBuffType as an int array.
	/// </summary>
	public static void Init()
	{
		LuaInterface.LuaTable table = Singleton<LuaManager>.GetInstance().GetLuaState().GetTable("DungeonsBuff");
		LuaInterface.LuaDictTable lua_table = table.ToDictTable();
		LuaInterface.LuaTable lua_item_table = null;
		foreach (System.Collections.DictionaryEntry state_pair in lua_table)
		{
			lua_item_table = (LuaInterface.LuaTable)state_pair.Value;
		DungeonsBuff config_table_data = new DungeonsBuff();
			config_table_data.m_sName = System.Convert.ToString(lua_item_table["m_sName"]);
			// Allocated only when the row has an m_viBuffType table; otherwise it stays null.
			config_table_data.m_viBuffType = (LuaInterface.LuaTable)lua_item_table["m_viBuffType"] != null ? new int[((LuaInterface.LuaTable)lua_item_table["m_viBuffType"]).Length] : null;
			LuaInterface.LuaDictTable lua_m_viBuffType = null;
			if ((LuaInterface.LuaTable)lua_item_table["m_viBuffType"] != null)
			{
				lua_m_viBuffType = ((LuaInterface.LuaTable)lua_item_table["m_viBuffType"]).ToDictTable();
				foreach (System.Collections.DictionaryEntry m_viBuffType_pair in lua_m_viBuffType)
				{
					// Values are stored as plain ints. No lookup into DungeonsBuffType or any
					// other table happens during loading.
					config_table_data.m_viBuffType[System.Convert.ToInt32(m_viBuffType_pair.Key) - 1] = System.Convert.ToInt32(m_viBuffType_pair.Value);
				}
				lua_m_viBuffType.Dispose();
			}
			config_table_data.m_iGroup = System.Convert.ToInt32(lua_item_table["m_iGroup"]);
			config_table_data.m_sDesc = System.Convert.ToString(lua_item_table["m_sDesc"]);
			// Converted as an int, so a non-numeric string here throws FormatException.
			config_table_data.m_iDescId = System.Convert.ToInt32(lua_item_table["m_iDescId"]);
			config_table_data.m_sTexture = System.Convert.ToString(lua_item_table["m_sTexture"]);
			// The row key becomes the uint id that Get and IsHas use.
			m_table[System.Convert.ToUInt32(state_pair.Key)] = config_table_data;
		}
		
		lua_item_table.Dispose();
		table.Dispose();
		lua_table.Dispose();
	}


	/// <summary>
	/// Checks m_table only.
	/// </summary>
	public static bool IsHas(uint _id)
	{
		DungeonsBuff data = null;
		if (m_table.TryGetValue(_id, out data))
		{
			return true;
		}
		return false;
	}


	/// <summary>
	/// An unknown id gives null plus an error log.
	/// </summary>
	public static DungeonsBuff Get(uint _id)
	{
		DungeonsBuff data = null;
		if (false == m_table.TryGetValue(_id, out data))
		{
			UnityEngine.Debug.LogError("在表DungeonsBuff中没找到 id = " + _id);
		}
		return data;
	}

	/// <summary>
	/// Returns m_table itself.
	/// </summary>
	public static Dictionary<uint, DungeonsBuff> GetAllTale()
	{
        return m_table;
	}

	/// <summary>
	/// Buff rows keyed by uint id.
	/// </summary>
	private static Dictionary<uint, DungeonsBuff> m_table = new Dictionary<uint, DungeonsBuff> ();
}

/// <summary>
/// One buff type: a description, a type id and the value of the increase, all copied as scalars.
/// </summary>
public class DungeonsBuffType
{
	//buff描述
	public string m_sName;
	//buff类型ID，使用start语言表，buff增幅
	public int m_iType;
	//buff增幅的值
	public int m_iValue;

	
	/// <summary>
	/// Loads the Lua global "DungeonsBuffType" the same way as ConfigTable.Init. It has no array
	/// fields.
	/// </summary>
	public static void Init()
	{
		LuaInterface.LuaTable table = Singleton<LuaManager>.GetInstance().GetLuaState().GetTable("DungeonsBuffType");
		LuaInterface.LuaDictTable lua_table = table.ToDictTable();
		LuaInterface.LuaTable lua_item_table = null;
		foreach (System.Collections.DictionaryEntry state_pair in lua_table)
		{
			lua_item_table = (LuaInterface.LuaTable)state_pair.Value;
		DungeonsBuffType config_table_data = new DungeonsBuffType();
			config_table_data.m_sName = System.Convert.ToString(lua_item_table["m_sName"]);
			// A missing or null field becomes 0 through Convert.ToInt32.
			config_table_data.m_iType = System.Convert.ToInt32(lua_item_table["m_iType"]);
			config_table_data.m_iValue = System.Convert.ToInt32(lua_item_table["m_iValue"]);
			// Stored under the row key converted to uint.
			m_table[System.Convert.ToUInt32(state_pair.Key)] = config_table_data;
		}
		
		lua_item_table.Dispose();
		table.Dispose();
		lua_table.Dispose();
	}


	/// <summary>
	/// Returns whether a buff type with this id was loaded.
	/// </summary>
	public static bool IsHas(uint _id)
	{
		DungeonsBuffType data = null;
		if (m_table.TryGetValue(_id, out data))
		{
			return true;
		}
		return false;
	}


	/// <summary>
	/// Logs and returns null on a miss.
	/// </summary>
	public static DungeonsBuffType Get(uint _id)
	{
		DungeonsBuffType data = null;
		if (false == m_table.TryGetValue(_id, out data))
		{
			UnityEngine.Debug.LogError("在表DungeonsBuffType中没找到 id = " + _id);
		}
		return data;
	}

	/// <summary>
	/// The returned dictionary is shared, not copied.
	/// </summary>
	public static Dictionary<uint, DungeonsBuffType> GetAllTale()
	{
        return m_table;
	}

	/// <summary>
	/// Buff type rows keyed by uint id.
	/// </summary>
	private static Dictionary<uint, DungeonsBuffType> m_table = new Dictionary<uint, DungeonsBuffType> ();
}

/// <summary>
/// One card slot in a dungeon deck: each row carries a single card id, so a whole group is spread
/// over several rows sharing m_igroupid.
/// </summary>
public class DungeonsCardGroupTable
{
	//职业
	public int m_iJob;
	//组ID
	public int m_igroupid;
	//卡组名字
	public string m_sGroupName;
	//卡组的卡牌P
	public int m_iCardid;
	//卡牌类型
	public int m_iType;
	//权重，权重低的不会有
	public int m_iWeight;
	//对应战斗卡组中的id，1-10
	public int m_iIndex;

	
	/// <summary>
	/// Loads the Lua global "DungeonsCardGroupTable" the same way as ConfigTable.Init, copying
	/// seven scalar fields per row.
	/// </summary>
	public static void Init()
	{
		LuaInterface.LuaTable table = Singleton<LuaManager>.GetInstance().GetLuaState().GetTable("DungeonsCardGroupTable");
		LuaInterface.LuaDictTable lua_table = table.ToDictTable();
		LuaInterface.LuaTable lua_item_table = null;
		foreach (System.Collections.DictionaryEntry state_pair in lua_table)
		{
			lua_item_table = (LuaInterface.LuaTable)state_pair.Value;
		DungeonsCardGroupTable config_table_data = new DungeonsCardGroupTable();
			config_table_data.m_iJob = System.Convert.ToInt32(lua_item_table["m_iJob"]);
			config_table_data.m_igroupid = System.Convert.ToInt32(lua_item_table["m_igroupid"]);
			config_table_data.m_sGroupName = System.Convert.ToString(lua_item_table["m_sGroupName"]);
			config_table_data.m_iCardid = System.Convert.ToInt32(lua_item_table["m_iCardid"]);
			config_table_data.m_iType = System.Convert.ToInt32(lua_item_table["m_iType"]);
			config_table_data.m_iWeight = System.Convert.ToInt32(lua_item_table["m_iWeight"]);
			// The field comment gives a range of 1 to 10, but the value is copied unchecked.
			config_table_data.m_iIndex = System.Convert.ToInt32(lua_item_table["m_iIndex"]);
			// Indexed by row key, not by group id, so collecting one group means filtering
			// GetAllTale on m_igroupid.
			m_table[System.Convert.ToUInt32(state_pair.Key)] = config_table_data;
		}
		
		lua_item_table.Dispose();
		table.Dispose();
		lua_table.Dispose();
	}


	/// <summary>
	/// Existence check on the row id.
	/// </summary>
	public static bool IsHas(uint _id)
	{
		DungeonsCardGroupTable data = null;
		if (m_table.TryGetValue(_id, out data))
		{
			return true;
		}
		return false;
	}


	/// <summary>
	/// Returns null with an error log when the row is missing.
	/// </summary>
	public static DungeonsCardGroupTable Get(uint _id)
	{
		DungeonsCardGroupTable data = null;
		if (false == m_table.TryGetValue(_id, out data))
		{
			UnityEngine.Debug.LogError("在表DungeonsCardGroupTable中没找到 id = " + _id);
		}
		return data;
	}

	/// <summary>
	/// Exposes the live dictionary, which is the way to scan rows by group.
	/// </summary>
	public static Dictionary<uint, DungeonsCardGroupTable> GetAllTale()
	{
        return m_table;
	}

	/// <summary>
	/// Card slot rows keyed by uint id.
	/// </summary>
	private static Dictionary<uint, DungeonsCardGroupTable> m_table = new Dictionary<uint, DungeonsCardGroupTable> ();
}

/// <summary>
/// One dungeon hero skill: a name, a description, a job, a skill table id and a skill description
/// value.
/// </summary>
public class DungeonsHeroSkill
{
	//名称
	public string m_sName;
	//描述
	public string m_sDesc;
	//职业
	public int m_iJob;
	//技能表的id
	public int m_iSkillid;
	/// <summary>
	/// Read with Convert.ToInt32 like the other integer fields, so a missing value becomes 0.
	/// </summary>
	public int m_iSkillDesc;

	
	/// <summary>
	/// Loads the Lua global "DungeonsHeroSkill" the same way as ConfigTable.Init, with only scalar
	/// fields.
	/// </summary>
	public static void Init()
	{
		LuaInterface.LuaTable table = Singleton<LuaManager>.GetInstance().GetLuaState().GetTable("DungeonsHeroSkill");
		LuaInterface.LuaDictTable lua_table = table.ToDictTable();
		LuaInterface.LuaTable lua_item_table = null;
		foreach (System.Collections.DictionaryEntry state_pair in lua_table)
		{
			lua_item_table = (LuaInterface.LuaTable)state_pair.Value;
		DungeonsHeroSkill config_table_data = new DungeonsHeroSkill();
			config_table_data.m_sName = System.Convert.ToString(lua_item_table["m_sName"]);
			config_table_data.m_sDesc = System.Convert.ToString(lua_item_table["m_sDesc"]);
			config_table_data.m_iJob = System.Convert.ToInt32(lua_item_table["m_iJob"]);
			config_table_data.m_iSkillid = System.Convert.ToInt32(lua_item_table["m_iSkillid"]);
			// Converted as an int, so a non-numeric string would throw FormatException.
			config_table_data.m_iSkillDesc = System.Convert.ToInt32(lua_item_table["m_iSkillDesc"]);
			// Stored by the row key converted to uint.
			m_table[System.Convert.ToUInt32(state_pair.Key)] = config_table_data;
		}
		
		lua_item_table.Dispose();
		table.Dispose();
		lua_table.Dispose();
	}


	/// <summary>
	/// Reports whether the skill row exists.
	/// </summary>
	public static bool IsHas(uint _id)
	{
		DungeonsHeroSkill data = null;
		if (m_table.TryGetValue(_id, out data))
		{
			return true;
		}
		return false;
	}


	/// <summary>
	/// Logs an error and yields null for an unknown id.
	/// </summary>
	public static DungeonsHeroSkill Get(uint _id)
	{
		DungeonsHeroSkill data = null;
		if (false == m_table.TryGetValue(_id, out data))
		{
			UnityEngine.Debug.LogError("在表DungeonsHeroSkill中没找到 id = " + _id);
		}
		return data;
	}

	/// <summary>
	/// Returns the shared backing dictionary.
	/// </summary>
	public static Dictionary<uint, DungeonsHeroSkill> GetAllTale()
	{
        return m_table;
	}

	/// <summary>
	/// Skill rows keyed by uint id.
	/// </summary>
	private static Dictionary<uint, DungeonsHeroSkill> m_table = new Dictionary<uint, DungeonsHeroSkill> ();
}

/// <summary>
/// One dungeon reward: an item id, a stage, a job, an icon name and a quantity.
/// </summary>
public class DungeonsReward
{
	//纸牌的id
	public int m_iItemid;
	//阶段
	public int m_istage;
	//职业
	public int m_ijob;
	//icon名称
	public string m_sIcon;
	//数量
	public int m_inumber;

	
	/// <summary>
	/// Loads the Lua global "DungeonsReward" the same way as ConfigTable.Init, copying five scalar
	/// fields per row.
	/// </summary>
	public static void Init()
	{
		LuaInterface.LuaTable table = Singleton<LuaManager>.GetInstance().GetLuaState().GetTable("DungeonsReward");
		LuaInterface.LuaDictTable lua_table = table.ToDictTable();
		LuaInterface.LuaTable lua_item_table = null;
		foreach (System.Collections.DictionaryEntry state_pair in lua_table)
		{
			lua_item_table = (LuaInterface.LuaTable)state_pair.Value;
		DungeonsReward config_table_data = new DungeonsReward();
			config_table_data.m_iItemid = System.Convert.ToInt32(lua_item_table["m_iItemid"]);
			config_table_data.m_istage = System.Convert.ToInt32(lua_item_table["m_istage"]);
			config_table_data.m_ijob = System.Convert.ToInt32(lua_item_table["m_ijob"]);
			config_table_data.m_sIcon = System.Convert.ToString(lua_item_table["m_sIcon"]);
			config_table_data.m_inumber = System.Convert.ToInt32(lua_item_table["m_inumber"]);
			// Each reward row lands under its Lua key converted to uint, replacing any earlier row
			// with that id.
			m_table[System.Convert.ToUInt32(state_pair.Key)] = config_table_data;
		}
		
		lua_item_table.Dispose();
		table.Dispose();
		lua_table.Dispose();
	}


	/// <summary>
	/// True only when Init loaded a reward with this id.
	/// </summary>
	public static bool IsHas(uint _id)
	{
		DungeonsReward data = null;
		if (m_table.TryGetValue(_id, out data))
		{
			return true;
		}
		return false;
	}


	/// <summary>
	/// Missing ids are logged and returned as null.
	/// </summary>
	public static DungeonsReward Get(uint _id)
	{
		DungeonsReward data = null;
		if (false == m_table.TryGetValue(_id, out data))
		{
			UnityEngine.Debug.LogError("在表DungeonsReward中没找到 id = " + _id);
		}
		return data;
	}

	/// <summary>
	/// Callers get the live dictionary rather than a copy.
	/// </summary>
	public static Dictionary<uint, DungeonsReward> GetAllTale()
	{
        return m_table;
	}

	/// <summary>
	/// Reward rows keyed by uint id, empty until Init runs.
	/// </summary>
	private static Dictionary<uint, DungeonsReward> m_table = new Dictionary<uint, DungeonsReward> ();
}
