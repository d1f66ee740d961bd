// Test helpers: a fresh start of the game on the stand-in engine, the prefabs the game loads built
// from the fields their scripts bind, and the player's input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
    [ModuleInitializer]
    internal static void UseTempData()
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId));
    }

    /// <summary>A new run of the app (clean: on a new device), main screen open, the game's prefabs registered.</summary>
    public static GameController NewStart(bool clean = true, string culture = "en-US")
    {
        Engine.Reset();
        if (clean && Directory.Exists(Application.persistentDataPath)) Directory.Delete(Application.persistentDataPath, true);
        typeof(DataManage).GetField("ins", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        ((IList)typeof(MyTimeManager).GetField("timers", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        GameController game = Scene.Build();
        MenuFrame menu = Prefab<MenuFrame>("Frames/MenuFrame");
        menu.prefab.goods.initScale = Vector3.one;
        menu.trueBtn.transform.SetParent(menu.getGoodsPanel.transform);
        foreach (var node in new[] { typeof(OverNode), typeof(MenuNode), typeof(GuideNode), typeof(GetHintNode), typeof(HintNode), typeof(BeginNode), typeof(TipNode) })
            Prefab(node, "Nodes/" + node.Name);
        HintNode hint = Prefab<HintNode>("Nodes/HintNode");
        hint.scrollRect.content = Scene.Child<RectTransform>(hint.gameObject, "Content");
        hint.hintItems.ForEach(p => p.gameObject.SetActive(false));
        Engine.Step();
        return game;
    }

    public static T Prefab<T>(string path) where T : Component { return (T)Prefab(typeof(T), path); }

    /// <summary>A prefab at path whose root holds type, with an object for each field the script binds.</summary>
    public static Component Prefab(Type type, string path)
    {
        GameObject loaded = Resources.Load<GameObject>(path);
        if (loaded) return loaded.GetComponent(type);
        Component com = Scene.Prefab(path).AddComponent(type);
        Fill(com, 0);
        return com;
    }

    static void Fill(Component com, int depth)
    {
        foreach (FieldInfo f in com.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.DeclaringType.Assembly != typeof(GameController).Assembly || f.DeclaringType == typeof(LevelFrame)) continue;
            Type t = f.FieldType;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Bindable(t.GetGenericArguments()[0]))
            {
                var list = (IList)Activator.CreateInstance(t);
                GameObject holder = Scene.Child<Transform>(com.gameObject, f.Name).gameObject;
                for (int i = 0; i < 7; i++) list.Add(Make(holder, i.ToString(), t.GetGenericArguments()[0], depth));
                f.SetValue(com, list);
            }
            else if (f.GetValue(com) == null && Bindable(t)) f.SetValue(com, Make(com.gameObject, f.Name, t, depth));
        }
    }

    static bool Bindable(Type t) { return t == typeof(Sprite) || t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t); }

    static object Make(GameObject parent, string name, Type t, int depth)
    {
        if (t == typeof(Sprite)) return new Sprite { name = name };
        GameObject go = Scene.Child<Transform>(parent, name).gameObject;
        if (!typeof(Graphic).IsAssignableFrom(t)) go.AddComponent<Image>();
        go.AddComponent<Animator>();
        go.AddComponent<CanvasGroup>();
        go.AddComponent<BoxCollider2D>();
        if (t == typeof(GameObject)) return go;
        Component com = go.AddComponent(t);
        if (com is MyAnimEvent) go.SetActive(false);
        if (com is CommonAnimation anim)
        {
            anim.alpha = anim.size = true;
            anim.alphaList.AddRange(new[] { 0f, 1f });
            anim.sizeList.AddRange(new[] { Vector2.zero, new Vector2(100, 100) });
        }
        if (t.Assembly == typeof(GameController).Assembly && depth < 3) Fill(com, depth + 1);
        return com;
    }

    /// <summary>Opens level n as the game does, from a prefab built from the level's fields; setup changes the prefab first.</summary>
    public static T Level<T>(Action<T> setup = null, float backWidth = 1920) where T : LevelFrame
    {
        Frame frame = FrameManager.Instance.OpenFrame(LevelPrefab(setup, backWidth).name, true);
        Engine.Step();
        return (T)frame;
    }

    /// <summary>Registers level T's prefab at Frames/Levels/Lv_n, built from its fields; setup changes it.</summary>
    public static T LevelPrefab<T>(Action<T> setup = null, float backWidth = 1920) where T : LevelFrame
    {
        string path = "Frames/Levels/" + UtilPath.frameLv + typeof(T).Name.Substring(3);
        T prefab = Resources.Load<GameObject>(path) ? Resources.Load<GameObject>(path).GetComponent<T>() : null;
        if (prefab == null)
        {
            prefab = Prefab<T>(path);
            Scene.Child<RectTransform>(prefab.gameObject, "Back").sizeDelta = new Vector2(backWidth, 1080);
            Scene.Child<Image>(prefab.gameObject, "Mask");
        }
        setup?.Invoke(prefab);
        return prefab;
    }

    public static MainFrame Main { get { return FrameManager.Instance.GetFrame<MainFrame>(); } }

    public static T Node<T>() where T : Component { return FrameManager.Instance.GetComponentInChildren<T>(); }

    public static void Click(Component c) { Click(c.gameObject); }

    public static void Click(GameObject go)
    {
        ExecuteEvents.Execute(go, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
        Engine.Step();
    }

    /// <summary>Clicks the goods object, then the get panel's confirm.</summary>
    public static void Take(GameObject goods)
    {
        Click(goods);
        Click(MenuFrame.Instance.trueBtn);
    }

    /// <summary>Drags the held goods up and releases it over target (made in the level if absent), or over nothing.</summary>
    public static void Use(string goods, string target = null)
    {
        MenuGoodsItem item = null;
        foreach (Transform slot in MenuFrame.Instance.grid)
            if (slot.gameObject.activeSelf && slot.GetComponent<MenuGoodsItem>().GoodsData?.IconID == goods) item = slot.GetComponent<MenuGoodsItem>();
        Assert.NotNull(item);
        var data = new PointerEventData(EventSystem.current) { position = new Vector2(960, 700) };
        ExecuteEvents.Execute(item.gameObject, data, ExecuteEvents.beginDragHandler);
        ExecuteEvents.Execute(item.gameObject, data, ExecuteEvents.dragHandler);
        ExecuteEvents.Execute(item.gameObject, data, ExecuteEvents.dragHandler);
        if (target != null)
        {
            Transform zone = Find(FrameManager.Instance.CurrentFrame.transform, target) ?? Scene.Child<Image>(FrameManager.Instance.CurrentFrame.gameObject, target).transform;
            item.goods.SendMessage("OnTriggerEnter2D", zone.GetComponent<Collider2D>() ?? zone.gameObject.AddComponent<BoxCollider2D>());
        }
        ExecuteEvents.Execute(item.gameObject, data, ExecuteEvents.endDragHandler);
        Engine.Step();
    }

    public static Transform Find(Transform root, string name)
    {
        if (root.name == name) return root;
        foreach (Transform child in root)
            if (Find(child, name) is Transform found) return found;
        return null;
    }

    /// <summary>Delivers an animation event, as the object's clip would.</summary>
    public static void Event(Component anim, string name = "EndPlayEvent")
    {
        anim.SendMessage(name);
        Engine.Step();
    }

    /// <summary>Takes the remote, uses it on the TV screen and ends the TV's animation: a pass.</summary>
    public static void PassOnTv(MyAnimEvent tv, GameObject remote)
    {
        Take(remote);
        PassOnTv(tv, remote.name);
    }

    /// <summary>Uses the held remote on the TV screen and ends the TV's animation: a pass.</summary>
    public static void PassOnTv(MyAnimEvent tv, string remote)
    {
        Use(remote, "sw_pm");
        Event(tv);
        Assert.Equal("sw_cg", Result(true));
    }

    /// <summary>Opens level T, plays it with play and asserts that it fails with the image.</summary>
    public static void Fails<T>(string image, Action<T> play) where T : LevelFrame
    {
        play(Level<T>());
        Assert.Equal(image, Result(false));
    }

    /// <summary>Waits out the result delay and the result animation and gives the result image's name, asserting a pass or a fail.</summary>
    public static string Result(bool pass)
    {
        Engine.Run(1.7f);
        OverNode over = Node<OverNode>();
        Assert.NotNull(over);
        Assert.Equal(pass ? "btn_clear" : "btn_gameover", over.anim.GetComponent<Image>().sprite.name);
        Assert.Equal(pass ? 2 : 1, DataManage.Instance.GetBarrierData().unlockLevel);
        return over.icon.sprite.name;
    }
}
