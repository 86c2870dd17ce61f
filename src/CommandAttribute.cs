/*
 * Holds the per-unit values one expression step needs. ExpCommand.LuaTableToDictionary fills them
 * field by field from a Lua table, and the point controllers read them by unit id. Every member is
 * a plain get/set pair with no checks; numbers default to zero, flags to false and references to
 * null.
 */
using UnityEngine;
using System.Collections.Generic;

public class CommandAttribute
{
    int m_checkPoint = 0;
    int m_maxHp = 0;
    int m_hp = 0;
    int m_attack = 0;
    int m_tempAttack = 0;
    int m_weaponAttack = 0;
    int m_weaponDur = 0;
    int m_armor = 0;

    int m_coin = 0;
    uint m_bigHeroId = 0;

    /// <summary>
    /// Null until assigned; LuaTableToDictionary creates a list only when the Lua entry has
    /// m_Cards, so readers must allow null.
    /// </summary>
    List<uint> m_cards;
    bool m_dead = false;
    bool m_isBroken = false;
    bool m_isShowExpression = false;

    public int CheckPoint
    {
        get { return m_checkPoint; }
        set { m_checkPoint = value; }
    }

    public int MaxHp
    {
        get { return m_maxHp; }
        set { m_maxHp = value; }
    }

    public int Hp
    {
        get { return m_hp; }
        set { m_hp = value; }
    }

    public int Attack
    {
        get { return m_attack; }
        set { m_attack = value; }
    }

    public int TempAttack
    {
        get { return m_tempAttack; }
        set { m_tempAttack = value; }
    }

    public int WeaponAttack
    {
        get { return m_weaponAttack; }
        set { m_weaponAttack = value; }
    }

    public int WeaponDur
    {
        get { return m_weaponDur; }
        set { m_weaponDur = value; }
    }

    public int Armor
    {
        get { return m_armor; }
        set { m_armor = value; }
    }

    public int Coin
    {
        get { return m_coin; }
        set { m_coin = value; }
    }
    
    public bool Dead
    {
        get { return m_dead; }
        set { m_dead = value; }
    }

    public List<uint> Cards
    {
        get { return m_cards; }
        set { m_cards = value; }
    }

    public bool IsBroken
    {
        get { return m_isBroken; }
        set { m_isBroken = value; }
    }

    public bool IsShowExpression
    {
        get { return m_isShowExpression; }
        set { m_isShowExpression = value; }
    }

    //boss的大小角色id 为了改变boss的伤害值
    public uint BigHeroId
    {
        get { return m_bigHeroId; }
        set { m_bigHeroId = value; }
    }

    //特效预制体名字
    string m_prefabName;
    public string PrefabName
    {
        get { return m_prefabName; }
        set { m_prefabName = value; }
    }
    //特效加载完成回调
    LCCB m_func;
    /// <summary>
    /// Filled from the Lua field m_effctLoadFinished when present, otherwise null.
    /// </summary>
    public LCCB Func
    {
        get { return m_func; }
        set { m_func = value; }
    }

    //from to 通用 目标位置
    Vector3 m_moveFrom;
    /// <summary>
    /// MoveFrom and MoveTo default to Vector3.zero, both here and when the Lua table omits them.
    /// </summary>
    public Vector3 MoveTo
    {
        get { return m_moveTo; }
        set { m_moveTo = value; }
    }

    Vector3 m_moveTo;
    public Vector3 MoveFrom
    {
        get { return m_moveFrom; }
        set { m_moveFrom = value; }
    }
    //通用 父节点
    Transform m_tsParent;
    public Transform TsParent
    {
        get { return m_tsParent; }
        set { m_tsParent = value; }
    }

    /// <summary>
    /// AudioPlaySoundByTIDController reads this from the entry keyed 999999 and passes it to
    /// PlaySound.
    /// </summary>
    bool m_isMy;
    public bool IsMy
    {
        get { return m_isMy; }
        set { m_isMy = value; }
    }

    uint m_tid;
    public uint Tid
    {
        get { return m_tid; }
        set { m_tid = value; }
    }

    /// <summary>
    /// Fills fixed sample values: Dead and IsBroken become true, Hp is 5 of MaxHp 10, and Cards
    /// becomes a new list holding only _id. IsShowExpression, PrefabName, the move vectors,
    /// TsParent and IsMy keep whatever they held.
    /// </summary>
    public void SetTestData(uint _id) { 
        Armor = 10;
        Attack = 2;
        CheckPoint = 1;
        Coin = 5;
        Dead = true;
        Hp = 5;
        MaxHp = 10;
        WeaponAttack = 2;
        WeaponDur = 2;
        TempAttack = 2;
        BigHeroId = 9999;
        IsBroken = true;
        Cards = new List<uint>();
        Cards.Add(_id);
        Func = null;
        Tid = 0;
    }

}
