/*
 * Queues expression commands and plays them one after another through ExpressionManager. Each
 * SingleCommandStruct holds an attacker id, target ids, an expression name and per-unit
 * CommandAttribute values converted from a Lua table. Play stores a finish callback and starts the
 * chain. Each finished expression calls _singleFinished, which dequeues the next command, and an
 * empty queue ends in onFinishedSingleCommand. m_isPlaying keeps Play from restarting a running
 * chain.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class SingleCommandStruct
{
    uint m_attactID;
    uint[] m_accepterID;
    string m_expName;
    Dictionary<uint, CommandAttribute> m_dic;

    public SingleCommandStruct(uint _atID, uint[] _apID, string _ExpName, LuaInterface.LuaTable _lt)
    {
        m_attactID = _atID;
        m_accepterID = _apID;
        m_expName = _ExpName;
        m_dic = new Dictionary<uint, CommandAttribute>();
        // The dictionary created on the line above is replaced by the converted one; a null table
        // gives an empty dictionary.
        m_dic = SingletonComponent<ExpCommand>.GetInstance().LuaTableToDictionary(_lt);
    }
    //编辑器用的构造函数
    public SingleCommandStruct(uint _attaker, uint[] _targets, string _expId, Dictionary<uint, CommandAttribute> _dic)
    {
        m_attactID = _attaker;
        m_accepterID = _targets;
        m_expName = _expId;
        m_dic = new Dictionary<uint, CommandAttribute>();
        // Keeps the caller's dictionary as given, so later changes by the caller show through and
        // a null _dic stays null.
        m_dic = _dic;
    }

    public uint AttactID
    {
        get { return m_attactID; }
    }

    public uint[] AccepterID
    {
        get { return m_accepterID; }
    }

    public string ExpName
    {
        get { return m_expName; }
    }

    public Dictionary<uint, CommandAttribute> Dic
    {
        get { return m_dic; }
    }
}

public class ExpCommand : SingletonComponent<ExpCommand>
{
    public Queue<SingleCommandStruct> m_queExp = new Queue<SingleCommandStruct>();
    uint m_gid;
    
    /// <summary>
    /// Set when QueuePlaySingle accepts a command; cleared in _singleFinished, on a failed start
    /// and before each dequeue.
    /// </summary>
    bool m_isPlaying;

    Action m_FinishedCallback;

    //有一个表达累，有一个表达列队，累里面存储了表达所需要的命令数据，每次将blockid，传入，可以有多个命令
    public void AddCommand(uint _atID, uint[] _apID, string _ExpName, LuaInterface.LuaTable _ltExtra = null)
    {
        m_queExp.Enqueue(new SingleCommandStruct(_atID, _apID, _ExpName, _ltExtra));
    }

    [LuaInterface.NoToLua]
    public void EditorAddCommand(uint _attaker, uint[] _targets, string _expId, Dictionary<uint, CommandAttribute> _dic)
    {
        m_queExp.Enqueue(new SingleCommandStruct(_attaker, _targets, _expId, _dic));
    }

    void Awake()
    {

    }


    public void Pause()
    {
        ExpressionManager.GetInstance().QueuePause();
    }

    public void ReStart()
    {
        ExpressionManager.GetInstance().QueueReStart();
    }

    /// <summary>
    /// Drops the pending commands and the callback but leaves the running expression alone.
    /// m_isPlaying stays set until that expression's _singleFinished arrives, so Play is ignored
    /// until then.
    /// </summary>
    public void RemoveAll()
    {
        if (m_FinishedCallback != null)
        {
            m_FinishedCallback = null;
        }
        m_queExp.Clear();
    }

    public uint Gid
    {
        get { return m_gid; }
        set { this.m_gid = value; }
    }

    /// <summary>
    /// While a chain is running, the call is ignored and its callback is discarded. With an empty
    /// queue, the callback runs at once through onFinishedSingleCommand.
    /// </summary>
    public void Play(Action callback)
    {
        if (!m_isPlaying)
        {
            this.m_FinishedCallback = callback;
            _onShowExprossion();

        }
        
    }

    /// <summary>
    /// Advances to the next command without checking m_isPlaying.
    /// </summary>
    public void PlayNext()
    {
        _onShowExprossion();
    }

    /// <summary>
    /// Plays one expression directly through ExpressionManager, bypassing the queue, m_isPlaying
    /// and the finish callback.
    /// </summary>
    public void PlaySingle(string _id, uint _attaker, uint[] _targets = null, LuaInterface.LuaTable _lt = null, Action _func = null)
    {
        Dictionary<UInt32, CommandAttribute> _dic = LuaTableToDictionary(_lt);
        ExpressionManager.GetInstance().PlaySingle(_id, _attaker, _targets, _dic, _func);
    }


    private void _onShowExprossion()
    {
        if (m_queExp.Count <= 0)
        {
            onFinishedSingleCommand();
            return;
        }
        m_isPlaying = false;
        SingleCommandStruct _ss = m_queExp.Dequeue();
        // A return of -1 means the expression did not start: that command is logged and skipped by
        // recursing to the next one, so a queue of failures drains straight to
        // onFinishedSingleCommand.
        if (ExpressionManager.GetInstance().QueuePlaySingle(_ss.ExpName, _ss.AttactID, _ss.AccepterID, _ss.Dic, _singleFinished) != -1)
            m_isPlaying = true;
        else
        {
            Log.LogXy("                          play failed " + _ss.ExpName);
            m_isPlaying = false;
            _onShowExprossion();
        }
    }

    void _singleFinished()
    {
        m_isPlaying = false;
        Log.LogXy(" -------------------- " + Time.timeSinceLevelLoad);
        _onShowExprossion();
    }

    /// <summary>
    /// Keeps a copy of the callback before invoking it. If the callback installs a new one, for
    /// example by calling Play, the new one is not cleared afterwards.
    /// </summary>
    public void onFinishedSingleCommand()
    {
        Action _func = m_FinishedCallback;
        if (m_FinishedCallback != null)
        {
            m_FinishedCallback();
            if (m_FinishedCallback == _func)
            {
                m_FinishedCallback = null;
            }
        }
        m_queExp.Clear();
    }
    public void onStop()
    {
        ExpressionManager.GetInstance().Stop();
    }

    /// <summary>
    /// Converts a Lua table keyed by unit id into CommandAttribute values, one per entry, with
    /// zero, false, null or Vector3.zero for missing fields; a null table yields an empty
    /// dictionary.
    /// </summary>
    public Dictionary<uint, CommandAttribute> LuaTableToDictionary(LuaInterface.LuaTable _lt)
    {
        //数据列表
        Dictionary<uint, CommandAttribute> _dic = new Dictionary<uint, CommandAttribute>();
        if (_lt != null)
        {
            LuaInterface.LuaDictTable lt_dic = _lt.ToDictTable();
            LuaInterface.LuaTable item = null;
            foreach (DictionaryEntry ds in lt_dic)
            {
                item = (LuaInterface.LuaTable)ds.Value;
                CommandAttribute _att = new CommandAttribute();
                _att.CheckPoint = Convert.ToInt32(item["m_CheckPoint"] == null ? 0 : item["m_CheckPoint"]);
                _att.MaxHp = Convert.ToInt32(item["m_MaxHP"] == null ? 0 : item["m_MaxHP"]);
                _att.Hp = Convert.ToInt32(item["m_CurHP"] == null ? 0 : item["m_CurHP"]);
                _att.Attack = Convert.ToInt32(item["m_Attack"] == null ? 0 : item["m_Attack"]);
                _att.TempAttack = Convert.ToInt32(item["m_TempAttack"] == null ? 0 : item["m_TempAttack"]);
                _att.WeaponAttack = Convert.ToInt32(item["m_WeaponAttack"] == null ? 0 : item["m_WeaponAttack"]);
                _att.WeaponDur = Convert.ToInt32(item["m_WeaponDur"] == null ? 0 : item["m_WeaponDur"]);
                _att.Armor = Convert.ToInt32(item["m_Armor"] == null ? 0 : item["m_Armor"]);
                _att.Coin = Convert.ToInt32(item["m_Coin"] == null ? 0 : item["m_Coin"]);
                _att.Dead = Convert.ToBoolean(item["m_Dead"] == null ? false : item["m_Dead"]);
                _att.IsBroken = Convert.ToBoolean(item["m_isBroken"] == null ? false : item["m_isBroken"]);
                _att.IsShowExpression = Convert.ToBoolean(item["m_isShowExpression"] == null ? false : item["m_isShowExpression"]);
                _att.BigHeroId = Convert.ToUInt32(item["m_bigHeroId"] == null ? 0 : item["m_bigHeroId"]);
                _att.PrefabName = Convert.ToString(item["m_prefabName"] == null ? 0 : item["m_prefabName"]);

                // These fields are cast instead of converted, so each Lua value must already have
                // the target type, or the cast throws InvalidCastException.
                _att.Func = item["m_effctLoadFinished"] == null ? null : (LCCB)item["m_effctLoadFinished"];
                _att.MoveFrom = item["m_moveFrom"] == null ? Vector3.zero : (Vector3)item["m_moveFrom"];
                _att.MoveTo = item["m_moveTo"] == null ? Vector3.zero : (Vector3)item["m_moveTo"];
                _att.TsParent = item["m_tsParent"] == null ? null : (Transform)item["m_tsParent"];
                _att.IsMy = item["m_isMy"] == null ? false : (bool)item["m_isMy"];
                _att.Tid = item["m_tid"] == null ? 0 : Convert.ToUInt32(item["m_tid"]);


                // Cards stays null when m_Cards is absent; otherwise each card value is converted
                // to uint in the order the dict table enumerates them.
                LuaInterface.LuaDictTable lt_dicCard = null;
                if (item["m_Cards"] != null)
                {
                    _att.Cards = new List<uint>();
                    lt_dicCard = ((LuaInterface.LuaTable)item["m_Cards"]).ToDictTable();
                    foreach (DictionaryEntry dcard in lt_dicCard)
                    {
                        _att.Cards.Add(Convert.ToUInt32(dcard.Value));
                    }
                    lt_dicCard.Dispose();
                }
                // Keys are converted to uint; Dictionary.Add throws if two keys convert to the
                // same id.
                _dic.Add(Convert.ToUInt32(ds.Key), _att);
            }
            // The input table is disposed here, so callers must not use _lt after passing it in.
            _lt.Dispose();
            lt_dic.Dispose();
            if (item != null)
            {
                item.Dispose();
            }
        }
        return _dic;
    }
}
