/*
 * Checks what NewStart sets up: frame rate, canvas match, language, main frame, title sprite and
 * music. The second fact starts on a portrait 1080 by 1920 screen and restores 1920 by 1080 in
 * finally, so later facts see the default again.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartOpensTheMainScreen()
    {
        Game.NewStart();
        Assert.Equal(60, Application.targetFrameRate);
        Assert.Equal(1, FrameManager.Instance.GetComponent<CanvasScaler>().matchWidthOrHeight);
        Assert.Equal("en", GameController.Instance.gameLanguage);
        Assert.Same(Game.Main, FrameManager.Instance.MainFrame);
        Assert.Equal("en_mz", Game.Main.title.sprite.name);
        Assert.Equal("bg", AudioManager.Instance.MusicSource.clip.name);
        Assert.Equal(0.6f, AudioManager.Instance.MusicValue);
    }

    [Fact]
    public void TallScreenMatchesTheCanvasWidth()
    {
        Screen.SetResolution(1080, 1920, true);
        try
        {
            Game.NewStart();
            // On this tall screen, matchWidthOrHeight is 0 and canvasScale is 1080 / 1920 =
            // 0.5625, while the default start gives a match of 1.
            Assert.Equal(0, FrameManager.Instance.GetComponent<CanvasScaler>().matchWidthOrHeight);
            Assert.Equal(1080f / 1920f, FrameManager.canvasScale);
        }
        finally { Screen.SetResolution(1920, 1080, true); }
    }
}
