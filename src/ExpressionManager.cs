using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using ExpressionController;
using LuaInterface;
using UnityEngine;

/// <summary>
/// Holds the expressions of ExpressionTable and plays them. Each play gets an id; its
/// BaseExpressionController advances one frame per frame, and the callback runs once all
/// its lines have ended.
/// An expression's text (ExpressionTable.m_sItem) is JSON: {"AllLine":[line, ...]}, where each
/// line {"type":"MoveLine","ID":1,"Relation":0,"ListPoints":[point, ...]} and each point
/// {"type":"MovePoint","Time":0,...} names its class in "type" and fills that class's fields.
/// </summary>
public class ExpressionManager : SingletonComponent<ExpressionManager>
{
    public bool m_isEditor = false;

    static readonly JsonSerializerOptions s_options = new JsonSerializerOptions
    {
        IncludeFields = true,
        TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { _byTypeName } },
    };

    /// <summary>
    /// A line or point is built as the subclass its "type" names (the base class if none matches).
    /// </summary>
    static void _byTypeName(JsonTypeInfo _info)
    {
        if (_info.Type != typeof(BaseLine) && _info.Type != typeof(BasePoint))
        {
            return;
        }
        _info.PolymorphismOptions = new JsonPolymorphismOptions { TypeDiscriminatorPropertyName = "type", IgnoreUnrecognizedTypeDiscriminators = true };
        foreach (Type type in _info.Type.Assembly.GetTypes())
        {
            if (type.IsSubclassOf(_info.Type))
            {
                _info.PolymorphismOptions.DerivedTypes.Add(new JsonDerivedType(type, type.Name));
            }
        }
    }

    Dictionary<string, Expression> m_dicExpression = new Dictionary<string, Expression>();
    Dictionary<int, BaseExpressionController> m_dicPlaying = new Dictionary<int, BaseExpressionController>();
    Dictionary<int, Action> m_dicFinished = new Dictionary<int, Action>();
    HashSet<int> m_queueIds = new HashSet<int>();
    bool m_isQueuePause;
    int m_lastId;

    LuaTable m_luaTable;
    /// <summary>
    /// One table reused for the events the points send to Lua.
    /// </summary>
    public LuaTable LuaTable
    {
        get
        {
            if (m_luaTable == null)
            {
                m_luaTable = (LuaTable)Singleton<LuaManager>.GetInstance().GetLuaState().DoString("return {}")[0];
            }
            return m_luaTable;
        }
    }

    /// <summary>
    /// Reads every ExpressionTable row. Before the Lua state holds the table (ProjectMain calls
    /// this in Awake) it does nothing, and the first onGet reads them.
    /// </summary>
    public void onLoad()
    {
        LuaState state = Singleton<LuaManager>.GetInstance().GetLuaState();
        if (state == null || state["ExpressionTable"] == null)
        {
            return;
        }
        ExpressionTable.Init();
        foreach (KeyValuePair<uint, ExpressionTable> item in ExpressionTable.GetAllTale())
        {
            Expression exp = JsonSerializer.Deserialize<Expression>(item.Value.m_sItem, s_options);
            exp.Id = item.Key.ToString();
            m_dicExpression[exp.Id] = exp;
        }
    }

    public Expression onGet(string _id)
    {
        if (m_dicExpression.Count == 0)
        {
            onLoad();
        }
        Expression exp;
        m_dicExpression.TryGetValue(_id, out exp);
        return exp;
    }

    /// <summary>
    /// Returns the id of the play, or -1 when there is no such expression. The last flag (false
    /// from buffs and stage entrances) is not read. Null targets (as BigHero plays) count as none.
    /// </summary>
    public int PlaySingle(string _id, uint _attacker, uint[] _targets, Dictionary<uint, CommandAttribute> _dic = null, Action _func = null, bool _isDestory = true)
    {
        Expression exp = onGet(_id);
        if (exp == null)
        {
            Log.LogXy("<color=red> expression " + _id + " not found </color>");
            return -1;
        }
        int id = ++m_lastId;
        BaseExpressionController controller = new BaseExpressionController(exp, null, null);
        m_dicPlaying[id] = controller;
        m_dicFinished[id] = _func;
        controller.Play(_attacker, _targets ?? new uint[0], _dic, _onFinished, id);
        return id;
    }

    public List<int> PlayMulti(List<string> _ids, uint _attacker, uint[] _targets, Dictionary<uint, CommandAttribute> _dic)
    {
        List<int> ids = new List<int>();
        foreach (string id in _ids)
        {
            ids.Add(PlaySingle(id, _attacker, _targets, _dic));
        }
        return ids;
    }

    /// <summary>
    /// A play of the ExpCommand queue: QueuePause and QueueReStart hold and release these.
    /// </summary>
    public int QueuePlaySingle(string _id, uint _attacker, uint[] _targets, Dictionary<uint, CommandAttribute> _dic, Action _func)
    {
        int id = PlaySingle(_id, _attacker, _targets, _dic, _func);
        if (id != -1)
        {
            m_queueIds.Add(id);
        }
        return id;
    }

    public void QueuePause()
    {
        m_isQueuePause = true;
    }

    public void QueueReStart()
    {
        m_isQueuePause = false;
    }

    /// <summary>
    /// Ends every line of the play; its callback runs on the next frame.
    /// </summary>
    public void Stop(int _id)
    {
        BaseExpressionController controller;
        if (m_dicPlaying.TryGetValue(_id, out controller))
        {
            controller.Stop();
        }
    }

    public void Stop()
    {
        foreach (BaseExpressionController controller in m_dicPlaying.Values)
        {
            controller.Stop();
        }
    }

    void Update()
    {
        foreach (KeyValuePair<int, BaseExpressionController> item in new List<KeyValuePair<int, BaseExpressionController>>(m_dicPlaying))
        {
            if (!m_isQueuePause || !m_queueIds.Contains(item.Key))
            {
                item.Value.Update(1);
            }
        }
    }

    /// <summary>
    /// When an ImmPlayNextPoint has already started the next queued command, the callback is not
    /// run again.
    /// </summary>
    void _onFinished(int _id, bool _isPlayNext)
    {
        Action func = m_dicFinished[_id];
        m_dicPlaying.Remove(_id);
        m_dicFinished.Remove(_id);
        m_queueIds.Remove(_id);
        if (func != null && !_isPlayNext)
        {
            func();
        }
    }
}
