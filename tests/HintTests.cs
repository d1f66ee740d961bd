/*
 * Covers the hint flow on level 1. GetHintNode, opened from the menu's hint button, grants the tip
 * and then the answer through its reward buttons. HintNode shows the level's hint pages in the
 * current culture and pages through them.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HintTests
{
    [Fact]
    public void RewardedAdsGrantTheTipThenTheAnswer()
    {
        Game.NewStart();
        Game.Level<LV_1>();
        Game.Click(MenuFrame.Instance.tiShiBtn);
        GetHintNode node = Game.Node<GetHintNode>();
        Assert.Equal("en_ckwzda", node.icon_wzda.sprite.name);
        Assert.Equal("en_xts", node.icon_xts.sprite.name);
        Assert.Equal("Swap the clothes between the two lines.", node.text_ts.text);
        Assert.False(node.text_ts.gameObject.activeSelf || node.btn_wzda.gameObject.activeSelf || node.btn_hdda.interactable);
        // The answer button is not interactable before the tip is taken, so this click leaves the
        // level's hint flag false.
        Game.Click(node.btn_hdda);
        Engine.Step();
        Assert.False(DataManage.Instance.levelList[0].hint);
        // Taking the tip shows its text, enables the answer button and switches the menu's hint
        // icon to the filled one.
        Game.Click(node.btn_hdts);
        Assert.True(node.text_ts.gameObject.activeSelf && node.btn_hdda.interactable);
        Assert.False(node.btn_hdts.gameObject.activeSelf);
        Assert.Equal("btn_tishiyou", MenuFrame.Instance.tiShiBtn.GetComponent<Image>().sprite.name);
        // Taking the answer writes both flags for level 1 to the level config, opens HintNode and
        // hides GetHintNode; closing HintNode brings GetHintNode back with btn_wzda shown and
        // btn_hdda hidden.
        Game.Click(node.btn_hdda);
        Assert.Contains("{\"id\":1,\"hint\":true,\"answer\":true,\"isPass\":false}", File.ReadAllText(UtilPath.levelConfigPath));
        Assert.NotNull(Game.Node<HintNode>());
        Assert.False(node.gameObject.activeSelf);
        Game.Node<HintNode>().Close();
        Engine.Step();
        Assert.True(node.btn_wzda.gameObject.activeSelf && node.gameObject.activeSelf);
        Assert.False(node.btn_hdda.gameObject.activeSelf);
    }

    [Fact]
    public void HintNodeShowsTheLevelsHintPagesAndPagesThem()
    {
        Game.NewStart(culture: "ja-JP");
        Game.Level<LV_1>();
        HintNode node = NodeManager.OpenNode<HintNode>(true, true);
        // The page at index 1 is shown and the one at index 2 is hidden; under ja-JP the page text
        // and hint icon come in Japanese.
        Assert.True(node.hintItems[1].gameObject.activeSelf);
        Assert.False(node.hintItems[2].gameObject.activeSelf);
        Assert.Equal("hint2", node.hintItems[1].image.sprite.name);
        Assert.Equal("リモコンをテレビの画面に使おう。", node.hintItems[1].text.text);
        Assert.Equal("jp_hint", node.icon_hint.sprite.name);
        Assert.False(node.leftBtn.activeSelf);
        // One click right slides content to x = -560 within 0.2 seconds, showing the left button
        // and hiding the right one; the left button slides it back to 0.
        Game.Click(node.rightBtn);
        Engine.Run(0.2f);
        Assert.Equal(-560f, node.scrollRect.content.localPosition.x);
        Assert.True(node.leftBtn.activeSelf);
        Assert.False(node.rightBtn.activeSelf);
        Game.Click(node.leftBtn);
        Engine.Run(0.2f);
        Assert.Equal(0f, node.scrollRect.content.localPosition.x);
        node.Close();
        Assert.False(node.hintItems[0].gameObject.activeSelf);
    }
}
