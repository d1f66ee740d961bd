/*
 * Exercises levels 21 to 30 with the static Game helpers, one xUnit fact per level, each starting
 * from NewStart. Most facts preset the prefab with LevelPrefab or a Level lambda, run Fails with
 * an expected losing result and the steps to it, then walk a winning route to PassOnTv. Levels 21
 * and 29 read the settings file at UtilPath.setConfigPath to find their unlock flags written as
 * JSON text. Level 26 checks the sound after leaving through the OverNode's home button. Levels 29
 * and 30 end on Result(true) with their own success names and check that the music clip is "BG2".
 */
using System.IO;
using UnityEngine;
using Xunit;
using static Game;

public class Levels21To30Tests
{
    [Fact]
    public void Level21LampButtonWalksTheLampsAndItsNumberSavesUnlockOne()
    {
        NewStart();
        // sw_an starts hidden in the prefab. The first losing route uses d_an on sw21_an before
        // clicking sw_an, while the second sets sw_an active directly and clicks it three times.
        LevelPrefab<LV_21>(p => p.sw_an.SetActive(false));
        Fails<LV_21>("sw8_sb", lv => { Take(lv.d_an); Use("d_an", "sw21_an"); Click(lv.sw_an); Click(lv.sw_men); Event(lv.sw_maAnim); });
        Fails<LV_21>("sw8_sb", lv => { lv.sw_an.SetActive(true); for (int i = 0; i < 3; i++) Click(lv.sw_an); Click(lv.sw_men); Event(lv.sw_baAnim); });
        LV_21 lv = Level<LV_21>(p => p.sw_an.SetActive(true));
        // After two sw_an clicks, dengList[2] is active and dengList[1] is not.
        Click(lv.sw_an);
        Click(lv.sw_an);
        Assert.True(lv.dengList[2].activeSelf && !lv.dengList[1].activeSelf);
        // Clicking sw_men at this point shows sw_ldl and hides dlGrid. A further sw_an click then
        // leaves dengList[3] off.
        Click(lv.sw_men);
        Assert.True(lv.sw_ldl.activeSelf && !lv.dlGrid.activeSelf);
        Click(lv.sw_an);
        Assert.False(lv.dengList[3].activeSelf);
        // Clicking sw_30 leaves sw_men not true and writes "unlock1":true into the settings JSON,
        // which the contains check reads as raw text.
        Click(lv.sw_30);
        Assert.False(lv.sw_men.isTrue);
        Assert.Contains("\"unlock1\":true", File.ReadAllText(UtilPath.setConfigPath));
        PassOnTv(lv.sw_dsAnim, lv.d_ykq);
    }

    [Fact]
    public void Level22HorseFailsWithoutTheBubble()
    {
        NewStart();
        // sw_qp is hidden in the prefab before both the losing routes and the winning route open.
        LevelPrefab<LV_22>(p => p.sw_qp.SetActive(false));
        Fails<LV_22>("sw8_sb", lv => { Take(lv.d_jz); Use("d_jz", "sw_ma"); Event(lv.sw_maAnim); });
        Fails<LV_22>("sw8_sb", lv => { Click(lv.sw_gq); Event(lv.sw_zyAnim); });
        LV_22 lv = Level<LV_22>();
        Take(lv.d_qp);
        Use("d_qp", "sw_gq");
        Click(lv.sw_gq);
        // With d_qp used on sw_gq, clicking sw_gq shows sw_yfAnim and not sw_zyAnim. sw_zyAnim is
        // the animation of the losing route that clicks sw_gq without d_qp.
        Assert.True(lv.sw_yfAnim.gameObject.activeSelf && !lv.sw_zyAnim.gameObject.activeSelf);
        PassOnTv(lv.sw_dsAnim, lv.d_ykq);
    }

    [Fact]
    public void Level23FridgeDoorAndThePhonesPickedFromAnimations()
    {
        NewStart();
        // sw_sjq is hidden and sw_maAnim's object is active in the prefab, so the first losing
        // route raises only sw_maAnim's event.
        LevelPrefab<LV_23>(p => { p.sw_sjq.SetActive(false); p.sw_maAnim.gameObject.SetActive(true); });
        Fails<LV_23>("sw_sb", lv => Event(lv.sw_maAnim));
        Fails<LV_23>("sw8_sb", lv =>
        {
            Take(lv.d_sjq);
            Use("d_sjq", "sw23_cz");
            // The object taken is sw_sjqhAnim's GameObject, and the goods is then used under the
            // name "d23_sjqh".
            Take(lv.sw_sjqhAnim.gameObject);
            Use("d23_sjqh", "sw23_bx");
            Event(lv.sw_bxAnim);
        });
        LV_23 lv = Level<LV_23>();
        Click(lv.sw_bxm);
        // Clicking sw_bxm before d_sjq is used on sw23_bxkai leaves sw_sjqlAnim hidden. The second
        // click, after that use, is followed by taking sw_sjqlAnim's object.
        Assert.False(lv.sw_sjqlAnim.gameObject.activeSelf);
        Take(lv.d_sjq);
        Use("d_sjq", "sw23_bxkai");
        Click(lv.sw_bxm);
        Take(lv.sw_sjqlAnim.gameObject);
        Use("d23_sjql", "sw23_ys");
        // Using d23_sjql on sw23_ys shows sw_ysAnim's object, and d_ys used on sw23_cg then shows
        // sw_cgkai.
        Assert.True(lv.sw_ysAnim.gameObject.activeSelf);
        Take(lv.d_ys);
        Use("d_ys", "sw23_cg");
        Assert.True(lv.sw_cgkai.activeSelf);
        PassOnTv(lv.sw_dsAnim, lv.d_ykq);
    }

    [Fact]
    public void Level24RunsGetCallBackOnConfirmingTheLeaf()
    {
        NewStart();
        LevelPrefab<LV_24>(p => p.sw_wz.SetActive(false));
        // The first losing route raises no event: it clicks d_zy, runs 0.6 s, takes d_zy and runs
        // 0.6 s more, and still ends in "sw8_sb".
        Fails<LV_24>("sw8_sb", lv => { Click(lv.d_zy); Engine.Run(0.6f); Take(lv.d_zy); Engine.Run(0.6f); });
        Fails<LV_24>("sw24_sb", lv => { Click(lv.sw_lwh); Event(lv.sw_lwhAnim); });
        LV_24 lv = Level<LV_24>();
        Take(lv.d_wz);
        Use("d_wz", "sw_bz");
        Click(lv.sw_bz);
        Event(lv.sw_waAnim);
        Take(lv.sw_wz1);
        // sw_wz, hidden in the prefab, is still inactive after sw_wz1 is taken.
        Assert.False(lv.sw_wz.activeSelf);
        PassOnTv(lv.sw_dsAnim, "d_ykq");
    }

    [Fact]
    public void Level25DrawerEndsAfterItsMovesAndSetsTheMoveAction()
    {
        NewStart();
        // sw_cz's needNum is set to 1 and its targetPos to (0, 200), and sw_sty starts hidden. The
        // trailing 2400 is also passed to Level<LV_2>(null, 2400).
        LevelPrefab<LV_25>(p => { p.sw_cz.needNum = 1; p.sw_cz.targetPos = new Vector3(0, 200); p.sw_sty.SetActive(false); }, 2400);
        Fails<LV_25>("sw_sb", lv => { Take(lv.d_jykq); Use("d_jykq", "sw_pm"); Event(lv.sw25_dsAnim); });
        Fails<LV_25>("sw_sb", lv => { Take(lv.d_jykq); Use("d_jykq", "sw25_sc"); Event(lv.sw_scAnim); });
        LV_25 lv = Level<LV_25>();
        // With needNum 1, the first click brings sw_cz to a local y of 200 within 0.2 s while
        // moveAction stays null. The second click then shows sw_ygAnim's object.
        Click(lv.sw_cz);
        Engine.Run(0.2f);
        Assert.Equal(200f, lv.sw_cz.transform.localPosition.y);
        Assert.Null(lv.moveAction);
        Click(lv.sw_cz);
        Engine.Run(0.2f);
        Assert.True(lv.sw_ygAnim.gameObject.activeSelf);
        Take(lv.d_stw);
        Use("d_stw", "sw25_stw");
        // After d_stw is used on sw25_stw, the trueBtn click leaves d25_sty to be used by name,
        // and that use shows sw_sty and sw_hbAnim's object.
        Click(MenuFrame.Instance.trueBtn);
        Use("d25_sty", "sw25_sty");
        Assert.True(lv.sw_sty.activeSelf && lv.sw_hbAnim.gameObject.activeSelf);
        // A rightBtn move followed by 0.2 s still leaves moveAction null.
        Click(MenuFrame.Instance.moveBtnPanel.rightBtn);
        Engine.Run(0.2f);
        Assert.Null(lv.moveAction);
        PassOnTv(lv.sw_dsAnim, lv.d_ykq);
    }

    [Fact]
    public void Level26StopsTheSoundOnClose()
    {
        NewStart();
        Fails<LV_26>("sw_sb", lv => { Take(lv.d_ej); Use("d_ej", "sw26_xm"); Event(lv.sw_xmAnim); });
        LV_26 lv = Level<LV_26>();
        Take(lv.d_ej);
        Use("d_ej", "sw26_nn");
        Assert.True(lv.sw_naiAnim.gameObject.activeSelf);
        PassOnTv(lv.sw_dsAnim, lv.d_ykq);
        // A sound is started after the TV pass, and clicking the OverNode's homeBtn is expected to
        // leave no sound playing.
        AudioManager.Instance.PlaySound(AudioSoundType.goods_get);
        Click(Node<OverNode>().homeBtn);
        Assert.False(AudioManager.Instance.IsSoundPlaying);
    }

    [Fact]
    public void Level27BulbGoesBackFromThePaintingAndFailsElsewhere()
    {
        NewStart();
        // Both losing targets, sw27_hp1 and sw27_ba, differ from the winning sw27_hp by name only.
        Fails<LV_27>("sw8_sb", lv => { Take(lv.d_bqg); Use("d_bqg", "sw27_hp1"); Event(lv.sw_hp1Anim); });
        Fails<LV_27>("sw8_sb", lv => { Take(lv.d_bqg); Use("d_bqg", "sw27_ba"); Event(lv.sw_baAnim); });
        LV_27 lv = Level<LV_27>();
        Take(lv.d_bqg);
        Use("d_bqg", "sw27_hp");
        Event(lv.sw_hpAnim);
        // After d_bqg goes on sw27_hp and sw_hpAnim ends, the menu grid's child at index 1 is
        // active.
        Assert.True(MenuFrame.Instance.grid.GetChild(1).gameObject.activeSelf);
        Take(lv.d_vr);
        Use("d_vr", "sw27_vr");
        Assert.True(lv.sw_vrAnim.gameObject.activeSelf);
        PassOnTv(lv.sw_dsAnim, lv.d_ykq);
    }

    [Fact]
    public void Level28ClockAnglePicksTheGiftBoxOutcome()
    {
        NewStart();
        // d_ykq and sw_bqg start hidden in the prefab.
        LevelPrefab<LV_28>(p => { p.d_ykq.SetActive(false); p.sw_bqg.SetActive(false); });
        // The number of mclock clicks picks the losing result. With none, clicking sw_lwh ends in
        // "sw_sb". With two, it ends in "sw7_sb1" through sw_zdAnim. With one, using d_ykq on
        // sw_pm ends in "sw8_sb".
        Fails<LV_28>("sw_sb", lv => { Click(lv.sw_lwh); Event(lv.sw_maAnim); });
        Fails<LV_28>("sw7_sb1", lv => { Click(lv.mclock); Click(lv.mclock); Click(lv.sw_lwh); Event(lv.sw_zdAnim); });
        Fails<LV_28>("sw8_sb", lv => { Click(lv.mclock); Click(lv.sw_lwh); Take(lv.d_ykq); Use("d_ykq", "sw_pm"); Event(lv.sw28_dsAnim); });
        LV_28 lv = Level<LV_28>();
        Click(lv.sw_men);
        // Clicking sw_men shows sw_menk and hides sw_meng.
        Assert.True(lv.sw_menk.activeSelf && !lv.sw_meng.activeSelf);
        Click(lv.mclock);
        // One mclock click sets CurAngle to 180, the same single click the winning route needs
        // before sw_lwh.
        Assert.Equal(180, lv.mclock.CurAngle);
        Click(lv.sw_lwh);
        Take(lv.d_ykq);
        Take(lv.d_bqg);
        // d_ykq is taken but not used here; PassOnTv names it as a string after d_bqg on sw28_men
        // shows sw_bqg.
        Use("d_bqg", "sw28_men");
        Assert.True(lv.sw_bqg.activeSelf);
        PassOnTv(lv.sw_dsAnim, "d_ykq");
    }

    [Fact]
    public void Level29FadesInItsFiguresAndSavesUnlockTwo()
    {
        NewStart();
        // sw_vrAnim's and sw_ejAnim's objects start active so that both can be clicked.
        LV_29 lv = Level<LV_29>(p => { p.sw_vrAnim.gameObject.SetActive(true); p.sw_ejAnim.gameObject.SetActive(true); });
        Assert.Equal("BG2", AudioManager.Instance.MusicSource.clip.name);
        Assert.True(lv.sw_zjAnim.gameObject.activeSelf);
        Click(lv.sw_vrAnim);
        // Right after sw_vrAnim is clicked, isInput is false. The test runs 0.6 s of engine time
        // before the next click.
        Assert.False(GameController.Instance.isInput);
        Engine.Run(0.6f);
        Click(lv.sw_ba);
        Event(lv.sw_baAnim);
        Click(lv.sw_ma);
        Event(lv.sw_maAnim);
        // sw_jsAnim's object is still hidden after the sw_ba and sw_ma steps, and its event is
        // raised only after sw_nai's.
        Assert.False(lv.sw_jsAnim.gameObject.activeSelf);
        Click(lv.sw_ejAnim);
        Engine.Run(0.6f);
        Click(lv.sw_nai);
        Event(lv.sw_naiAnim);
        Event(lv.sw_jsAnim);
        // Finishing sw_jsAnim writes "unlock2":true into the settings JSON, and the result is
        // "sw29_cg".
        Assert.Contains("\"unlock2\":true", File.ReadAllText(UtilPath.setConfigPath));
        Assert.Equal("sw29_cg", Result(true));
    }

    [Fact]
    public void Level30MatchesPairsSwitchesPanelsAndPlaysWananOnAPass()
    {
        NewStart();
        // Four losing routes go through lv.match: sw_ma and sw_ma1 end in "sw30_sb", while sw_ba
        // and sw_ba1 end in "sw30_sb1".
        Fails<LV_30>("sw30_sb", lv => { Click(lv.match.sw_ma); Event(lv.match.sw_maAnim); });
        Fails<LV_30>("sw30_sb", lv => { Click(lv.match.sw_ma1); Event(lv.match.sw_maAnim1); });
        Fails<LV_30>("sw30_sb1", lv => { Click(lv.match.sw_ba); Event(lv.match.sw_baAnim); });
        Fails<LV_30>("sw30_sb1", lv => { Click(lv.match.sw_ba1); Event(lv.match.sw_baAnim1); });
        LV_30 lv = Level<LV_30>();
        Assert.Equal("BG2", AudioManager.Instance.MusicSource.clip.name);
        Click(lv.sw_dp);
        Event(lv.sw_dpAnim);
        Click(lv.sw_heiAnim);
        // Clicking sw_heiAnim after sw_dpAnim shows panel2 and hides panel1.
        Assert.True(lv.panel2.activeSelf && !lv.panel1.activeSelf);
        // After sw_ykq0 is clicked, objectsList0[3] and objectsList1[3] are clicked as a pair and
        // both turn inactive.
        Click(lv.match.sw_ykq0);
        Click(lv.match.objectsList0[3]);
        Click(lv.match.objectsList1[3]);
        Assert.False(lv.match.objectsList0[3].activeSelf || lv.match.objectsList1[3].activeSelf);
        // Clicking sw_ykq0, then sw_ykq1, and confirming with trueBtn brings panel1 back and hides
        // panel2.
        Click(lv.match.sw_ykq0);
        Click(lv.match.sw_ykq1);
        Click(MenuFrame.Instance.trueBtn);
        Assert.True(lv.panel1.activeSelf && !lv.panel2.activeSelf);
        Use("d_ykq", "sw_pm");
        Event(lv.sw_dsAnim);
        Assert.Equal("sw30_cg", Result(true));
        // After the pass, AudioManager has a child at the path AudioParent/wanan.
        Assert.NotNull(AudioManager.Instance.transform.Find("AudioParent/wanan"));
    }
}
