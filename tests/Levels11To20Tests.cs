/*
 * Exercises levels 11 to 20 through the static Game helpers, with one xUnit fact per level. Each
 * fact starts from NewStart. Most then run one or more Fails calls, each pairing an expected
 * losing result name with the steps that lead to it. The fact then opens the level with Level<T>
 * and walks a winning route that ends in PassOnTv. Lambdas passed to Level or LevelPrefab set
 * fields on the prefab before it opens, so a step can be checked before and after it changes
 * something. The level 20 fact shares the Throw helper, which drives one dart through the wheel's
 * events with engine time run between them.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class Levels11To20Tests
{
    [Fact]
    public void Level11BreakerDarkensTheRoomAndItsWinEventLightsIt()
    {
        NewStart();
        // This losing route shares its first click and event with the winning route below; the
        // tx_dj click and the sw_xcAnim event that follow are what lead it to "sw10_sb".
        Fails<LV_11>("sw10_sb", lv =>
        {
            Click(lv.sw_dz);
            Event(lv.sw_dzAnim);
            Click(lv.tx_dj);
            Event(lv.sw_xcAnim);
        });
        LV_11 lv = Level<LV_11>(p => { p.sw_ba.SetActive(false); p.sw_tx.SetActive(false); });
        // The dark object starts off. One click on sw_dz turns on both dark and sw_dz2, and the
        // named "WinEvent" on sw_dzAnim then turns dark off again and shows sw_dz3.
        Assert.False(lv.dark.activeSelf);
        Click(lv.sw_dz);
        Assert.True(lv.dark.activeSelf && lv.sw_dz2.activeSelf);
        Event(lv.sw_dzAnim, "WinEvent");
        Assert.False(lv.dark.activeSelf);
        Assert.True(lv.sw_dz3.activeSelf);
        // lv is reassigned from a second Level<LV_11> call, this time with no setup lambda, and
        // the remaining steps use that instance.
        lv = Level<LV_11>();
        Take(lv.ykq_dj);
        Use("ykq_dj", "sw_pm");
        Event(lv.sw11_dsAnim);
        // After ykq_dj is used on sw_pm and sw11_dsAnim ends, ContainsGoods still finds ykq_dj.
        // That is why PassOnTv can name it as a string afterwards.
        Assert.True(MenuFrame.Instance.ContainsGoods("ykq_dj") && lv.sw_pm.activeSelf);
        Take(lv.tx_dj);
        Use("tx_dj", "sw_ds");
        PassOnTv(lv.sw_dsAnim, "ykq_dj");
    }

    [Fact]
    public void Level13PlaysThePianoPasswordWithTheMoveButtonsHidden()
    {
        NewStart();
        Fails<LV_13>("sw10_sb", lv =>
        {
            Click(lv.sw_gq);
            // The failing tune clicks qingJianList[key - 1], so the digits 1 to 7 reach indexes 0
            // to 6; for example, '1' gives 1 - 1 = 0.
            foreach (char key in "1234567") Click(lv.qingJianList[key - '0' - 1]);
            Event(lv.sw_zmAnim);
        });
        LV_13 lv = Level<LV_13>(null, 2400);
        Click(lv.sw_gq);
        // Clicking sw_gq shows sw_back and hides the menu's moveBtnPanel. The panel is checked
        // active again only after the whole winning tune has been clicked.
        Assert.True(lv.sw_back.activeSelf);
        Assert.False(MenuFrame.Instance.moveBtnPanel.gameObject.activeSelf);
        // The winning tune indexes qingJianList[key - '0'] with no minus one, so "1155665" clicks
        // indexes 1, 1, 5, 5, 6, 6, 5, unlike the failing loop above.
        foreach (char key in "1155665") Click(lv.qingJianList[key - '0']);
        Assert.True(MenuFrame.Instance.moveBtnPanel.gameObject.activeSelf);
        Event(lv.sw_jlAnim);
        Click(MenuFrame.Instance.trueBtn);
        PassOnTv(lv.sw_dsAnim, "d_ykq");
    }

    [Fact]
    public void Level14RadioButtonsTurnUsableWhenTheirCoversAreClicked()
    {
        NewStart();
        // LevelPrefab is called before Fails and Level, and its lambda sets sw_yg3
        // non-interactable. Inside the losing steps, the first click on sw_yg3 is checked to leave
        // sw_maAnim's object inactive.
        LevelPrefab<LV_14>(p => p.sw_yg3.interactable = false);
        Fails<LV_14>("sw_sb", lv =>
        {
            Click(lv.sw_yg3);
            Assert.False(lv.sw_maAnim.gameObject.activeSelf);
            // A second click on sw_yg3 reaches the sw_maAnim event and its "sw_sb" result only
            // after sw_xyg3 has been clicked.
            Click(lv.sw_xyg3);
            Click(lv.sw_yg3);
            Event(lv.sw_maAnim);
        });
        LV_14 lv = Level<LV_14>();
        Take(lv.ys_dj);
        Use("ys_dj", "sw_ct");
        Assert.True(lv.sw_ct.isTrue);
        PassOnTv(lv.sw_dsAnim, lv.ykq_dj);
    }

    [Fact]
    public void Level15MakesTheBottleUsableAfterTwoUsesAndTradesIt()
    {
        NewStart();
        // The two losing routes end differently: clicking sw_guo alone gives "sw7_sb0", while the
        // item sequence below gives "sw_sb".
        Fails<LV_15>("sw7_sb0", lv => { Click(lv.sw_guo); Event(lv.sw_guoAnim); });
        Fails<LV_15>("sw_sb", lv =>
        {
            Take(lv.pz_dj);
            Take(lv.xy_dj);
            Use("xy_dj", "sw_guo");
            Use("pz_dj", "sw_guo");
            // After xy_dj and pz_dj are used on sw_guo, getGoodsPanel is still hidden. Only after
            // md_dj and a second pz_dj use is trueBtn clicked, and d15_ll is then used by name
            // without ever being taken.
            Assert.False(MenuFrame.Instance.getGoodsPanel.activeSelf);
            Take(lv.md_dj);
            Use("md_dj", "sw_guo");
            Use("pz_dj", "sw_guo");
            Click(MenuFrame.Instance.trueBtn);
            Use("d15_ll", "sw_guo");
            Event(lv.sw_maAnim);
        });
        LV_15 lv = Level<LV_15>();
        // The winning route does not touch sw_guo: it clicks sw_tw, ends sw_paAnim and confirms
        // with trueBtn.
        Click(lv.sw_tw);
        Event(lv.sw_paAnim);
        Click(MenuFrame.Instance.trueBtn);
        PassOnTv(lv.sw_dsAnim, "d_ykq");
    }

    [Fact]
    public void Level16CountsFourClicksIntoItsRatio()
    {
        NewStart();
        Fails<LV_16>("sw10_sb", lv =>
        {
            Take(lv.ykq_dj);
            Use("ykq_dj", "sw16_pm");
            Event(lv.sw_maAnim);
        });
        LV_16 lv = Level<LV_16>();
        // Clicking canvasList entries 0 to 3 makes the ratio text read "4/4" and makes
        // sw_ykqAnim's object active.
        for (int i = 0; i < 4; i++) Click(lv.canvasList[i]);
        Assert.Equal("4/4", lv.ratio.text);
        Assert.True(lv.sw_ykqAnim.gameObject.activeSelf);
        PassOnTv(lv.sw_dsAnim, lv.ykq_dj);
    }

    [Fact]
    public void Level17MilkMakesTheChocolateUnusable()
    {
        NewStart();
        Fails<LV_17>("sw17_sb", lv => { Click(lv.sw_mao); Event(lv.sw_maoAnim); });
        // Using d_qkl on sw_mao by itself runs sw_qklAnim to "sw_sb". Below, using d_ml on sw_mao
        // first leaves sw_qklAnim inactive after the same d_qkl use.
        Fails<LV_17>("sw_sb", lv => { Take(lv.d_qkl); Use("d_qkl", "sw_mao"); Event(lv.sw_qklAnim); });
        LV_17 lv = Level<LV_17>();
        Take(lv.d_qkl);
        Take(lv.d_ml);
        Use("d_ml", "sw_mao");
        Use("d_qkl", "sw_mao");
        Assert.False(lv.sw_qklAnim.gameObject.activeSelf);
        Take(lv.d_dyx);
        Use("d_dyx", "sw_ds");
        PassOnTv(lv.sw_dsAnim, lv.d_ykq);
    }

    [Fact]
    public void Level18NeedsEachBatteryOnItsOwnSlot()
    {
        NewStart();
        // Putting d_tz1 on sw_tz2 loses, so the loop below pairs each item with its own slot.
        Fails<LV_18>("sw18_sb", lv => { Take(lv.d_tz1); Use("d_tz1", "sw_tz2"); Event(lv.sw_bzAnim); });
        LV_18 lv = Level<LV_18>();
        // d_ykq is used by name with no Take first, and after sw_ds18Anim ContainsGoods still
        // finds it.
        Use("d_ykq", "sw_pm");
        Event(lv.sw_ds18Anim);
        Assert.True(MenuFrame.Instance.ContainsGoods("d_ykq"));
        // sw_dcb is checked active before each of the three placements and inactive after the
        // loop, so only the third placement turns it off. Each item is used under its GameObject
        // name.
        foreach (var (battery, slot) in new[] { (lv.d_tz1, "sw_tz1"), (lv.d_tz2, "sw_tz2"), (lv.d_yl, "sw_yl") })
        {
            Assert.True(lv.sw_dcb.activeSelf);
            Take(battery);
            Use(battery.name, slot);
        }
        Assert.False(lv.sw_dcb.activeSelf);
        PassOnTv(lv.sw_dsAnim, "d_ykq");
    }

    [Fact]
    public void Level19TellsItsZonesApartByName()
    {
        NewStart();
        // There are three losing routes: d_wbc on sw19_brm, d_wbc on sw19_nn, and a plain click on
        // sw_brm. The winning route puts d_wbc on sw19_fs instead.
        Fails<LV_19>("sw19_sb", lv => { Take(lv.d_wbc); Use("d_wbc", "sw19_brm"); Event(lv.sw_zjAnim); });
        Fails<LV_19>("sw_sb", lv => { Take(lv.d_wbc); Use("d_wbc", "sw19_nn"); Event(lv.sw_nnAnim); });
        Fails<LV_19>("sw19_sb", lv => { Click(lv.sw_brm); Event(lv.sw_zjAnim); });
        LV_19 lv = Level<LV_19>();
        Take(lv.d_wbc);
        Use("d_wbc", "sw19_fs");
        Assert.False(lv.sw_ycfs.activeSelf);
        PassOnTv(lv.sw_dsAnim, lv.d_ykq);
    }

    [Fact]
    public void Level20CountsStarsFromDartsOnTheTurningWheel()
    {
        NewStart();
        // The setup gives sw_xzAnim a looping angle list from 0 to 360 and hides both huangfeibiao
        // objects, so the second throw can be checked for showing huangfeibiao1. It also makes
        // sw_maAnim's object active, because the third losing route raises that event with no step
        // before it.
        LevelPrefab<LV_20>(p =>
        {
            p.sw_xzAnim.alpha = p.sw_xzAnim.size = false;
            p.sw_xzAnim.angle = p.sw_xzAnim.isLoop = p.sw_xzAnim.playOnEnable = true;
            p.sw_xzAnim.angleList.AddRange(new[] { 0f, 360f });
            p.huangfeibiao.SetActive(false);
            p.huangfeibiao1.SetActive(false);
            p.sw_maAnim.gameObject.SetActive(true);
        });
        // Each losing throw passes its dart and the animation whose event ends it, and each dart
        // has its own result name.
        Fails<LV_20>("sw_sb", lv => Throw(lv, lv.d_lb, lv.sw_baAnim));
        Fails<LV_20>("sw20_sb", lv => Throw(lv, lv.d_huib, lv.sw_gwAnim));
        Fails<LV_20>("sw8_sb", lv => Event(lv.sw_maAnim));
        LV_20 lv = Level<LV_20>();
        // The first throw uses d_hb. After 1.1 s, sw_xx0 is active and sw_xzAnim still loops.
        Throw(lv, lv.d_hb, null);
        Engine.Run(1.1f);
        Assert.True(lv.sw_xx0.activeSelf && lv.sw_xzAnim.isLoop);
        // A null dart throws d_hb again by name with nothing taken, and this second hit shows
        // huangfeibiao1 and sw_xx1.
        Throw(lv, null, null);
        Assert.True(lv.huangfeibiao1.activeSelf && lv.sw_xx1.activeSelf);
        Engine.Run(1.1f);
        // The third star comes from using d_hb on sw20_xyy rather than on the wheel: 0.6 s after
        // sw_xyyAnim, sw_xx2 and sw_sgAnim's object are active.
        Use("d_hb", "sw20_xyy");
        Event(lv.sw_xyyAnim);
        Engine.Run(0.6f);
        Assert.True(lv.sw_xx2.activeSelf && lv.sw_sgAnim.gameObject.activeSelf);
        Engine.Run(1.1f);
        // The d_fb throw, 0.6 s later, leaves sw_men's CanvasGroup blocking raycasts before the TV
        // pass.
        Throw(lv, lv.d_fb, null);
        Engine.Run(0.6f);
        Assert.True(lv.sw_men.GetComponent<CanvasGroup>().blocksRaycasts);
        PassOnTv(lv.sw_dsAnim, lv.d_ykq);
    }

    /// <summary>Throws the dart (or the held yellow one) at the wheel, lets the wheel stop and ends its animations.</summary>
    static void Throw(LV_20 lv, GameObject dart, MyAnimEvent end)
    {
        // Only a non-null dart is taken. With null, "d_hb" is used by name, so it has to be in the
        // goods already from an earlier throw.
        if (dart != null) Take(dart);
        Use(dart != null ? dart.name : "d_hb", "sw20_zp");
        Event(lv.sw_tzAnim);
        // Engine time advances 0.6 s between the sw_tzAnim and sw_zpAnim events. end is raised
        // last and only when given; the winning throws pass null.
        Engine.Run(0.6f);
        Event(lv.sw_zpAnim);
        if (end != null) Event(end);
    }
}
