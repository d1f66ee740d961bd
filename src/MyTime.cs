/*
 * A frame-driven countdown. Start stamps the window from Time.time and registers with
 * MyTimeManager, whose Update calls this Update every frame. Each tick advances CurTime by
 * deltaTime and runs OnUpdate while inside the window. Past EndTime the timer either calls Loop or
 * ends, and ending unregisters it. Pausing shifts EndTime by the same amount, so the window does
 * not run out.
 */
using System;
using UnityEngine;
using Util;

public class MyTime
{
    public float StartTime { get; private set; }
    public float Duration { get; private set; }
    public float EndTime { get; private set; }
    public float CurTime { get; private set; }
    public int StartCount { get; private set; }
    public int FinishCount { get; private set; }
    public bool IsStart { get; private set; }
    public bool IsPause { get; private set; }
    public bool IsLoop { get; private set; }
    public Action OnStart { get; set; }
    public Action OnUpdate { get; set; }
    public Action OnEnd { get; set; }
    public Action OnLoop { get; set; }
    public Action OnPause { get; set; }
    public Action OnContinue { get; set; }
    public Action OnCancel { get; set; }


    public float Ratio
    {
        get
        {
            if (!IsStart) return 0;
            // Fraction of the window used. Example: duration 2 with 0.5 seconds passed gives 1 -
            // 1.5/2 = 0.25.
            return 1 - (EndTime - CurTime) / Duration;
        }
    }

    public MyTime(float duration, bool loop = false)
    {
        Duration = duration;
        IsLoop = loop;
    }

    public void Start()
    {
        IsStart = true;
        StartTime = Time.time;
        CurTime = StartTime;
        EndTime = StartTime + Duration;
        MyTimeManager.AddTimer(this);
        StartCount++;
        if (OnStart != null) OnStart();
    }

    public void Update()
    {
        if (!IsStart) return;
        CurTime += Time.deltaTime;
        // While paused, CurTime and EndTime move together, so the timer does not expire but
        // OnUpdate still runs.
        if (IsPause) EndTime += Time.deltaTime;
        if (CurTime > EndTime)
        {
            if (IsLoop)
                Loop();
            else
                End();
        }
        else
        {
            if (OnUpdate != null) OnUpdate();
        }
    }

    void End()
    {
        IsStart = false;
        FinishCount++;
        if (OnEnd != null) OnEnd();
        MyTimeManager.RemoveTimer(this);
    }

    void Loop()
    {
        EndTime += Duration;
        if (OnLoop != null) OnLoop();
    }

    public void Cancel()
    {
        IsStart = false;
        if (OnCancel != null) OnCancel();
        MyTimeManager.RemoveTimer(this);
    }

    public void Reset()
    {
        // Restarts the window but, unlike Start, does not register with the manager or raise
        // StartCount.
        IsStart = true;
        IsPause = false;
        StartTime = Time.time;
        CurTime = StartTime;
        EndTime = StartTime + Duration;
    }

    public void Pause()
    {
        IsPause = true;
        if (OnPause != null) OnPause();
    }

    public void Continue()
    {
        IsPause = false;
        if (OnContinue != null) OnContinue();
    }
}
