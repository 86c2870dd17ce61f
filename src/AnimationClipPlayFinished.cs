using System;
using UnityEngine;

/// <summary>
/// Sits beside an Animator and calls Func once, when the state the Animator plays has ended.
/// </summary>
public class AnimationClipPlayFinished : MonoBehaviour
{
    Action m_func;
    public Action Func
    {
        get { return m_func; }
        set { m_func = value; }
    }

    /// <summary>
    /// Plays the state on the Animator, then calls _func when it ends.
    /// </summary>
    public void Init(string _stateName, Action _func)
    {
        GetComponent<Animator>().Play(_stateName);
        m_func = _func;
    }

    /// <summary>
    /// Calls _func when the state now playing (given by its _info) ends.
    /// </summary>
    public void Init(Action _func, AnimatorStateInfo _info)
    {
        m_func = _func;
    }

    void Update()
    {
        if (m_func == null)
        {
            return;
        }
        Animator animator = GetComponent<Animator>();
        if (animator != null && animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f)
        {
            return;
        }
        Action func = m_func;
        m_func = null;
        func();
    }
}
