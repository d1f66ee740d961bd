/*
 * Checks the main screen through the Game helpers, mostly as Game.Main after Game.NewStart. The
 * facts cover the title sprite for each system culture, the sound toggle and its saved audio
 * settings, the two store buttons, the opening story, and the level select panel. NewStart(clean:
 * false) is used where a value written during one start must be read back by the next.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainScreenTests
{
    [Fact]
    public void TitleFollowsTheSystemLanguage()
    {
        // Each culture maps to its own title sprite; "zh-TW" gets ch1_mz while plain "zh" gets
        // ch_mz.
        foreach (var (culture, title) in new[] { ("ko-KR", "ko_mz"), ("zh-TW", "ch1_mz"), ("zh", "ch_mz"), ("ja-JP", "jp_mz") })
        {
            Game.NewStart(culture: culture);
            Assert.Equal(title, Game.Main.title.sprite.name);
        }
    }

    [Fact]
    public void SoundToggleMutesAndIsReadBackAtTheNextStart()
    {
        Game.NewStart();
        Game.Click(Game.Main.audioBtn);
        Assert.True(AudioManager.Instance.MusicSource.mute);
        // Mute is saved as the string "True" in the audio JSON. The next start with clean: false
        // reads it back into MusicMute and the toggle's isOn.
        Assert.Contains("\"mute\":\"True\"", File.ReadAllText(UtilPath.audioConfigPath));
        Game.NewStart(clean: false);
        Assert.True(AudioManager.Instance.MusicMute);
        Assert.True(Game.Main.audioBtn.isOn);
    }

    [Fact]
    public void RateAndMoreGamesOpenTheirStoreLinks()
    {
        Game.NewStart();
        // Console output goes to a StringWriter while the two buttons are clicked, so the logged
        // "OpenURL" lines can be searched. Standard output is restored before the asserts.
        var output = new StringWriter();
        Console.SetOut(output);
        Game.Click(Game.Main.dianZanBtn);
        Game.Click(Game.Main.moergameBtn);
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
        Assert.Contains("OpenURL " + UtilPath.androidFavoURL, output.ToString());
        Assert.Contains("OpenURL " + UtilPath.androidMoreURL, output.ToString());
    }

    [Fact]
    public void OpeningStoryShowsOnTheOpeningButtonAndOnceOnTheFirstStart()
    {
        Game.NewStart();
        // The opening button shows a BeginNode. After it is closed and one engine step runs, the
        // first start click shows the select panel along with another BeginNode. Once that one is
        // closed, a second start click shows none.
        Game.Click(Game.Main.openingBtn);
        Game.Node<BeginNode>().Close();
        Engine.Step();
        Game.Click(Game.Main.startBtn);
        Assert.True(Game.Main.selectPanel.gameObject.activeSelf);
        Game.Node<BeginNode>().Close();
        Engine.Step();
        Game.Click(Game.Main.startBtn);
        Assert.Null(Game.Node<BeginNode>());
    }

    [Fact]
    public void LevelSelectListsOpenLevelsAndOpensTheOneClickedTwice()
    {
        Game.NewStart();
        Game.LevelPrefab<LV_1>();
        MainSelectPanel panel = Game.Main.selectPanel;
        Game.Click(Game.Main.startBtn);
        // 29 items are listed by default; the next fact sees 30 once unlock1 is set.
        Assert.Equal(29, panel.Content.childCount);
        Transform one = panel.Content.GetChild(0), two = panel.Content.GetChild(1);
        // The second item is grey and clicking it selects nothing. Clicking the first item selects
        // it and sets levelIcon to the sprite "1".
        Assert.Equal(Color.grey, two.GetComponent<Image>().color);
        Game.Click(two);
        Assert.Null(panel.CurLevelItem);
        Game.Click(one);
        Assert.True(one.GetComponent<MainSelectItem>().select.activeSelf);
        Assert.Equal("1", panel.levelIcon.sprite.name);
        // backMainBtn hides the panel and resets levelIcon to img_hyaline.
        Game.Click(panel.backMainBtn);
        Assert.False(panel.gameObject.activeSelf);
        Assert.Equal("img_hyaline", panel.levelIcon.sprite.name);
        Game.Click(Game.Main.startBtn);
        // Clicking the same item twice opens level 1 and leaves Game.Main null.
        Game.Click(one);
        Game.Click(one);
        Assert.Equal(1, GameController.Instance.CurLevel);
        Assert.Null(Game.Main);
    }

    [Fact]
    public void LevelThirtyIsListedOnceUnlockOneIsSetAndOpensWithBoth()
    {
        Game.NewStart();
        // unlock1 is set through DataManage and read back on a second start with clean: false.
        // That start lists 30 items and sets maxLevel to 30, both in memory and in the settings
        // file.
        BarrierData barrier = DataManage.Instance.GetBarrierData();
        barrier.unlock1 = true;
        DataManage.Instance.SetBarrierData(barrier);
        Game.NewStart(clean: false);
        Transform content = Game.Main.selectPanel.Content;
        Assert.Equal(30, content.childCount);
        Assert.Equal(30, DataManage.Instance.GetBarrierData().maxLevel);
        Assert.Contains("\"maxLevel\":30", File.ReadAllText(UtilPath.setConfigPath));
        // Items 21 and 30, at indexes 20 and 29, both get the colour E4C28FFF, yet clicking the
        // thirtieth still sets no CurLevelItem.
        Assert.Equal(GameTool.HexToColor("E4C28FFF"), content.GetChild(20).GetComponent<Image>().color);
        Assert.Equal(GameTool.HexToColor("E4C28FFF"), content.GetChild(29).GetComponent<Image>().color);
        Game.Click(content.GetChild(29));
        Assert.Null(Game.Main.selectPanel.CurLevelItem);
    }
}
