/*
 * The start plays the part of the game's Unity scene: it creates the scene's root objects and the
 * main screen prefab with the objects that MainFrame and MainSelectPanel bind, then runs frames.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scene
{
    static GameObject prefabs;

    /// <summary>The scene's root objects: camera, canvas with FrameManager, event system, game controller.</summary>
    public static GameController Build()
    {
        Camera camera = new GameObject("Main Camera").AddComponent<Camera>();
        GameObject canvasObject = new GameObject("Canvas");
        Canvas canvas = canvasObject.AddComponent<Canvas>();
        canvas.worldCamera = camera;
        canvasObject.AddComponent<CanvasScaler>().referenceResolution = new Vector2(1920, 1080);
        FrameManager frames = canvasObject.AddComponent<FrameManager>();
        frames.mainCamera = camera;
        frames.canvas = canvas;
        new GameObject("EventSystem").AddComponent<EventSystem>();
        GameObject game = new GameObject("GameController");
        game.AddComponent<GoogleMobileAdsMgr>();
        game.AddComponent<UnityAdsMgr>();
        game.AddComponent<MyTimeManager>();
        GameController controller = game.AddComponent<GameController>();
        controller.androidName = new List<string> { "com.example.game1", "com.example.game2" };
        prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        RegisterMainFrame();
        return controller;
    }

    /// <summary>A prefab root, kept inactive out of the scene and loadable at path.</summary>
    public static GameObject Prefab(string path)
    {
        GameObject root = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
        root.transform.SetParent(prefabs.transform, false);
        Resources.Register(path, root);
        return root;
    }

    /// <summary>A child object holding a T.</summary>
    public static T Child<T>(GameObject parent, string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go.AddComponent<T>();
    }

    static void RegisterMainFrame()
    {
        GameObject root = Prefab("Frames/MainFrame");
        MainFrame main = root.AddComponent<MainFrame>();
        main.audioBtn = Child<Toggle>(root, "AudioBtn");
        main.title = Child<Image>(root, "Title");
        main.startBtn = Child<Image>(root, "StartBtn");
        main.dianZanBtn = Child<Image>(root, "DianZanBtn").gameObject;
        main.openingBtn = Child<Image>(root, "OpeningBtn").gameObject;
        main.moergameBtn = Child<Image>(root, "MoreGameBtn").gameObject;
        MainSelectPanel panel = Child<MainSelectPanel>(root, "SelectPanel");
        panel.levelIcon = Child<Image>(panel.gameObject, "LevelIcon");
        panel.backMainBtn = Child<Image>(panel.gameObject, "BackBtn").gameObject;
        panel.Content = Child<Transform>(panel.gameObject, "Content");
        MainSelectItem item = Child<MainSelectItem>(panel.gameObject, "Item");
        item.gameObject.AddComponent<Image>();
        item.select = Child<Image>(item.gameObject, "Select").gameObject;
        item.lv = Child<Text>(item.gameObject, "Lv");
        item.select_lv = Child<Text>(item.select, "SelectLv");
        item.gameObject.SetActive(false);
        panel.prefab = item;
        main.selectPanel = panel;
    }
}
