/*
 * Loads game configuration tables from the Lua state into static C# lookups, with one class per
 * table. Each class keeps a private static Dictionary keyed by a uint row id. Its Init reads the
 * Lua global of the same name, builds one instance per row by reading each field by name, and
 * stores it under the row key. IsHas, Get and GetAllTale only read that dictionary, so until Init
 * has run they see an empty table. ConfigInit.Init runs many of these Init methods in a fixed
 * sequence, and it needs the Lua state to already hold those globals.
 */
#region CardPack

using UnityEngine;
using LuaInterface;

/// <summary>
/// One row of the CardPack Lua table. Each public field is a plain copy of the row's Lua field with
/// the same name, converted to int by Init.
/// </summary>
public class CardPack
{
    /// <summary>
    /// Maps row id to row and is shared by every caller of this class. Init only ever assigns into
    /// it and never clears it, so a second Init replaces rows with matching ids and keeps all other
    /// rows.
    /// </summary>
    private static System.Collections.Generic.Dictionary<uint, CardPack> m_table = new System.Collections.Generic.Dictionary<uint, CardPack>();

    /// <summary>
    /// 卡牌来源
    /// </summary>
    public    int   m_iCardSource;
    
    /// <summary>
    /// 卡牌品质
    /// </summary>
    public    int   m_iRarity;
    
    /// <summary>
    /// 权值减少个数
    /// </summary>
    public    int   m_iRP;
    
    /// <summary>
    /// 四星名额
    /// </summary>
    public    int   m_iFourWeight;
    
    /// <summary>
    /// 五星名额
    /// </summary>
    public    int   m_iFiveWeight;
    
    /// <summary>
    /// 闪卡四星名额
    /// </summary>
    public    int   m_iFlashFourWeight;
    
    /// <summary>
    /// 闪卡五星名额
    /// </summary>
    public    int   m_iFlashFiveWeight;
    
    /// <summary>
    /// Reads the Lua global CardPack, whose keys are row ids and whose values are row tables, and
    /// builds one CardPack per row. Each int field comes from Convert.ToInt32 on the Lua field of
    /// the same name, so a field absent from a row (null) becomes 0 instead of failing.
    /// </summary>
    public static void Init()
    {
        // Takes the table from the Lua state owned by the LuaManager singleton. The string passed
        // here must match the Lua global's name exactly.
        LuaTable talbe = LuaManager.GetInstance().GetLuaState().GetTable("CardPack");
        // ToDictTable gives a key/value view that foreach can walk as DictionaryEntry pairs.
        LuaDictTable tableDict = talbe.ToDictTable();
        LuaTable tableTemp = null;
        foreach(System.Collections.DictionaryEntry pair in tableDict)
        {
            // The cast assumes each row value is itself a Lua table. Any other kind of value makes
            // it throw InvalidCastException and stops the load partway, leaving the rows already
            // stored in the dictionary.
            tableTemp = (LuaTable)pair.Value;
            CardPack temp = new CardPack();
            temp.m_iCardSource = System.Convert.ToInt32(tableTemp["m_iCardSource"]);
            temp.m_iRarity = System.Convert.ToInt32(tableTemp["m_iRarity"]);
            temp.m_iRP = System.Convert.ToInt32(tableTemp["m_iRP"]);
            temp.m_iFourWeight = System.Convert.ToInt32(tableTemp["m_iFourWeight"]);
            temp.m_iFiveWeight = System.Convert.ToInt32(tableTemp["m_iFiveWeight"]);
            temp.m_iFlashFourWeight = System.Convert.ToInt32(tableTemp["m_iFlashFourWeight"]);
            temp.m_iFlashFiveWeight = System.Convert.ToInt32(tableTemp["m_iFlashFiveWeight"]);
            
            // Convert.ToUInt32 turns the Lua key into the dictionary id, and a negative key throws
            // OverflowException. Because the indexer assigns rather than adds, an id seen twice
            // keeps the later row instead of throwing.
            m_table[System.Convert.ToUInt32(pair.Key)] = temp;
        }
        // tableTemp still refers to the row from the last iteration. The null test covers an empty
        // Lua table, where the loop body never ran.
        if (tableTemp != null)
        {
            tableTemp.Dispose();
        }
        // The outer table and its dictionary view are released once every row has been copied into
        // C# fields.
        talbe.Dispose();
        tableDict.Dispose();
    }

    /// <summary>
    /// A silent membership test. Unlike Get, it logs nothing for a missing id, so use it to probe
    /// ids that may legitimately be absent.
    /// </summary>
    public static bool IsHas(uint _id)
    {
        CardPack ret = null;
        if (m_table.TryGetValue(_id,out ret))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the row for the id. When the id is missing it logs an error naming the table and id,
    /// then returns null, so callers must handle null. For example, Get(7) with no row 7 logs the
    /// message and returns null.
    /// </summary>
    public static CardPack Get(uint _id)
    {
        CardPack ret = null;
        if (m_table.TryGetValue(_id,out ret) == false)
        {
            Debug.LogError("在表" + "CardPack" + "中没找到 id = " + _id);
        }

        return ret;
    }

    /// <summary>
    /// Returns the live dictionary itself, not a copy. Adding or removing entries through it
    /// changes what IsHas and Get return for every caller.
    /// </summary>
    public static System.Collections.Generic.Dictionary<uint, CardPack> GetAllTale()
    {
        return m_table;
    }
}
#endregion

#region CardSourceTable

/// <summary>
/// Row type for the CardSourceTable Lua table, loaded the same way as CardPack. Its string fields
/// are read with Convert.ToString and its uint fields with Convert.ToUInt32.
/// </summary>
public class CardSourceTable
{
    /// <summary>
    /// Shared row-id lookup that only Init fills. A repeated id keeps the row read last.
    /// </summary>
    private static System.Collections.Generic.Dictionary<uint, CardSourceTable> m_table = new System.Collections.Generic.Dictionary<uint, CardSourceTable>();

    /// <summary>
    /// 来源类型
    /// </summary>
    public    string   m_sType;
    
    /// <summary>
    /// 途径提示
    /// </summary>
    public    string   m_sTips;
    
    /// <summary>
    /// 图标路径
    /// </summary>
    public    string   m_sIconPath;
    
    /// <summary>
    /// 是否在卡牌图鉴中显示
    /// </summary>
    public    uint   m_uiVisibleInCardCollection;
    
    /// <summary>
    /// 语言ID（如果Type是Demo，就是策划脚本ID）
    /// </summary>
    public    uint   m_uiLanguageID;
    
    /// <summary>
    /// Copies each row of the Lua global CardSourceTable into an instance. Convert.ToUInt32 turns
    /// an absent field into 0, but a negative number in m_uiVisibleInCardCollection or
    /// m_uiLanguageID throws OverflowException and ends the load.
    /// </summary>
    public static void Init()
    {
        LuaTable talbe = LuaManager.GetInstance().GetLuaState().GetTable("CardSourceTable");
        LuaDictTable tableDict = talbe.ToDictTable();
        LuaTable tableTemp = null;
        foreach(System.Collections.DictionaryEntry pair in tableDict)
        {
            // As in the other loaders, a row value that is not a Lua table throws here.
            tableTemp = (LuaTable)pair.Value;
            CardSourceTable temp = new CardSourceTable();
            temp.m_sType = System.Convert.ToString(tableTemp["m_sType"]);
            temp.m_sTips = System.Convert.ToString(tableTemp["m_sTips"]);
            temp.m_sIconPath = System.Convert.ToString(tableTemp["m_sIconPath"]);
            temp.m_uiVisibleInCardCollection = System.Convert.ToUInt32(tableTemp["m_uiVisibleInCardCollection"]);
            temp.m_uiLanguageID = System.Convert.ToUInt32(tableTemp["m_uiLanguageID"]);
            
            // The row key becomes the uint id. Assigning through the indexer means a repeated key
            // replaces the earlier row.
            m_table[System.Convert.ToUInt32(pair.Key)] = temp;
        }
        // Releases the reference left from the final row. This is skipped when the table had no
        // rows.
        if (tableTemp != null)
        {
            tableTemp.Dispose();
        }
        talbe.Dispose();
        tableDict.Dispose();
    }

    /// <summary>
    /// Reports whether Init stored a row for the id, without logging anything.
    /// </summary>
    public static bool IsHas(uint _id)
    {
        CardSourceTable ret = null;
        if (m_table.TryGetValue(_id,out ret))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the row, or logs an error with the table name and id and returns null. Check IsHas
    /// first when a miss is expected.
    /// </summary>
    public static CardSourceTable Get(uint _id)
    {
        CardSourceTable ret = null;
        if (m_table.TryGetValue(_id,out ret) == false)
        {
            Debug.LogError("在表" + "CardSourceTable" + "中没找到 id = " + _id);
        }

        return ret;
    }

    /// <summary>
    /// Hands out the shared dictionary itself, so changes made by one caller are seen by all.
    /// </summary>
    public static System.Collections.Generic.Dictionary<uint, CardSourceTable> GetAllTale()
    {
        return m_table;
    }
}
#endregion

#region CardTable

/// <summary>
/// The largest row type here. Besides scalar fields, it has several string[] fields that come from
/// Lua array tables and are converted element by element in Init.
/// </summary>
public class CardTable
{
    /// <summary>
    /// Row id to CardTable row. Only Init fills it, and entries are replaced, not cleared, when
    /// Init runs again.
    /// </summary>
    private static System.Collections.Generic.Dictionary<uint, CardTable> m_table = new System.Collections.Generic.Dictionary<uint, CardTable>();

    /// <summary>
    /// 卡牌名字，存储内容是与下面字段“iName”关联的本地化词库ID。
    /// </summary>
    public    string   m_sName;
    
    public    string   m_sNameEn;

    /// <summary>
    /// 卡牌名字ID（本地化词库ID）
    /// </summary>
    public    int   m_iName;
    
    /// <summary>
    /// 卡牌编号
    /// </summary>
    public    int   m_iSort;
    
    /// <summary>
    /// 卡牌品质：0：铜  1：银  2：金  3：钻石  4：钻石  5：君主
    /// </summary>
    public    int   m_iQuality;
    
    /// <summary>
    /// 类型ID：1：随从  2：武器  3：法术  4：英雄  5：英雄技能  6：Buff   7：场地
    /// </summary>
    public    int   m_iType;
    
    /// <summary>
    /// 职业ID
    /// </summary>
    public    int   m_iJob;
    
    /// <summary>
    /// 种族ID
    /// </summary>
    public    int   m_iRace;
    
    /// <summary>
    /// 获得方式：0：礼包兑换  1：作为奖励发放  2：任务奖励  3：召唤  4：配置卡组特权奖励
    /// </summary>
    public    int   m_iSource;
    
    /// <summary>
    /// 任务ID
    /// </summary>
    public    int   m_iTask;
    
    /// <summary>
    /// 卡牌贴图，仅用于3D卡牌肖像
    /// </summary>
    public    string   m_sTexture;
    
    /// <summary>
    /// 卡牌换肤的贴图
    /// </summary>
    public    string   m_sTextureSecondary;
    
    /// <summary>
    /// 模型路径。
    /// 如果本字段为nil，所有跟模型表现相关的功能都失效。包括法术在施放时不会飞向敌人、攻击时没有枪口火焰、挂了盾相关Buff后不会出现泡泡动画特效等等。
    /// 如果本字段不为nil，那么Buff都将挂在Path1或者Path2下面。除自定义的BuffGameEntityID之外（Demo1乌萨奇的Buff就是自定义的）。
    /// </summary>
    public    string   m_sPrefabPath;
    
    /// <summary>
    /// 3D卡牌实体放置到容器槽位后，3D卡牌的表现缩放。用数组的形式存储，这样可以实现控制均等比缩放，还是非等比缩放。
    /// </summary>
    public    string[]   m_vsModelScale;
    
    /// <summary>
    /// 等级
    /// </summary>
    public    int   m_iTier;
    
    /// <summary>
    /// 攻击优先级
    /// </summary>
    public    int   m_iAttackPriority;
    
    /// <summary>
    /// 攻击力
    /// </summary>
    public    int   m_iAttack;
    
    /// <summary>
    /// 生命值
    /// </summary>
    public    int   m_iHP;
    
    /// <summary>
    /// 消耗魔力值
    /// </summary>
    public    int   m_iNeedCoin;
    
    /// <summary>
    /// 提供的攻击力力量
    /// </summary>
    public    int   m_iRAttack;
    
    /// <summary>
    /// 提供的当前生命值
    /// </summary>
    public    int   m_iRCurHP;
    
    /// <summary>
    /// 护甲
    /// </summary>
    public    int   m_iArmor;
    
    /// <summary>
    /// 提供法术中的魔力值
    /// </summary>
    public    int   m_iRCoin;
    
    /// <summary>
    /// 武器攻击力
    /// </summary>
    public    int   m_iRWAttack;
    
    /// <summary>
    /// 武器攻击力，能攻击几次，这个是记次数，和AttackTimes Buff类型不要搞混
    /// </summary>
    public    int   m_iRWWear;
    
    /// <summary>
    /// 对敌有害（1：有害   0：无害）
    /// </summary>
    public    int   m_iIsHarmfulToEnemy;
    
    /// <summary>
    /// 攻击类型：0：短兵相接    1：全体攻击    2：空战（飞行单位可以打飞行单位）
    /// </summary>
    public    int   m_iAttackerType;
    
    /// <summary>
    /// 描述
    /// </summary>
    public    string   m_sDec;
    
    /// <summary>
    /// 卡牌注释
    /// </summary>
    public    string   m_sDec1;
    
    /// <summary>
    /// 卡牌描述语言ID
    /// </summary>
    public    string   m_sDecEn;
    
    /// <summary>
    /// 所需描述的级别（新手、折磨者、主宰者、君主）
    /// </summary>
    public    int   m_iDec;
    
    /// <summary>
    /// 使用卡牌时，所需要做的条件检查的Lua函数
    /// </summary>
    public    string[]   m_vsCheckFun1;
    
    /// <summary>
    /// 和上面的条件检查的Lua函数匹配的无法通过检查时的提示信息
    /// </summary>
    public    string[]   m_vsCheckFailedId;
    
    /// <summary>
    /// 卡牌激励的Lua函数名
    /// </summary>
    public    string[]   m_vsBonusFun1;
    
    /// <summary>
    /// 激励对应的粒子特效
    /// </summary>
    public    string[]   m_vsBonusP;
    
    /// <summary>
    /// 肖像上的粒子特效，表示可以被召唤
    /// </summary>
    public    string   m_sEncounterP;
    
    /// <summary>
    /// 战斗鸣
    /// </summary>
    public    string   m_sBattleCry;
    
    /// <summary>
    /// 战斗鸣的粒子特效
    /// </summary>
    public    string   m_sBattleCryP;
    
    /// <summary>
    /// 攻击对方的粒子效果
    /// </summary>
    public    string   m_sAttackP;
    
    /// <summary>
    /// 死亡的粒子特效
    /// </summary>
    public    string   m_sDeadP;
    
    /// <summary>
    /// 消失的粒子
    /// </summary>
    public    string   m_sDisappearP;
    
    /// <summary>
    /// 进攻的背景音ID
    /// </summary>
    public    uint   m_uiAttackBge;
    
    /// <summary>
    /// 被击中的背景音ID
    /// </summary>
    public    uint   m_uiHitBge;
    
    /// <summary>
    /// 死亡的背景音ID
    /// </summary>
    public    uint   m_uiDeathBge;
    
    /// <summary>
    /// 放置的背景音ID
    /// </summary>
    public    uint   m_uiPlaceBge;
    
    /// <summary>
    /// 完成鸣时的背景音ID
    /// </summary>
    public    uint   m_uiSuccessBge;
    
    /// <summary>
    /// 武器的背景音ID
    /// </summary>
    public    uint   m_uiWeaponBge;
    
    /// <summary>
    /// 攻击时类型
    /// </summary>
    public    string   m_sAttackType;
    
    /// <summary>
    /// 被攻击时播放类型
    /// </summary>
    public    string   m_sHitType;
    
    /// <summary>
    /// 卡牌是否合成：0：无法合成；1：黄色合成；2：蓝色合成
    /// </summary>
    public    int   m_iSynthesisType;
    
    /// <summary>
    /// 分解时获得的魔尘数量
    /// </summary>
    public    int   m_iPowder;
    
    /// <summary>
    /// 合成时消耗的魔尘数量
    /// </summary>
    public    int   m_iDePowder;
    
    /// <summary>
    /// 权值
    /// </summary>
    public    int   m_iLadderWeight;
    
    /// <summary>
    /// 竞技场权值
    /// </summary>
    public    int   m_iArenaWeight;
    
    /// <summary>
    /// 卡牌描述ID
    /// </summary>
    public    int   m_iCardDescription;
    
    public    string   m_sNameCardDescriptionCh;
    
    public    string   m_sNameCardDescriptionEn;
    
    /// <summary>
    /// 衍生卡牌
    /// </summary>
    public    string[]   m_vsDerivativeCard;
    
    /// <summary>
    /// 关键字
    /// </summary>
    public    string[]   m_vsKeyWord;
    
    public    string   m_sIcon;
    
    /// <summary>
    /// Builds one CardTable per row of the Lua global CardTable. Scalar fields use the same Convert
    /// calls as the other tables. Each string[] field goes through the same steps: size the array
    /// from the Lua table's Length, walk that table's pairs, and store each value at the key minus
    /// 1.
    /// </summary>
    public static void Init()
    {
        // The string must name the Lua global exactly, as in every loader above.
        LuaTable talbe = LuaManager.GetInstance().GetLuaState().GetTable("CardTable");
        LuaDictTable tableDict = talbe.ToDictTable();
        LuaTable tableTemp = null;
        foreach(System.Collections.DictionaryEntry pair in tableDict)
        {
            // Each row value must be a Lua table for this cast to succeed.
            tableTemp = (LuaTable)pair.Value;
            CardTable temp = new CardTable();
            temp.m_sName = System.Convert.ToString(tableTemp["m_sName"]);
            temp.m_sNameEn = System.Convert.ToString(tableTemp["m_sNameEn"]);
            temp.m_iName = System.Convert.ToInt32(tableTemp["m_iName"]);
            temp.m_iSort = System.Convert.ToInt32(tableTemp["m_iSort"]);
            temp.m_iQuality = System.Convert.ToInt32(tableTemp["m_iQuality"]);
            temp.m_iType = System.Convert.ToInt32(tableTemp["m_iType"]);
            temp.m_iJob = System.Convert.ToInt32(tableTemp["m_iJob"]);
            temp.m_iRace = System.Convert.ToInt32(tableTemp["m_iRace"]);
            temp.m_iSource = System.Convert.ToInt32(tableTemp["m_iSource"]);
            temp.m_iTask = System.Convert.ToInt32(tableTemp["m_iTask"]);
            temp.m_sTexture = System.Convert.ToString(tableTemp["m_sTexture"]);
            temp.m_sTextureSecondary = System.Convert.ToString(tableTemp["m_sTextureSecondary"]);
            temp.m_sPrefabPath = System.Convert.ToString(tableTemp["m_sPrefabPath"]);
            // A row without m_vsModelScale leaves the field null rather than an empty array, so
            // readers must null-check. Otherwise the array length is the Lua table's Length, which
            // is its sequence length.
            temp.m_vsModelScale = (LuaTable)tableTemp["m_vsModelScale"] == null ? null : new string[((LuaTable)tableTemp["m_vsModelScale"]).Length];
            LuaDictTable m_vsModelScaleDict = null;
            // The same field is looked up from the row again here and once more inside the block,
            // each time through the row's indexer.
            if ((LuaTable)tableTemp["m_vsModelScale"] != null)
            {
                m_vsModelScaleDict = ((LuaTable)tableTemp["m_vsModelScale"]).ToDictTable();
                foreach(System.Collections.DictionaryEntry type_vsModelScalePair in m_vsModelScaleDict)
                {
                    // Lua arrays start at 1, so key k lands at index k-1. For example, the Lua
                    // list {"1","1.5"} has Length 2 and keys 1 and 2, which gives m_vsModelScale =
                    // ["1","1.5"]. A key of 0 or a key above Length makes this line throw, and any
                    // index the loop does not reach stays null.
                    temp.m_vsModelScale[System.Convert.ToInt32(type_vsModelScalePair.Key) - 1] = System.Convert.ToString(type_vsModelScalePair.Value);
                }
                // The dictionary view is released right after its values are copied, before the
                // next field is read.
                m_vsModelScaleDict.Dispose();
            }
            temp.m_iTier = System.Convert.ToInt32(tableTemp["m_iTier"]);
            temp.m_iAttackPriority = System.Convert.ToInt32(tableTemp["m_iAttackPriority"]);
            temp.m_iAttack = System.Convert.ToInt32(tableTemp["m_iAttack"]);
            temp.m_iHP = System.Convert.ToInt32(tableTemp["m_iHP"]);
            temp.m_iNeedCoin = System.Convert.ToInt32(tableTemp["m_iNeedCoin"]);
            temp.m_iRAttack = System.Convert.ToInt32(tableTemp["m_iRAttack"]);
            temp.m_iRCurHP = System.Convert.ToInt32(tableTemp["m_iRCurHP"]);
            temp.m_iArmor = System.Convert.ToInt32(tableTemp["m_iArmor"]);
            temp.m_iRCoin = System.Convert.ToInt32(tableTemp["m_iRCoin"]);
            temp.m_iRWAttack = System.Convert.ToInt32(tableTemp["m_iRWAttack"]);
            temp.m_iRWWear = System.Convert.ToInt32(tableTemp["m_iRWWear"]);
            temp.m_iIsHarmfulToEnemy = System.Convert.ToInt32(tableTemp["m_iIsHarmfulToEnemy"]);
            temp.m_iAttackerType = System.Convert.ToInt32(tableTemp["m_iAttackerType"]);
            temp.m_sDec = System.Convert.ToString(tableTemp["m_sDec"]);
            temp.m_sDec1 = System.Convert.ToString(tableTemp["m_sDec1"]);
            temp.m_sDecEn = System.Convert.ToString(tableTemp["m_sDecEn"]);
            temp.m_iDec = System.Convert.ToInt32(tableTemp["m_iDec"]);
            // Built by the same steps as m_vsModelScale. m_vsCheckFailedId is built separately
            // below, so nothing in Init makes these two arrays the same length, although their
            // summaries pair them entry by entry.
            temp.m_vsCheckFun1 = (LuaTable)tableTemp["m_vsCheckFun1"] == null ? null : new string[((LuaTable)tableTemp["m_vsCheckFun1"]).Length];
            LuaDictTable m_vsCheckFun1Dict = null;
            if ((LuaTable)tableTemp["m_vsCheckFun1"] != null)
            {
                m_vsCheckFun1Dict = ((LuaTable)tableTemp["m_vsCheckFun1"]).ToDictTable();
                foreach(System.Collections.DictionaryEntry type_vsCheckFun1Pair in m_vsCheckFun1Dict)
                {
                    temp.m_vsCheckFun1[System.Convert.ToInt32(type_vsCheckFun1Pair.Key) - 1] = System.Convert.ToString(type_vsCheckFun1Pair.Value);
                }
                m_vsCheckFun1Dict.Dispose();
            }
            // Same 1-based to 0-based copy. Its length follows only its own Lua list.
            temp.m_vsCheckFailedId = (LuaTable)tableTemp["m_vsCheckFailedId"] == null ? null : new string[((LuaTable)tableTemp["m_vsCheckFailedId"]).Length];
            LuaDictTable m_vsCheckFailedIdDict = null;
            if ((LuaTable)tableTemp["m_vsCheckFailedId"] != null)
            {
                m_vsCheckFailedIdDict = ((LuaTable)tableTemp["m_vsCheckFailedId"]).ToDictTable();
                foreach(System.Collections.DictionaryEntry type_vsCheckFailedIdPair in m_vsCheckFailedIdDict)
                {
                    temp.m_vsCheckFailedId[System.Convert.ToInt32(type_vsCheckFailedIdPair.Key) - 1] = System.Convert.ToString(type_vsCheckFailedIdPair.Value);
                }
                m_vsCheckFailedIdDict.Dispose();
            }
            // m_vsBonusFun1 and m_vsBonusP are likewise filled separately, so whether their
            // lengths match depends only on the Lua data.
            temp.m_vsBonusFun1 = (LuaTable)tableTemp["m_vsBonusFun1"] == null ? null : new string[((LuaTable)tableTemp["m_vsBonusFun1"]).Length];
            LuaDictTable m_vsBonusFun1Dict = null;
            if ((LuaTable)tableTemp["m_vsBonusFun1"] != null)
            {
                m_vsBonusFun1Dict = ((LuaTable)tableTemp["m_vsBonusFun1"]).ToDictTable();
                foreach(System.Collections.DictionaryEntry type_vsBonusFun1Pair in m_vsBonusFun1Dict)
                {
                    temp.m_vsBonusFun1[System.Convert.ToInt32(type_vsBonusFun1Pair.Key) - 1] = System.Convert.ToString(type_vsBonusFun1Pair.Value);
                }
                m_vsBonusFun1Dict.Dispose();
            }
            temp.m_vsBonusP = (LuaTable)tableTemp["m_vsBonusP"] == null ? null : new string[((LuaTable)tableTemp["m_vsBonusP"]).Length];
            LuaDictTable m_vsBonusPDict = null;
            if ((LuaTable)tableTemp["m_vsBonusP"] != null)
            {
                m_vsBonusPDict = ((LuaTable)tableTemp["m_vsBonusP"]).ToDictTable();
                foreach(System.Collections.DictionaryEntry type_vsBonusPPair in m_vsBonusPDict)
                {
                    temp.m_vsBonusP[System.Convert.ToInt32(type_vsBonusPPair.Key) - 1] = System.Convert.ToString(type_vsBonusPPair.Value);
                }
                m_vsBonusPDict.Dispose();
            }
            // From here the string and uint fields are read one by one again. Negative values in
            // the uint sound ids throw OverflowException.
            temp.m_sEncounterP = System.Convert.ToString(tableTemp["m_sEncounterP"]);
            temp.m_sBattleCry = System.Convert.ToString(tableTemp["m_sBattleCry"]);
            temp.m_sBattleCryP = System.Convert.ToString(tableTemp["m_sBattleCryP"]);
            temp.m_sAttackP = System.Convert.ToString(tableTemp["m_sAttackP"]);
            temp.m_sDeadP = System.Convert.ToString(tableTemp["m_sDeadP"]);
            temp.m_sDisappearP = System.Convert.ToString(tableTemp["m_sDisappearP"]);
            temp.m_uiAttackBge = System.Convert.ToUInt32(tableTemp["m_uiAttackBge"]);
            temp.m_uiHitBge = System.Convert.ToUInt32(tableTemp["m_uiHitBge"]);
            temp.m_uiDeathBge = System.Convert.ToUInt32(tableTemp["m_uiDeathBge"]);
            temp.m_uiPlaceBge = System.Convert.ToUInt32(tableTemp["m_uiPlaceBge"]);
            temp.m_uiSuccessBge = System.Convert.ToUInt32(tableTemp["m_uiSuccessBge"]);
            temp.m_uiWeaponBge = System.Convert.ToUInt32(tableTemp["m_uiWeaponBge"]);
            temp.m_sAttackType = System.Convert.ToString(tableTemp["m_sAttackType"]);
            temp.m_sHitType = System.Convert.ToString(tableTemp["m_sHitType"]);
            temp.m_iSynthesisType = System.Convert.ToInt32(tableTemp["m_iSynthesisType"]);
            temp.m_iPowder = System.Convert.ToInt32(tableTemp["m_iPowder"]);
            temp.m_iDePowder = System.Convert.ToInt32(tableTemp["m_iDePowder"]);
            temp.m_iLadderWeight = System.Convert.ToInt32(tableTemp["m_iLadderWeight"]);
            temp.m_iArenaWeight = System.Convert.ToInt32(tableTemp["m_iArenaWeight"]);
            temp.m_iCardDescription = System.Convert.ToInt32(tableTemp["m_iCardDescription"]);
            temp.m_sNameCardDescriptionCh = System.Convert.ToString(tableTemp["m_sNameCardDescriptionCh"]);
            temp.m_sNameCardDescriptionEn = System.Convert.ToString(tableTemp["m_sNameCardDescriptionEn"]);
            // Same 1-based to 0-based copy as the other arrays. A row without m_vsDerivativeCard
            // gets null.
            temp.m_vsDerivativeCard = (LuaTable)tableTemp["m_vsDerivativeCard"] == null ? null : new string[((LuaTable)tableTemp["m_vsDerivativeCard"]).Length];
            LuaDictTable m_vsDerivativeCardDict = null;
            if ((LuaTable)tableTemp["m_vsDerivativeCard"] != null)
            {
                m_vsDerivativeCardDict = ((LuaTable)tableTemp["m_vsDerivativeCard"]).ToDictTable();
                foreach(System.Collections.DictionaryEntry type_vsDerivativeCardPair in m_vsDerivativeCardDict)
                {
                    temp.m_vsDerivativeCard[System.Convert.ToInt32(type_vsDerivativeCardPair.Key) - 1] = System.Convert.ToString(type_vsDerivativeCardPair.Value);
                }
                m_vsDerivativeCardDict.Dispose();
            }
            // The last array field. A row without m_vsKeyWord leaves it null.
            temp.m_vsKeyWord = (LuaTable)tableTemp["m_vsKeyWord"] == null ? null : new string[((LuaTable)tableTemp["m_vsKeyWord"]).Length];
            LuaDictTable m_vsKeyWordDict = null;
            if ((LuaTable)tableTemp["m_vsKeyWord"] != null)
            {
                m_vsKeyWordDict = ((LuaTable)tableTemp["m_vsKeyWord"]).ToDictTable();
                foreach(System.Collections.DictionaryEntry type_vsKeyWordPair in m_vsKeyWordDict)
                {
                    temp.m_vsKeyWord[System.Convert.ToInt32(type_vsKeyWordPair.Key) - 1] = System.Convert.ToString(type_vsKeyWordPair.Value);
                }
                m_vsKeyWordDict.Dispose();
            }
            temp.m_sIcon = System.Convert.ToString(tableTemp["m_sIcon"]);
            
            // Stores the finished row under its uint id. A repeated id overwrites the earlier row.
            m_table[System.Convert.ToUInt32(pair.Key)] = temp;
        }
        // Releases the reference from the final iteration. An empty table skips this step.
        if (tableTemp != null)
        {
            tableTemp.Dispose();
        }
        talbe.Dispose();
        tableDict.Dispose();
    }

    /// <summary>
    /// Reports whether a card id was loaded, without logging anything.
    /// </summary>
    public static bool IsHas(uint _id)
    {
        CardTable ret = null;
        if (m_table.TryGetValue(_id,out ret))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the card row, or logs an error naming CardTable and the id and returns null. Every
    /// caller that does not check IsHas first must handle null.
    /// </summary>
    public static CardTable Get(uint _id)
    {
        CardTable ret = null;
        if (m_table.TryGetValue(_id,out ret) == false)
        {
            Debug.LogError("在表" + "CardTable" + "中没找到 id = " + _id);
        }

        return ret;
    }

    /// <summary>
    /// Exposes the live dictionary. Callers that only iterate should not modify it, because every
    /// lookup shares it.
    /// </summary>
    public static System.Collections.Generic.Dictionary<uint, CardTable> GetAllTale()
    {
        return m_table;
    }
}
#endregion

#region ChatTable

/// <summary>
/// Row type for the ChatTable Lua table. Every numeric field is uint, so a negative value in the
/// Lua data makes Init throw OverflowException.
/// </summary>
public class ChatTable
{
    /// <summary>
    /// Shared row-id lookup that Init fills and never clears.
    /// </summary>
    private static System.Collections.Generic.Dictionary<uint, ChatTable> m_table = new System.Collections.Generic.Dictionary<uint, ChatTable>();

    /// <summary>
    /// 本地化词库ID
    /// </summary>
    public    uint   m_uiContent;
    
    /// <summary>
    /// 音效ID
    /// </summary>
    public    uint   m_uiAudioID;
    
    /// <summary>
    /// 字体大小
    /// </summary>
    public    uint   m_uiSize;
    
    /// <summary>
    /// 显示时间
    /// </summary>
    public    uint   m_uiTime;
    
    /// <summary>
    /// 渐现音效
    /// </summary>
    public    uint   m_uiApearAudio;
    
    /// <summary>
    /// 隐去音效
    /// </summary>
    public    uint   m_uiDisappearAudio;
    
    /// <summary>
    /// 备注
    /// </summary>
    public    string   m_sRemark;
    
    /// <summary>
    /// Reads the Lua global ChatTable row by row. Absent numeric fields become 0, and each row is
    /// stored under its converted key.
    /// </summary>
    public static void Init()
    {
        LuaTable talbe = LuaManager.GetInstance().GetLuaState().GetTable("ChatTable");
        LuaDictTable tableDict = talbe.ToDictTable();
        LuaTable tableTemp = null;
        foreach(System.Collections.DictionaryEntry pair in tableDict)
        {
            tableTemp = (LuaTable)pair.Value;
            ChatTable temp = new ChatTable();
            temp.m_uiContent = System.Convert.ToUInt32(tableTemp["m_uiContent"]);
            temp.m_uiAudioID = System.Convert.ToUInt32(tableTemp["m_uiAudioID"]);
            temp.m_uiSize = System.Convert.ToUInt32(tableTemp["m_uiSize"]);
            temp.m_uiTime = System.Convert.ToUInt32(tableTemp["m_uiTime"]);
            temp.m_uiApearAudio = System.Convert.ToUInt32(tableTemp["m_uiApearAudio"]);
            temp.m_uiDisappearAudio = System.Convert.ToUInt32(tableTemp["m_uiDisappearAudio"]);
            temp.m_sRemark = System.Convert.ToString(tableTemp["m_sRemark"]);
            
            // The indexer assignment means a duplicate id keeps the last row read.
            m_table[System.Convert.ToUInt32(pair.Key)] = temp;
        }
        // Disposes the reference left from the last row when at least one row was read.
        if (tableTemp != null)
        {
            tableTemp.Dispose();
        }
        talbe.Dispose();
        tableDict.Dispose();
    }

    /// <summary>
    /// A silent existence check for a chat row id.
    /// </summary>
    public static bool IsHas(uint _id)
    {
        ChatTable ret = null;
        if (m_table.TryGetValue(_id,out ret))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the chat row, or logs an error with table name and id and returns null.
    /// </summary>
    public static ChatTable Get(uint _id)
    {
        ChatTable ret = null;
        if (m_table.TryGetValue(_id,out ret) == false)
        {
            Debug.LogError("在表" + "ChatTable" + "中没找到 id = " + _id);
        }

        return ret;
    }

    /// <summary>
    /// Returns the shared dictionary itself, not a snapshot.
    /// </summary>
    public static System.Collections.Generic.Dictionary<uint, ChatTable> GetAllTale()
    {
        return m_table;
    }
}
#endregion

#region ClassTrain

/// <summary>
/// Row type for ClassTrain. Five battle ids are paired by number with five reward ids, stored as
/// ten separate uint fields rather than arrays, so a sixth pair would need a new field and a new
/// read line in Init.
/// </summary>
public class ClassTrain
{
    /// <summary>
    /// Shared row-id lookup. Repeated Init calls overwrite matching ids and keep the rest.
    /// </summary>
    private static System.Collections.Generic.Dictionary<uint, ClassTrain> m_table = new System.Collections.Generic.Dictionary<uint, ClassTrain>();

    /// <summary>
    /// 职业ID
    /// </summary>
    public    uint   m_uiOccupation;
    
    /// <summary>
    /// 第一关
    /// </summary>
    public    uint   m_uiBattle1;
    
    /// <summary>
    /// 第二关
    /// </summary>
    public    uint   m_uiBattle2;
    
    /// <summary>
    /// 第三关
    /// </summary>
    public    uint   m_uiBattle3;
    
    /// <summary>
    /// 第四关
    /// </summary>
    public    uint   m_uiBattle4;
    
    /// <summary>
    /// 第五关
    /// </summary>
    public    uint   m_uiBattle5;
    
    /// <summary>
    /// 第一关achievement
    /// </summary>
    public    uint   m_uiReward1;
    
    /// <summary>
    /// 第二关achievement
    /// </summary>
    public    uint   m_uiReward2;
    
    /// <summary>
    /// 第三关achievement
    /// </summary>
    public    uint   m_uiReward3;
    
    /// <summary>
    /// 第四关achievement
    /// </summary>
    public    uint   m_uiReward4;
    
    /// <summary>
    /// 第五关achievement
    /// </summary>
    public    uint   m_uiReward5;
    
    /// <summary>
    /// Reads each row of the Lua global ClassTrain into eleven uint fields. An absent field becomes
    /// 0 and a negative value throws OverflowException.
    /// </summary>
    public static void Init()
    {
        LuaTable talbe = LuaManager.GetInstance().GetLuaState().GetTable("ClassTrain");
        LuaDictTable tableDict = talbe.ToDictTable();
        LuaTable tableTemp = null;
        foreach(System.Collections.DictionaryEntry pair in tableDict)
        {
            tableTemp = (LuaTable)pair.Value;
            ClassTrain temp = new ClassTrain();
            temp.m_uiOccupation = System.Convert.ToUInt32(tableTemp["m_uiOccupation"]);
            temp.m_uiBattle1 = System.Convert.ToUInt32(tableTemp["m_uiBattle1"]);
            temp.m_uiBattle2 = System.Convert.ToUInt32(tableTemp["m_uiBattle2"]);
            temp.m_uiBattle3 = System.Convert.ToUInt32(tableTemp["m_uiBattle3"]);
            temp.m_uiBattle4 = System.Convert.ToUInt32(tableTemp["m_uiBattle4"]);
            temp.m_uiBattle5 = System.Convert.ToUInt32(tableTemp["m_uiBattle5"]);
            temp.m_uiReward1 = System.Convert.ToUInt32(tableTemp["m_uiReward1"]);
            temp.m_uiReward2 = System.Convert.ToUInt32(tableTemp["m_uiReward2"]);
            temp.m_uiReward3 = System.Convert.ToUInt32(tableTemp["m_uiReward3"]);
            temp.m_uiReward4 = System.Convert.ToUInt32(tableTemp["m_uiReward4"]);
            temp.m_uiReward5 = System.Convert.ToUInt32(tableTemp["m_uiReward5"]);
            
            // Keyed by the converted Lua key. A duplicate key replaces the earlier row.
            m_table[System.Convert.ToUInt32(pair.Key)] = temp;
        }
        // Releases the reference from the final row, and is skipped for an empty table.
        if (tableTemp != null)
        {
            tableTemp.Dispose();
        }
        talbe.Dispose();
        tableDict.Dispose();
    }

    /// <summary>
    /// Reports whether the id was loaded, without logging.
    /// </summary>
    public static bool IsHas(uint _id)
    {
        ClassTrain ret = null;
        if (m_table.TryGetValue(_id,out ret))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the row, or logs an error naming ClassTrain and the id and returns null.
    /// </summary>
    public static ClassTrain Get(uint _id)
    {
        ClassTrain ret = null;
        if (m_table.TryGetValue(_id,out ret) == false)
        {
            Debug.LogError("在表" + "ClassTrain" + "中没找到 id = " + _id);
        }

        return ret;
    }

    /// <summary>
    /// Hands out the live dictionary, which every other lookup here also reads.
    /// </summary>
    public static System.Collections.Generic.Dictionary<uint, ClassTrain> GetAllTale()
    {
        return m_table;
    }
}
#endregion

#region ConfigInit

/// <summary>
/// 此类是自动生成的，请不要修改。
/// </summary>
public class ConfigInit
{
    /// <summary>
    /// Runs the Init of each listed table in turn, so that afterwards those tables answer IsHas,
    /// Get and GetAllTale. It must run after the Lua state holds every named global. An exception
    /// from any one Init stops every call after it. For the table classes defined above, calling it
    /// again re-reads rows into their existing dictionaries rather than fresh ones.
    /// </summary>
    public static void Init()
    {
        AIattributevalue.Init();
        AIcardgroup.Init();
        AIcombocard.Init();
        AIconfig.Init();
        AIstatechange.Init();
        AnouncementTable.Init();
        ArenaReward.Init();
        BGETable.Init();
        Campaign.Init();
        Campaignchapter.Init();
        // The three loaders defined above run here in this order. None of them reads another
        // table, so their place in the sequence does not matter to them.
        CardTable.Init();
        ChatTable.Init();
        ClassTrain.Init();
        ConfigTable.Init();
        Defaultcardgroup.Init();
        DemoCardGroup.Init();
        Dialog.Init();
        EffectConversionTable.Init();
        emoji.Init();
        Environment.Init();
        HeroSoundTable.Init();
        HeroTable.Init();
        HitSETable.Init();
        Item.Init();
        LevelTable.Init();
        MapTable.Init();
        MaskWord.Init();
        NamePrefix.Init();
        NameSuffix.Init();
        NoticeOnStart.Init();
        OpenSystem.Init();
        PageSetTable.Init();
        Playercardgroup.Init();
        Playerconfig.Init();
        PrecalculateTable.Init();
        TipsTable.Init();
        UITable.Init();
    }
}
#endregion
