using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Calls back after a time in game time; the timers belong to the scene.
/// </summary>
public class TimerUtil : MonoBehaviour
{
    private static TimerUtil m_instance;
    private readonly List<KeyValuePair<float, Action>> m_timers = new List<KeyValuePair<float, Action>>();

    public static void In(float seconds, Action callback)
    {
        if (m_instance == null)
        {
            m_instance = new GameObject("TimerUtil").AddComponent<TimerUtil>();
        }
        m_instance.m_timers.Add(new KeyValuePair<float, Action>(Time.time + seconds, callback));
    }

    void Update()
    {
        List<KeyValuePair<float, Action>> due = m_timers.FindAll(t => t.Key <= Time.time);
        m_timers.RemoveAll(due.Contains);
        due.ForEach(t => t.Value());
    }
}
