/*
 * Calls every registered action each frame in registration order. Actions cannot be removed, and
 * an action must not call AddUpdateEvent during the loop, because changing the list
 * mid-enumeration throws.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// ReSharper disable once CheckNamespace
public class FKLuaLooper : UnityEngine.MonoBehaviour
{
    private readonly List<Action> m_UpdateEvents = new List<Action>();

    private void Update()
    {
        foreach (var updateEvent in m_UpdateEvents)
        {
            updateEvent();
        }
    }

    private void LateUpdate()
    {
    }

    private void FixedUpdate()
    {
    }

    public void AddUpdateEvent(Action action)
    {
        m_UpdateEvents.Add(action);
    }
}
