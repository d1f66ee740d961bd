using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Util;
using Xunit;
using static Game;

public class ComponentsTests
{
    /// <summary>
    /// Every component is created under the canvas of FrameManager's instance, so NewStart must
    /// have built the scene first.
    /// </summary>
    static T Make<T>(string name) where T : Component { return Scene.Child<T>(FrameManager.Instance.canvas.gameObject, name); }

    /// <summary>
    /// Sends one pointer event of type T to go; position is the only data set on the event, and it
    /// defaults to the origin.
    /// </summary>
    static void Send<T>(GameObject go, ExecuteEvents.EventFunction<T> handler, Vector2 position = default) where T : IEventSystemHandler
    {
        ExecuteEvents.Execute(go, new PointerEventData(EventSystem.current) { position = position }, handler);
    }

    [Fact]
    public void UIEventListenerForwardsPointerEventsAndGatesClicksOnInput()
    {
        NewStart();
        GameObject go = Make<Image>("Btn").gameObject;
        UIEventListener listener = UIEventListener.Get(go, AudioSoundType.goods_get);
        Assert.Same(listener, UIEventListener.Get(go));
        Assert.Equal(AudioSoundType.goods_get, listener.m_AudioType);
        string log = "";
        listener.onClick = () => log += "click ";
        listener.onClickGo = g => log += "go ";
        listener.onDown = (g, d) => log += "down ";
        listener.onUp = d => log += "up ";
        listener.onEnter = d => log += "enter ";
        listener.onExit = g => log += "exit ";
        listener.onDragStart = (g, d) => log += "start ";
        listener.onDrag = (g, d) => log += "drag ";
        listener.onDragEnd = (g, d) => log += "end ";
        listener.onLongPress = g => log += "long ";
        GameController.Instance.isInput = false;
        Click(go);
        // With input off, the click leaves every handler silent, including onClick and onClickGo.
        Assert.Equal("", log);
        GameController.Instance.isInput = true;
        // With input on, the one click fires both onClick and onClickGo and starts the listener's
        // sound.
        Click(go);
        Assert.True(AudioManager.Instance.IsSoundPlaying);
        Send(go, ExecuteEvents.pointerEnterHandler);
        Send(go, ExecuteEvents.pointerDownHandler);
        // The expected log puts a single long press after both downs, so holding the first press
        // for 0.9 seconds reports none; the later runs of 0.2 and 1.1 seconds let exactly one
        // through.
        Engine.Run(0.9f);
        Send(go, ExecuteEvents.pointerDownHandler);
        Engine.Run(0.2f);
        Engine.Run(1.1f);
        Send(go, ExecuteEvents.pointerUpHandler);
        Send(go, ExecuteEvents.pointerExitHandler);
        Send(go, ExecuteEvents.beginDragHandler);
        Send(go, ExecuteEvents.dragHandler);
        Send(go, ExecuteEvents.endDragHandler);
        // Each pointer and drag event reaches only its own handler, in the order it was sent.
        Assert.Equal("click go enter down down long up exit start drag end ", log);
    }

    [Fact]
    public void ButtonsFadeSwapAndSlide()
    {
        NewStart();
        CanvasButton canvas = Make<CanvasButton>("Canvas");
        bool? value = null;
        canvas.onValueChange = v => value = v;
        SwapButton swap = Make<SwapButton>("Swap");
        swap.img = swap.gameObject.AddComponent<Image>();
        swap.spriteList = new List<Sprite> { new Sprite { name = "a" }, new Sprite { name = "b" }, new Sprite { name = "c" } };
        int lastShown = 0;
        swap.call = () => lastShown++;
        PointButton point = Make<PointButton>("Point");
        point.targetPos = new Vector3(0, 100);
        int ends = 0;
        point.endAction = () => ends++;
        Engine.Step();
        // After one frame the CanvasButton's CanvasGroup is fully transparent; a click makes it
        // opaque, reports true through onValueChange and makes the group non-interactive.
        Assert.Equal(0f, canvas.GetComponent<CanvasGroup>().alpha);
        Click(canvas);
        Assert.Equal(1f, canvas.GetComponent<CanvasGroup>().alpha);
        Assert.True(value.Value && !canvas.GetComponent<CanvasGroup>().interactable);
        // Without loop, three clicks over three sprites end on "c" and run call once; once loop is
        // set, the next click goes back to "a".
        for (int i = 0; i < 3; i++) Click(swap);
        Assert.Equal("c", swap.img.sprite.name);
        Assert.Equal(1, lastShown);
        swap.loop = true;
        Click(swap);
        Assert.Equal("a", swap.img.sprite.name);
        // SetValue(true) on its own runs no endAction.
        point.SetValue(true);
        Assert.Equal(0, ends);
        // Two clicks and 0.2 seconds leave the button at the origin with endAction run once; after
        // a third click it settles at the origin again.
        Click(point);
        Click(point);
        Engine.Run(0.2f);
        Assert.Equal(Vector3.zero, point.transform.localPosition);
        Assert.Equal(1, ends);
        Click(point);
        Engine.Run(0.2f);
        Assert.Equal(Vector3.zero, point.transform.localPosition);
    }

    [Fact]
    public void TabsShowTheirPagesThroughTheirGroup()
    {
        NewStart();
        TabPageGroup group = Make<TabPageGroup>("Group");
        Tab first = Make<Tab>("First"), second = Make<Tab>("Second");
        foreach (Tab tab in new[] { first, second })
        {
            tab.tabPageGroup = group;
            tab.targetPage = Make<Image>(tab.name + "Page").gameObject;
            tab.selectBackground = Make<Image>(tab.name + "Bg").gameObject;
        }
        // isOn is set before the first frame, so the group starts with the first tab's page shown
        // and the second tab's page and background hidden.
        first.isOn = true;
        Engine.Step();
        Assert.True(first.targetPage.activeSelf && !second.targetPage.activeSelf && !second.selectBackground.activeSelf);
        // Clicking a tab moves page, background and isOn over to it and off the other tab, and
        // records it as the group's currentSelectTab.
        Click(second);
        Assert.True(second.targetPage.activeSelf && second.selectBackground.activeSelf && second.isOn);
        Assert.False(first.targetPage.activeSelf || first.selectBackground.activeSelf || first.isOn);
        Assert.Same(second, group.currentSelectTab);
    }

    [Fact]
    public void SlideReportsItsDirectionAndMoveMapLoopsBackToItsStart()
    {
        NewStart();
        SlideOrientationUnits slide = Make<SlideOrientationUnits>("Slide");
        var seen = new List<SlideOrientationUnits.SliderVector>();
        slide.Init(v => seen.Add(v));
        // Each drag starts at the origin and ends at one point: the mostly horizontal (50, 10)
        // reads as right, (-50, 0) as left, (0, 50) as up and (0, -50) as down, while the
        // half-unit move (0.5, 0) gives none.
        foreach (var end in new[] { new Vector2(50, 10), new Vector2(-50, 0), new Vector2(0, 50), new Vector2(0, -50), new Vector2(0.5f, 0) })
        {
            Send(slide.gameObject, ExecuteEvents.beginDragHandler, Vector2.zero);
            Send(slide.gameObject, ExecuteEvents.endDragHandler, end);
        }
        // After Close, an end-drag reports nothing, so seen keeps exactly five entries.
        slide.Close();
        Send(slide.gameObject, ExecuteEvents.endDragHandler, Vector2.zero);
        Assert.Equal(new[] { SlideOrientationUnits.SliderVector.right, SlideOrientationUnits.SliderVector.left, SlideOrientationUnits.SliderVector.up, SlideOrientationUnits.SliderVector.down, SlideOrientationUnits.SliderVector.none }, seen);
        MoveMap map = Make<MoveMap>("Map");
        // At speed 100 toward x = -50, 0.3 seconds covers about 30 units, so x should land near
        // -30.
        map.speed = 100;
        map.endPos = new Vector3(-50, 0);
        map.loop = false;
        int ends = 0;
        map.endCallBack = () => ends++;
        Engine.Run(0.3f);
        Assert.InRange(map.transform.localPosition.x, -35, -25);
        // Another 0.5 seconds covers the remaining distance to the end: endCallBack runs once,
        // playing stops, and with loop off the map sits back at the origin.
        Engine.Run(0.5f);
        Assert.Equal(1, ends);
        Assert.False(map.isPlaying);
        Assert.Equal(Vector3.zero, map.transform.localPosition);
    }

    [Fact]
    public void UIPolygonTakesHitsOnlyInsideItsPolygon()
    {
        NewStart();
        UIPolygon polygon = Make<UIPolygon>("Polygon");
        ((RectTransform)polygon.transform).sizeDelta = new Vector2(200, 200);
        // The three points make a right triangle with legs of 100 along both axes, so it covers
        // the points whose x and y are non-negative and sum to at most 100.
        polygon.GetComponent<PolygonCollider2D>().points = new[] { Vector2.zero, new Vector2(100, 0), new Vector2(0, 100) };
        polygon.tag = "Effects";
        // A press at (970, 550) finds the polygon's tag under the pointer; a press at (1040, 620),
        // 70 further along each axis, does not.
        Input.Press(new Vector2(970, 550));
        Assert.Equal("Effects", InputUtils.PointerUITag());
        Input.Press(new Vector2(1040, 620));
        Assert.NotEqual("Effects", InputUtils.PointerUITag());
        // Called directly with (10, 10) and no camera, the check passes.
        Assert.True(polygon.IsRaycastLocationValid(new Vector2(10, 10), null));
    }

    [Fact]
    public void MyAnimEventHandlesItsClipsEvents()
    {
        NewStart();
        MyAnimEvent anim = Make<MyAnimEvent>("Anim");
        anim.startGameObject = Make<Image>("Start").gameObject;
        anim.myAnimEndState = MyAnimEvent.MyAnimEndState.hide;
        string log = "";
        anim.onWinEvent = () => log += "win ";
        anim.onLoseEvent = () => log += "lose ";
        anim.onEndPlayEvent = () => log += anim.gameObject.activeSelf ? "shown " : "hidden ";
        anim.needLoopSoundList.Add(AudioSoundType.goods_get);
        // StartPlayEvent blocks input and hides startGameObject; StartPlay with 1 turns input back
        // on.
        Event(anim, "StartPlayEvent");
        Assert.False(GameController.Instance.isInput || anim.startGameObject.activeSelf);
        anim.SendMessage("StartPlay", 1);
        Assert.True(GameController.Instance.isInput);
        // goods_get is in needLoopSoundList, so PlayAnimSound plays it on a looping AudioSource
        // under AudioManager's AudioParent, and StopAnimSound stops it.
        anim.SendMessage("PlayAnimSound", AudioSoundType.goods_get);
        AudioSource looping = AudioManager.Instance.transform.Find("AudioParent/goods_get").GetComponent<AudioSource>();
        Assert.True(looping.loop && looping.isPlaying);
        anim.SendMessage("StopAnimSound", AudioSoundType.goods_get);
        Assert.False(looping.isPlaying);
        Event(anim, "WinEvent");
        Event(anim, "LoseEvent");
        GameController.Instance.isInput = false;
        // The default EndPlayEvent restores input, and with the hide end state the object is
        // already inactive when onEndPlayEvent runs.
        Event(anim);
        Assert.True(GameController.Instance.isInput);
        Assert.Equal("win lose hidden ", log);
    }

    [Fact]
    public void ArrayHelperFindsSortsAndPicks()
    {
        int[] numbers = { 3, 1, 2, 1 };
        // Find gives the first match, 2; FindAll gives null, not an empty array, when nothing
        // matches.
        Assert.Equal(2, ArrayHelper.Find(numbers, n => n % 2 == 0));
        Assert.Equal(new[] { 1, 1 }, ArrayHelper.FindAll(numbers, n => n == 1));
        Assert.Null(ArrayHelper.FindAll(numbers, n => n > 5));
        Assert.Equal(3, ArrayHelper.Max(numbers, n => n));
        // Min returns the element with the least key, not the key: |1 - 1| = 0 picks 1.
        Assert.Equal(1, ArrayHelper.Min(numbers, n => Math.Abs(n - 1)));
        Assert.Equal(new[] { "3", "1", "2", "1" }, ArrayHelper.Select(numbers, n => n.ToString()));
        // OrderBy and OrderByDescending sort the array in place.
        ArrayHelper.OrderBy(numbers, n => n);
        Assert.Equal(new[] { 1, 1, 2, 3 }, numbers);
        ArrayHelper.OrderByDescending(numbers, n => n);
        Assert.Equal(new[] { 3, 2, 1, 1 }, numbers);
    }

    /// <summary>
    /// Implements both listener interfaces so one object can join Listeners0 and
    /// Listeners1&lt;int&gt;, logging each call it gets.
    /// </summary>
    class Listener : IListener, IListener<int>
    {
        public string log = "";
        public void Fire() { log += "fire "; }
        public void Fire(int t) { log += t + " "; }
    }

    [Fact]
    public void DelegationListsAddOnceAndFireInOrderWhileHandlersRemoveThemselves()
    {
        string log = "";
        var actions = new ParamActions();
        Action first = null, second = () => log += "second ";
        // first removes itself while the list fires, and second, added twice, is held once: the
        // first Fire logs first and second, the second Fire only second.
        first = () => { log += "first "; actions.Rmv(first); };
        actions.Add(first);
        actions.Add(second);
        actions.Add(second);
        actions.Fire();
        actions.Fire();
        Assert.Equal("first second second ", log);
        var funcs = new Param1Funcs<int>();
        funcs.Add(n => { log += "a"; return n > 0; });
        funcs.Add(n => { log += "b"; return true; });
        // Fire stops at the first func that returns true: Fire(1) runs only a, while Fire(0) gets
        // false from a and goes on to b, so the log ends "aab".
        Assert.True(funcs.Fire(1));
        Assert.True(funcs.Fire(0));
        Assert.EndsWith("aab", log);
        var pairs = new Param2Actions<int, string>();
        pairs.Add((n, s) => log = n + s);
        pairs.Fire(2, "x");
        Assert.Equal("2x", log);
        var listener = new Listener();
        var set = new ListenerSet<Listener>();
        set.Add(listener);
        // Adding the same listener twice keeps one entry in m_delegators, and one Rmv empties the
        // set.
        set.Add(listener);
        Assert.Single(set.m_delegators);
        set.Rmv(listener);
        Assert.True(set.IsEmpty());
        var other = new Listener();
        var zero = new Listeners0();
        zero.Add(listener);
        zero.Add(other);
        zero.Add(listener);
        // listener, added twice, fires once per Fire; other fires only in the first Fire, before
        // it is removed.
        zero.Fire();
        zero.Rmv(other);
        zero.Fire();
        Assert.Equal("fire ", other.log);
        var one = new Listeners1<int>();
        one.Add(listener);
        one.Fire(7);
        // The log holds listener's two calls from Listeners0, then 7 from Listeners1.
        Assert.Equal("fire fire 7 ", listener.log);
        int count = 0;
        // Only second remains after first removed itself, so Foreach visits one action before
        // Clear empties the list.
        actions.Foreach(a => count++);
        actions.Clear();
        Assert.Equal(1, count);
        Assert.True(actions.IsEmpty());
    }
}
