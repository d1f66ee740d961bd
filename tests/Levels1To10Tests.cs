/*
 * Exercises levels 1 to 10 with the static Game helpers, one xUnit fact per level, each starting
 * from NewStart. Most facts run Fails with an expected losing result name and the steps that lead
 * to it. They then open the level with Level<T>, optionally with a lambda that presets the
 * prefab's objects, and walk the winning steps to PassOnTv. Engine.Run advances time by the given
 * seconds between steps, and the asserts read object activity, sprites, positions and the menu's
 * goods. Level 7 ends by raising sw_dsAnim and reading Result(true) instead, and level 10 opens
 * its level twice to check the first instance after it is replaced.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class Levels1To10Tests
{
    [Fact]
    public void Level1SwapsClothesBeforeTheRemoteAndShowsTheGuideOnce()
    {
        NewStart();
        // Every xyjList entry and every lzList entry after the first start hidden, so the asserts
        // below can see which entry each button turns on.
        LV_1 lv = Level<LV_1>(p =>
        {
            p.xyjList.ForEach(i => i.gameObject.SetActive(false));
            p.lzList.Skip(1).ToList().ForEach(i => i.gameObject.SetActive(false));
        });
        // The first opening of level 1 has a GuideNode, while the reopening at the end has none.
        Assert.NotNull(Node<GuideNode>());
        // Clicking lzBtn and ending yf_lzAnim shows xyjList[0], and clicking xyjBtn and ending
        // yf_xyAnim shows lzList[0], so each button acts on the other list.
        Click(lv.lzBtn);
        Event(lv.yf_lzAnim);
        Assert.True(lv.xyjList[0].gameObject.activeSelf);
        Click(lv.xyjBtn);
        Event(lv.yf_xyAnim);
        Assert.True(lv.lzList[0].gameObject.activeSelf);
        // Clicking d_ykq at this point leaves getGoodsPanel hidden, and another lzBtn click comes
        // before the TV pass.
        Click(lv.d_ykq);
        Assert.False(MenuFrame.Instance.getGoodsPanel.activeSelf);
        Click(lv.lzBtn);
        PassOnTv(lv.sw_dsAnim, lv.d_ykq);
        Level<LV_1>();
        Assert.Null(Node<GuideNode>());
    }

    [Fact]
    public void Level2GivesItsScreenFadeToTheNextMove()
    {
        NewStart();
        LV_2 lv = Level<LV_2>(null, 2400);
        Take(lv.cxb_dj);
        Use("cxb_dj", "sw_ct");
        Assert.True(lv.sw_cxb.activeSelf && !lv.sw_ct.activeSelf);
        // 0.7 s after the rightBtn click, sw_pm's cg alpha is 1 and moveAction is null.
        Click(MenuFrame.Instance.moveBtnPanel.rightBtn);
        Engine.Run(0.7f);
        Assert.Equal(1f, lv.sw_pm.cg.alpha);
        Assert.Null(lv.moveAction);
        PassOnTv(lv.sw_dsAnim, lv.ykq_dj);
    }

    [Fact]
    public void Level3FailsOnTheRobotAndPassesWithTheAntenna()
    {
        NewStart();
        // sw_tx is hidden through LevelPrefab before both the Fails and the Level call run.
        LevelPrefab<LV_3>(p => p.sw_tx.SetActive(false));
        Fails<LV_3>("sw_sb", lv => Click(lv.sw_jqr));
        LV_3 lv = Level<LV_3>();
        // Clicking sw_hua brings it to a local y of -285 within 0.6 s of engine time.
        Click(lv.sw_hua);
        Engine.Run(0.6f);
        Assert.Equal(-285f, lv.sw_hua.transform.localPosition.y);
        Take(lv.ykq_dj);
        Use("ykq_dj", "sw_pm");
        Event(lv.sw3_dsAnim);
        // ykq_dj stays in the goods after it is used on sw_pm and sw3_dsAnim ends, which lets
        // PassOnTv name it as a string.
        Assert.True(MenuFrame.Instance.ContainsGoods("ykq_dj"));
        Take(lv.tx_dj);
        Use("tx_dj", "sw_ds");
        // Using tx_dj on sw_ds leaves sw_pm's CanvasGroup at alpha 1 before the TV pass.
        Assert.Equal(1f, lv.sw_pm.GetComponent<CanvasGroup>().alpha);
        PassOnTv(lv.sw_dsAnim, "ykq_dj");
    }

    [Fact]
    public void Level4NeedsFiveGoodsUsedBeforeTheBoxShows()
    {
        NewStart();
        Fails<LV_4>("sw_sb", lv => Click(lv.sw_yg));
        // The box's cg starts with raycast blocking off and sw_hyj_xiao hidden, so the loop can
        // check both stay that way while the goods go in.
        LV_4 lv = Level<LV_4>(p => { p.sw_hz.cg.blocksRaycasts = false; p.sw_hyj_xiao.SetActive(false); });
        foreach (GameObject goods in new[] { lv.hsq_dj, lv.lsy_dj, lv.nw_dj, lv.fb_dj, lv.ysz_dj })
        {
            // The check runs before each Take. It covers the states after zero to four uses, and
            // the state after the fifth use is checked only after the run below.
            Assert.False(lv.sw_hz.cg.blocksRaycasts || lv.sw_hyj_xiao.activeSelf);
            Take(goods);
            Use(goods.name, "sw_hyj");
        }
        // 2.2 s after the fifth use, the box blocks raycasts, sw_hyj_xiao is shown and sw_hyj is
        // hidden.
        Engine.Run(2.2f);
        Assert.True(lv.sw_hz.cg.blocksRaycasts && lv.sw_hyj_xiao.activeSelf && !lv.sw_hyj.gameObject.activeSelf);
        PassOnTv(lv.sw_dsAnim, lv.ykq_dj);
    }

    [Fact]
    public void Level5FeedsThePigThreeFoodsAndTakesTheCableFromItsButton()
    {
        NewStart();
        Fails<LV_5>("sw_sb", lv => Click(lv.sw_ma));
        Fails<LV_5>("sw5_sb", lv => { Click(lv.sw_shi); Event(lv.sw_shiAnim); });
        // This losing feed uses d_hlb as the third food, while the winning loop below uses d_xd;
        // both raise sw_zhuAnim after each food.
        Fails<LV_5>("sw5_sb", lv =>
        {
            foreach (GameObject food in new[] { lv.d_xg, lv.d_pg, lv.d_hlb })
            {
                Take(food);
                Use(food.name, "sw_zhu");
                Event(lv.sw_zhuAnim);
            }
            Event(lv.sw_ecAnim);
        });
        // sw_shi starts hidden and is checked active once d_xg, d_pg and d_xd have been fed.
        LV_5 lv = Level<LV_5>(p => p.sw_shi.SetActive(false));
        foreach (GameObject food in new[] { lv.d_xg, lv.d_pg, lv.d_xd })
        {
            Take(food);
            Use(food.name, "sw_zhu");
            Event(lv.sw_zhuAnim);
        }
        Assert.True(lv.sw_shi.activeSelf);
        // dyx_dj is clicked rather than taken, then confirmed with trueBtn before it is used on
        // sw_ds by name. That use shows both sw_pm and sw_dyx.
        Click(lv.dyx_dj);
        Click(MenuFrame.Instance.trueBtn);
        Use("dyx_dj", "sw_ds");
        Assert.True(lv.sw_pm.activeSelf && lv.sw_dyx.activeSelf);
        PassOnTv(lv.sw_dsAnim, lv.d_ykq);
    }

    [Fact]
    public void Level6DropsTheBoxesAndFailsOnTheFlowerTheMelonAndTheSnake()
    {
        NewStart();
        Fails<LV_6>("sw_sb", lv => { Click(lv.sw_hua); Event(lv.sw_angeAnim); });
        Fails<LV_6>("sw_sb", lv => { Take(lv.xg_dj); Use("xg_dj", "sw6_she"); Event(lv.sw_xgAnim); });
        // This prefab change comes after the first two Fails calls and activates sw_sheAnim's
        // object, so the third route can raise that event as its only step.
        LevelPrefab<LV_6>(p => p.sw_sheAnim.gameObject.SetActive(true));
        Fails<LV_6>("sw_sb", lv => Event(lv.sw_sheAnim));
        LV_6 lv = Level<LV_6>();
        Take(lv.zq_dj);
        Use("zq_dj", "sw6_she");
        Event(lv.sw_zqAnim);
        // 0.6 s after zq_dj is used on sw6_she and sw_zqAnim ends, sw_lw sits at a local y of
        // -150.
        Engine.Run(0.6f);
        Assert.Equal(-150f, lv.sw_lw.transform.localPosition.y);
        PassOnTv(lv.sw_dsAnim, lv.ykq_dj);
    }

    [Fact]
    public void Level7MakesTheBottleUsableAfterTwoUsesAndTradesIt()
    {
        NewStart();
        Fails<LV_7>("sw7_sb0", lv => { Click(lv.sw_guo); Event(lv.sw_guoAnim); });
        Fails<LV_7>("sw_sb", lv => { Take(lv.sw_guo_dyx); Event(lv.sw_dyxAnim); });
        Fails<LV_7>("sw7_sb1", lv => { Take(lv.lz_dj); Use("lz_dj", "sw7_bz"); Event(lv.sw_bzAnim); });
        LV_7 lv = Level<LV_7>();
        // d_ykq is in the goods as soon as the level opens, before any Take.
        Assert.True(MenuFrame.Instance.ContainsGoods("d_ykq"));
        Take(lv.pz_dj);
        Use("pz_dj", "sw_guo");
        // After pz_dj is used on sw_guo, its goods entry is still active. It is used again after
        // ht_dj and mi_dj, and the trueBtn click that follows puts d7_ss in the goods.
        Assert.True(MenuFrame.Instance.FindGoods("pz_dj").gameObject.activeSelf);
        Take(lv.ht_dj);
        Use("ht_dj", "sw_guo");
        Take(lv.mi_dj);
        Use("mi_dj", "sw_guo");
        Use("pz_dj", "sw_guo");
        Click(MenuFrame.Instance.trueBtn);
        Assert.True(MenuFrame.Instance.ContainsGoods("d7_ss"));
        // Using d_ykq on sw_pm removes d7_ss from the goods and shows sw_ss.
        Use("d_ykq", "sw_pm");
        Assert.False(MenuFrame.Instance.ContainsGoods("d7_ss"));
        Assert.True(lv.sw_ss.activeSelf);
        Event(lv.sw_dsAnim);
        // Instead of calling PassOnTv, this level raises sw_dsAnim itself and expects Result(true)
        // to be "sw_cg".
        Assert.Equal("sw_cg", Result(true));
    }

    [Fact]
    public void Level8PicksUpWhatThePoleLandsOn()
    {
        NewStart();
        Fails<LV_8>("sw8_sb", lv => { Take(lv.pq_dj); Use("pq_dj", "sw8_pq"); Event(lv.sw_pqAnim); });
        Fails<LV_8>("sw_sb", lv => { Take(lv.pq_dj); Use("pq_dj", "sw8_xx"); Event(lv.sw_maAnim); });
        Fails<LV_8>("sw_sb", lv => { Click(lv.sw_nai); Event(lv.sw_naiAnim); });
        LV_8 lv = Level<LV_8>();
        Take(lv.dyx_dj);
        // Before dyx_dj is used on sw_ds, sw_hmBtn is not true and its CanvasGroup alpha is 0.
        Assert.False(lv.sw_hmBtn.isTrue);
        Assert.Equal(0f, lv.sw_hmBtn.GetComponent<CanvasGroup>().alpha);
        Use("dyx_dj", "sw_ds");
        Take(lv.lyg_dj);
        // lyg_dj is used on d_ykq, a goods name rather than an sw target. After sw_ygAnim and
        // trueBtn, the level's own child named d_ykq is inactive, while the TV pass still names
        // d_ykq.
        Use("lyg_dj", "d_ykq");
        Event(lv.sw_ygAnim);
        Click(MenuFrame.Instance.trueBtn);
        Assert.False(Find(lv.transform, "d_ykq").gameObject.activeSelf);
        PassOnTv(lv.sw_dsAnim, "d_ykq");
    }

    [Fact]
    public void Level9NeedsEachFoodOnItsOwnMouth()
    {
        NewStart();
        Fails<LV_9>("sw9_sb", lv => { Take(lv.mht_dj); Use("mht_dj", "sw9_zui1"); Event(lv.sw_ysAnim); });
        LV_9 lv = Level<LV_9>();
        // Each food has its own mouth: mht_dj goes on sw9_zui2, mxc_dj on sw9_zui3 and tls_dj on
        // sw9_zui1. The losing route above puts mht_dj on sw9_zui1.
        foreach (var (food, mouth) in new[] { (lv.mht_dj, "sw9_zui2"), (lv.mxc_dj, "sw9_zui3"), (lv.tls_dj, "sw9_zui1") })
        {
            Take(food);
            Use(food.name, mouth);
            Event(lv.sw_wsAnim);
        }
        // After the third food, the child named "none" shows the sw_xiao sprite, and 0.6 s later
        // GameController's isInput is true.
        Assert.Equal(lv.sw_xiao, Find(lv.transform, "none").GetComponent<Image>().sprite);
        Engine.Run(0.6f);
        Assert.True(GameController.Instance.isInput);
        PassOnTv(lv.sw_dsAnim, lv.ykq_dj);
    }

    [Fact]
    public void Level10CountsDownItsRoundsWithTimeoutsRemovedOnClose()
    {
        NewStart();
        Fails<LV_10>("sw10_sb", lv =>
        {
            // Six rounds of a jdBtn click followed by 1.1 s of engine time lead through sw_maAnim
            // to "sw10_sb".
            for (int i = 0; i < 6; i++) { Click(lv.jdBtn); Engine.Run(1.1f); }
            Event(lv.sw_maAnim);
        });
        LV_10 lv = Level<LV_10>();
        Click(lv.jdBtn);
        // One jdBtn click shows sprList[5] as the number and jiandao on wjDisplay.
        Assert.Equal(lv.sprList[5], lv.numDisplay.sprite);
        Assert.Equal(lv.jiandao, lv.wjDisplay.sprite);
        // closed keeps the first instance. After a new level opens and 1.1 s runs, its wjDisplay
        // still shows jiandao, so no timed step changed it after it was replaced.
        LV_10 closed = lv;
        lv = Level<LV_10>();
        Engine.Run(1.1f);
        Assert.Equal(lv.jiandao, closed.wjDisplay.sprite);
        // Four rounds on the new instance, then stBtn and 1.1 s, show sw10_xspkai. bBtn then sets
        // the number to sprList[1].
        for (int i = 0; i < 4; i++) { Click(lv.jdBtn); Engine.Run(1.1f); }
        Click(lv.stBtn);
        Engine.Run(1.1f);
        Assert.True(lv.sw10_xspkai.activeSelf);
        Click(lv.bBtn);
        Assert.Equal(lv.sprList[1], lv.numDisplay.sprite);
        PassOnTv(lv.sw_dsAnim, lv.ykq_dj);
    }
}
