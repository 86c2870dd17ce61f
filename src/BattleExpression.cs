/*
 * Play stores a result callback and a command list, then activates the object; on the next Update
 * it reports eFailed through the callback and deactivates itself, so each Play produces one
 * callback.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleExpression : SingletonComponent<BattleExpression>
{
    public delegate void DelegateMethod(ExpressionType et);
    DelegateMethod m_Fun = null;

    List<BattleCommond> m_listCommond = null;
    public void Play(List<BattleCommond> lc, DelegateMethod cbFun)
    {
        m_Fun = cbFun;
        m_listCommond = lc;
        this.gameObject.SetActive(true);
    }
    void Update()
    {        
        m_Fun(ExpressionType.eFailed);
        this.gameObject.SetActive(false);
    }
}
