using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game state machine: one registered state per key, a change leaves the current state and enters the new one.
/// </summary>
public class StateManager : Singleton<StateManager>
{
    private Dictionary<EGameState, BaseState> m_dicState = new Dictionary<EGameState, BaseState>();
    private BaseState m_curState = null;

    public void RegistState(BaseState state)
    {
        m_dicState[state.m_iKey] = state;
    }

    public void ChangeToState(EGameState key)
    {
        if (m_curState != null)
        {
            m_curState.Out();
        }
        m_curState = m_dicState[key];
        m_curState.In();
    }

    public BaseState GetCurState()
    {
        return m_curState;
    }

    public void Update()
    {
        if (m_curState != null)
        {
            m_curState.Update(Time.deltaTime);
        }
    }
}
