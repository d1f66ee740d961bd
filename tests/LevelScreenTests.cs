/*
 * Plays LV_12 and its neighbours through the menu frame the game lays over a level. The tests
 * cover panning a wide background between stops, the level number and hint icon, and picking,
 * combining and dropping goods. They also cover the pass and fail screens with their retry, home
 * and next buttons. Each test starts fresh, opens the level from a prefab built by Game.Level and
 * reads results from the saved config files, OverNode and MenuFrame.Instance.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class LevelScreenTests
{
    [Fact]
    public void WideBackPansThroughFourStopsWithTheMoveButtons()
    {
        Game.NewStart();
        // A 2400-wide back gives four stops, 1128, 375, -375 and -1128, and starts at the first,
        // so only the right button shows.
        LV_12 lv = Game.Level<LV_12>(null, 2400);
        MenuMovePanel move = MenuFrame.Instance.moveBtnPanel;
        Assert.Equal(new[] { 1128f, 375f, -375f, -1128f }, lv.moveList.ToArray());
        Assert.True(move.gameObject.activeSelf);
        Assert.False(move.leftBtn.activeSelf);
        bool moved = false;
        lv.moveAction = () => moved = true;
        Game.Click(move.rightBtn);
        Engine.Run(0.2f);
        Transform back = lv.transform.Find("Back");
        Assert.Equal(375f, back.localPosition.x);
        Assert.True(moved && move.leftBtn.activeSelf);
        // Two more MoveBack2(false) calls step on to the last stop, where the right button hides.
        lv.MoveBack2(false);
        lv.MoveBack2(false);
        Assert.Equal(-1128f, back.localPosition.x);
        Assert.False(move.rightBtn.activeSelf);
    }

    [Fact]
    public void NarrowBackHasOneStopAndNoMoveButtons()
    {
        Game.NewStart();
        // At 1500 wide the back has one stop, so isMove stays false and the move panel stays
        // hidden.
        LV_12 lv = Game.Level<LV_12>(null, 1500);
        Assert.Single(lv.moveList);
        Assert.False(lv.isMove);
        Assert.False(MenuFrame.Instance.moveBtnPanel.gameObject.activeSelf);
    }

    [Fact]
    public void MenuFrameShowsTheLevelAndFollowsItsHintFlag()
    {
        Game.NewStart();
        Game.Level<LV_12>();
        MenuFrame menu = MenuFrame.Instance;
        Assert.Equal("12", menu.levelNum.text);
        // With hint unset the hint button shows btn_tishiwu; SetLevelData with hint true switches
        // it to btn_tishiyou at once.
        Assert.Equal("btn_tishiwu", menu.tiShiBtn.GetComponent<Image>().sprite.name);
        LevelData data = DataManage.Instance.levelList.Find(p => p.id == 12);
        data.hint = true;
        DataManage.Instance.SetLevelData(data);
        Assert.Equal("btn_tishiyou", menu.tiShiBtn.GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void PickedGoodsGoesToASlotAfterTheConfirmAndRunsGetCallBackOnce()
    {
        Game.NewStart();
        LV_12 lv = Game.Level<LV_12>();
        MenuFrame menu = MenuFrame.Instance;
        int calls = 0;
        menu.getCallBack = () => calls++;
        // A click hides the goods in the level and opens the get panel with its sprite, but the
        // goods enters the inventory only after the confirm.
        Game.Click(lv.ykq_dj);
        Assert.False(lv.ykq_dj.activeSelf);
        Assert.True(menu.getGoodsPanel.activeSelf);
        Assert.Equal("ykq_dj", menu.getGoodsIcon.sprite.name);
        Assert.False(menu.ContainsGoods("ykq_dj"));
        // The confirm runs getCallBack once and then clears it.
        Game.Click(menu.trueBtn);
        Assert.Equal(1, calls);
        Assert.Null(menu.getCallBack);
        Assert.False(menu.getGoodsPanel.activeSelf);
        Assert.Equal("ykq_dj", menu.FindGoods("ykq_dj").goods.GetComponent<Image>().sprite.name);
        menu.RemoveGoods("ykq_dj");
        Assert.False(menu.ContainsGoods("ykq_dj"));
        // ResetGoods puts jd_dj back in a slot, leaving one child in grid.
        menu.ResetGoods("jd_dj", lv.UseGoods);
        Assert.True(menu.ContainsGoods("jd_dj"));
        Assert.Equal(1, menu.grid.childCount);
    }

    [Fact]
    public void GoodsCombinesWithTheHeldOneItNames()
    {
        Game.NewStart();
        LV_12 lv = Game.Level<LV_12>();
        GoodsData jd = MenuFrame.Instance.goodsDataList.Find(p => p.IconID == "jd_dj");
        // Marking jd_dj as combinable with ykq_dj into d_ykq makes the second take replace both
        // with d_ykq.
        jd.IsCanCombine = true;
        jd.ComposeID = "ykq_dj";
        jd.CombineItemID = "d_ykq";
        Game.Take(lv.ykq_dj);
        Game.Take(lv.jd_dj);
        Assert.False(MenuFrame.Instance.ContainsGoods("ykq_dj"));
        Assert.False(MenuFrame.Instance.ContainsGoods("jd_dj"));
        Assert.True(MenuFrame.Instance.ContainsGoods("d_ykq"));
    }

    [Fact]
    public void GoodsDroppedOnItsTargetIsUsedAndElsewhereGoesBack()
    {
        Game.NewStart();
        LV_12 lv = Game.Level<LV_12>();
        Game.Take(lv.jd_dj);
        MenuGoodsItem item = MenuFrame.Instance.FindGoods("jd_dj");
        Vector3 home = item.goods.transform.position;
        // The first drag event that reports y = 700 leaves the goods at home; only the next one
        // moves it, to (-0.5, 160.5, 0).
        var data = new PointerEventData(EventSystem.current) { position = new Vector2(960, 540.4f) };
        ExecuteEvents.Execute(item.gameObject, data, ExecuteEvents.beginDragHandler);
        ExecuteEvents.Execute(item.gameObject, data, ExecuteEvents.dragHandler);
        data.position = new Vector2(960, 700);
        ExecuteEvents.Execute(item.gameObject, data, ExecuteEvents.dragHandler);
        Assert.Equal(home, item.goods.transform.position);
        ExecuteEvents.Execute(item.gameObject, data, ExecuteEvents.dragHandler);
        Assert.Equal(new Vector3(-0.5f, 160.5f, 0), item.goods.transform.position);
        // Ending the drag over no target returns the goods home and uses nothing.
        ExecuteEvents.Execute(item.gameObject, data, ExecuteEvents.endDragHandler);
        Assert.Equal(home, item.goods.transform.position);
        Assert.True(lv.sw_sz.activeSelf && item.gameObject.activeSelf);
        // A drop on sw_pm changes nothing for jd_dj; a drop on sw_sz hides sw_sz, shows ykq_dj,
        // brings Num to 0 and hides the slot.
        Game.Use("jd_dj", "sw_pm");
        Assert.True(lv.sw_sz.activeSelf && item.gameObject.activeSelf);
        Game.Use("jd_dj", "sw_sz");
        Assert.False(lv.sw_sz.activeSelf);
        Assert.True(lv.ykq_dj.activeSelf);
        Assert.Equal(0, item.GoodsData.Num);
        Assert.False(item.gameObject.activeSelf);
    }

    [Fact]
    public void PassUnlocksAndSavesAndItsButtonsShowAfterTheAnimation()
    {
        Game.NewStart();
        LV_12 lv = Game.Level<LV_12>();
        Game.Take(lv.ykq_dj);
        Game.Use("ykq_dj", "sw_pm");
        // The end of the TV animation blocks input; 1.1 seconds later OverNode is open, but next
        // stays hidden and input stays off until Result waits out the rest.
        Game.Event(lv.sw_dsAnim);
        Assert.False(GameController.Instance.isInput);
        Engine.Run(1.1f);
        OverNode over = Game.Node<OverNode>();
        Assert.False(over.nextBtn.activeSelf || GameController.Instance.isInput);
        Assert.Equal("sw_cg", Game.Result(true));
        Assert.True(over.nextBtn.activeSelf && GameController.Instance.isInput);
        // A pass saves unlockLevel 2 to the set config and isPass true for level 12 to the level
        // config.
        Assert.Contains("\"unlockLevel\":2", File.ReadAllText(UtilPath.setConfigPath));
        Assert.Contains("{\"id\":12,\"hint\":false,\"answer\":false,\"isPass\":true}", File.ReadAllText(UtilPath.levelConfigPath));
    }

    [Fact]
    public void FailSavesNothingAndRetryKeepsTheMenuFrame()
    {
        Game.NewStart();
        LV_12 lv = Game.Level<LV_12>();
        MenuFrame menu = MenuFrame.Instance;
        Game.Click(lv.sw_meng);
        Game.Event(lv.sw_maAnim);
        Assert.Equal("sw_sb", Game.Result(false));
        Assert.DoesNotContain("isPass\":true", File.ReadAllText(UtilPath.levelConfigPath));
        OverNode over = Game.Node<OverNode>();
        Assert.False(over.nextBtn.activeSelf);
        // Retry removes OverNode and opens a new level frame, moving the same MenuFrame under it.
        Game.Click(over.resetBtn);
        Assert.Null(Game.Node<OverNode>());
        Assert.NotSame(lv, FrameManager.Instance.CurrentFrame);
        Assert.Same(menu, MenuFrame.Instance);
        Assert.Same(FrameManager.Instance.CurrentFrame.transform, menu.transform.parent);
        Game.Click(Game.Node<LV_12>().sw_meng);
        Game.Event(Game.Node<LV_12>().sw_maAnim);
        Game.Result(false);
        Game.Click(Game.Node<OverNode>().homeBtn);
        Assert.NotNull(Game.Main);
        // Compared with == rather than Assert.Null, so the overloaded equality of
        // UnityEngine.Object can count a destroyed frame as null.
        Assert.True(MenuFrame.Instance == null);
    }

    [Fact]
    public void NextOpensTheNextLevelAndPastTheLastOpenOneEndsAtTheLevelSelect()
    {
        Game.NewStart();
        // Registering LV_13 first lets next open level 13; from LV_29, next shows "The End", and
        // confirming that tip opens the level-select panel.
        Game.LevelPrefab<LV_13>();
        LV_12 lv = Game.Level<LV_12>();
        lv.OverFrame(true, "sw_cg");
        Engine.Run(1.7f);
        Game.Click(Game.Node<OverNode>().nextBtn);
        Assert.Equal(13, GameController.Instance.CurLevel);
        LV_29 last = Game.Level<LV_29>();
        last.OverFrame(true, "sw_cg");
        Engine.Run(1.7f);
        Game.Click(Game.Node<OverNode>().nextBtn);
        TipNode tip = Game.Node<TipNode>();
        Assert.Equal("The End", tip.text.text);
        Game.Click(tip.trueBtn);
        Assert.True(Game.Main.selectPanel.gameObject.activeSelf);
    }

    [Fact]
    public void MenuButtonsDoWhatTheirHandlersSay()
    {
        Game.NewStart();
        Game.Level<LV_12>();
        Game.Click(MenuFrame.Instance.menuBtn);
        MenuNode menu = Game.Node<MenuNode>();
        Assert.Equal(1f, menu.slider.value);
        // A slider value of 0.5 sets the music to 0.3 and saves sound 0.5 to the audio config.
        menu.slider.value = 0.5f;
        Assert.Equal(0.3f, AudioManager.Instance.MusicValue, 3);
        Assert.Contains("\"sound\":\"0.5\"", File.ReadAllText(UtilPath.audioConfigPath));
        // The guide opens over the menu node, which stays active.
        Game.Click(menu.guideBtn);
        Assert.NotNull(Game.Node<GuideNode>());
        Assert.True(menu.gameObject.activeSelf);
        // OpenURL calls show only in console output, so Console.Out is captured for the two link
        // buttons and set back to standard output before the asserts.
        var output = new StringWriter();
        Console.SetOut(output);
        Game.Click(menu.dianzanBtn);
        Game.Click(menu.btnList[1]);
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
        Assert.Contains("OpenURL " + UtilPath.androidFavoURL, output.ToString());
        Assert.Contains("OpenURL " + UtilPath.androidOtherURL + GameController.Instance.androidName[1], output.ToString());
        Game.Click(menu.tishiBtn);
        Assert.NotNull(Game.Node<GetHintNode>());
        // Reset reopens LV_12 and closes the menu node; home then returns to the main frame.
        Game.Click(menu.resetBtn);
        Assert.NotNull(Game.Node<LV_12>());
        Assert.Null(Game.Node<MenuNode>());
        Game.Click(MenuFrame.Instance.menuBtn);
        Game.Click(Game.Node<MenuNode>().homeBtn);
        Assert.NotNull(Game.Main);
    }
}
