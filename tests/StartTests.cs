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
    }
}
