/*
 * Calls an action once after a delay, timed by MyTime. remove stops the pending calls of an
 * action, RemoveAll stops every pending call but those added with keep.
 */
using System;
using System.Collections.Generic;

public static class SetTimeout
{
    class Call
    {
        public Action action;
        public MyTime timer;
        public bool keep;
    }

    static readonly List<Call> calls = new List<Call>();

    public static void add(float delay, Action action, bool keep = false)
    {
        Call call = new Call { action = action, timer = new MyTime(delay), keep = keep };
        call.timer.OnEnd = () =>
        {
            calls.Remove(call);
            action();
        };
        calls.Add(call);
        call.timer.Start();
    }

    public static void remove(Action action)
    {
        calls.FindAll(p => p.action == action).ForEach(Stop);
    }

    public static void RemoveAll()
    {
        calls.FindAll(p => !p.keep).ForEach(Stop);
    }

    static void Stop(Call call)
    {
        call.timer.Cancel();
        calls.Remove(call);
    }
}
