// Test helpers: a fresh start of the game on the stand-in engine, and the player's input.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
    [ModuleInitializer]
    internal static void UseTempData()
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId));
    }

    /// <summary>A new run of the app on a clean device (clean = false keeps the saved files), main screen open.</summary>
    public static GameController NewStart(bool clean = true, string culture = "en-US")
    {
        Engine.Reset();
        if (clean && Directory.Exists(Application.persistentDataPath)) Directory.Delete(Application.persistentDataPath, true);
        Static(typeof(DataManage), "ins", null);
        ((IList)typeof(MyTimeManager).GetField("timers", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        GameController game = Scene.Build();
        Engine.Step();
        return game;
    }

    static void Static(Type type, string field, object value)
    {
        type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
    }

    public static MainFrame Main { get { return FrameManager.Instance.GetFrame<MainFrame>(); } }

    public static void Click(Component c) { Click(c.gameObject); }

    public static void Click(GameObject go)
    {
        ExecuteEvents.Execute(go, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
        Engine.Step();
    }
}
