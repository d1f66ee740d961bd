/*
 * Ticks every registered MyTime once per frame; it iterates a copy, so timers that end and
 * unregister mid-loop do not break the iteration.
 */
using System.Collections.Generic;
using UnityEngine;
using Util;

public class MyTimeManager : MonoBehaviour
{

    static List<MyTime> timers = new List<MyTime>();

    public static void AddTimer(MyTime timer)
    {
        timers.Add(timer);
    }

    public static void RemoveTimer(MyTime timer)
    {
        timers.Remove(timer);
    }

    void Update()
    {
        foreach (var item in timers.ToArray())
        {
            item.Update();
        }
    }
}
