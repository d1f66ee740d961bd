/*
 * Tests for the game's shared systems: ad display and reloading, press ripples, audio playback and
 * settings, the MyTime timer, SetTimeout callbacks, CommonAnimation tweens and the DataManage save
 * files. Each test begins with NewStart, drives play through the static Game helpers (Engine.Run,
 * Engine.Step, Input.Press, Click, Level), and checks the results through public state or through
 * private fields read by reflection. NewStart(clean: false) restarts over the existing saves, so
 * the tests can check which settings and level data survive a restart.
 */
using System;
using System.IO;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class SystemsTests
{
    /// <summary>
    /// Reads a private instance field by its exact name. GetField returns null for a misspelled or
    /// renamed field, so the test then fails with a NullReferenceException rather than a clear
    /// message.
    /// </summary>
    static T Field<T>(object o, string name) { return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o); }

    /// <summary>
    /// Fetches one of the ad manager's private Ad fields, such as "BoxView", "BannerView" or
    /// "interstitialAd".
    /// </summary>
    static Ad Ad(string name) { return Field<Ad>(GoogleMobileAdsMgr.Instance, name); }

    [Fact]
    public void AdsShowWithLevelsAndResultsAndReloadAfterFailuresAndCloses()
    {
        NewStart();
        Assert.True(Ad("BoxView").Loaded && !Ad("BoxView").IsShowing && !Ad("BannerView").IsShowing);
        LV_12 lv = Level<LV_12>();
        Assert.True(Ad("BannerView").IsShowing);
        Assert.True(Ad("interstitialAd").Loaded);
        // Opening the level's over frame brings up the box ad only after a delay, which is why the
        // check below comes after 1.7 seconds of engine time.
        lv.OverFrame(true, "sw_cg");
        Engine.Run(1.7f);
        Assert.True(Ad("BoxView").IsShowing && !Ad("BannerView").IsShowing);
        Click(Node<OverNode>().homeBtn);
        Assert.False(Ad("BoxView").IsShowing || Ad("BannerView").IsShowing);
        // Enough time passes here for the interstitial to be due, so entering the next level uses
        // it up and leaves it unloaded until a further 121 seconds have run.
        Engine.Run(121, 1);
        Level<LV_12>();
        Assert.False(Ad("interstitialAd").Loaded);
        Engine.Run(121, 1);
        Assert.True(Ad("interstitialAd").Loaded);
        string banner = UtilPath.androidBannerAdId, unity = UtilPath.unityAdsAndroidId;
        // Blank ad IDs make the banner and Unity ad loads fail. The finally block restores the IDs
        // so that later tests start with working values.
        UtilPath.androidBannerAdId = UtilPath.unityAdsAndroidId = "";
        try
        {
            NewStart();
            Assert.False(Ad("BannerView").Loaded);
            // Sets only the manager's private banner ID. The retry then picks up the valid ID: the
            // banner is still unloaded after 29 seconds and loaded by 31.
            typeof(GoogleMobileAdsMgr).GetField("_bannerAdId", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(GoogleMobileAdsMgr.Instance, banner);
            Engine.Run(29, 1);
            Assert.False(Ad("BannerView").Loaded);
            Engine.Run(2, 1);
            Assert.True(Ad("BannerView").Loaded);
            Level<LV_12>();
            UnityAdsMgr.Instance.OnClick();
            Engine.Step();
            // With the Unity ads ID left blank, clicking the ad grants no hint, so level index 11
            // (level 12, the one just entered) keeps hint false.
            Assert.False(DataManage.Instance.levelList[11].hint);
        }
        finally { UtilPath.androidBannerAdId = banner; UtilPath.unityAdsAndroidId = unity; }
    }

    [Fact]
    public void PressOnAnEffectsElementPlaysARippleThereAndReusesAFinishedOne()
    {
        NewStart();
        ClickEffects prefab = Prefab<ClickEffects>("Effect/ClickEffects");
        // Turning on playOnEnable lets the ripple's animations run as soon as the effect is
        // activated.
        prefab.anim.playOnEnable = prefab.anim1.playOnEnable = true;
        Transform canvas = FrameManager.Instance.canvas.transform;
        Image target = Scene.Child<Image>(canvas.gameObject, "Target");
        Input.Press(new Vector2(1000, 560));
        Engine.Step();
        // A press on an untagged element makes no ripple. Only elements tagged "Effects" spawn
        // one.
        Assert.Null(canvas.Find("ClickEffects"));
        target.tag = "Effects";
        Input.Press(new Vector2(1000, 560));
        Engine.Step();
        ClickEffects effect = canvas.Find("ClickEffects").GetComponent<ClickEffects>();
        // The ripple is placed in canvas-local space. The presses at (1000,560) and (980,540) give
        // (40,20) and (20,0), so the local position moves by exactly the difference between the
        // two presses.
        Assert.Equal(new Vector3(40, 20, 0), effect.transform.localPosition);
        Assert.True(effect.gameObject.activeSelf && !effect.isPlaying);
        Engine.Run(0.6f);
        // After 0.6 seconds the effect reports isPlaying and has deactivated itself, which marks
        // it as finished and free for reuse.
        Assert.True(effect.isPlaying && !effect.gameObject.activeSelf);
        // While isInput is false, presses make no ripple, even on a tagged element.
        GameController.Instance.isInput = false;
        Input.Press(new Vector2(1000, 560));
        Engine.Step();
        Assert.False(effect.gameObject.activeSelf);
        GameController.Instance.isInput = true;
        Input.Press(new Vector2(980, 540));
        Engine.Step();
        Assert.True(effect.gameObject.activeSelf);
        Assert.Equal(new Vector3(20, 0, 0), effect.transform.localPosition);
        // The second ripple reuses the finished instance instead of adding another canvas child.
        Assert.Same(effect, canvas.Find("ClickEffects").GetComponent<ClickEffects>());
    }

    [Fact]
    public void AudioManagerPlaysMusicSoundsAndTemporarySoundsAndKeepsItsSettings()
    {
        NewStart();
        AudioManager audio = AudioManager.Instance;
        // PlayMusic keeps a volume set directly on the source, even when it switches clips.
        audio.MusicSource.volume = 0.1f;
        audio.PlayMusic(AudioSoundType.bg);
        Assert.Equal(0.1f, audio.MusicSource.volume);
        audio.PlayMusic(AudioSoundType.BG2);
        Assert.Equal("BG2", audio.MusicSource.clip.name);
        Assert.Equal(0.1f, audio.MusicSource.volume);
        audio.PauseAllSound();
        Assert.False(audio.MusicSource.isPlaying);
        audio.ResumeAllSound();
        Assert.True(audio.MusicSource.isPlaying);
        audio.StopMusic();
        Assert.False(audio.MusicSource.isPlaying);
        audio.PlaySound(AudioSoundType.goods_get);
        Assert.True(audio.IsSoundPlaying);
        audio.StopSound();
        Assert.False(audio.IsSoundPlaying);
        // A looping temporary sound is keyed by its sound type. Asking for the same type again
        // returns the same AudioSource and only changes its volume.
        AudioSource loop = audio.PlayTempSound(AudioSoundType.canjiao_a, 0, true);
        Assert.True(loop.loop && loop.isPlaying);
        Assert.Same(loop, audio.PlayTempSound(AudioSoundType.canjiao_a, 0.3f));
        Assert.Equal(0.3f, loop.volume);
        audio.StopSound(AudioSoundType.canjiao_a);
        Assert.False(loop.isPlaying);
        audio.ClearAllTempAudio();
        // A step is needed before checking, because the temporary audio objects are gone only
        // after the next frame.
        Engine.Step();
        Assert.Null(audio.transform.Find("AudioParent/canjiao_a"));
        // MuteSource does not change MusicMute, but MuteAllSound does. The restart below shows
        // that MusicMute and SoundValue are persisted.
        audio.MuteSource(true);
        Assert.False(audio.MusicMute);
        audio.MuteAllSound(true);
        audio.SoundValue = 0.5f;
        NewStart(clean: false);
        Assert.True(AudioManager.Instance.MusicMute);
        Assert.Equal(0.5f, AudioManager.Instance.SoundValue);
        Assert.Equal(0.3f, AudioManager.Instance.MusicValue, 3);
    }

    [Fact]
    public void MyTimeTicksPausesLoopsCancelsAndResets()
    {
        NewStart();
        int starts = 0, updates = 0, ends = 0, loops = 0, cancels = 0;
        var timer = new MyTime(1) { OnStart = () => starts++, OnUpdate = () => updates++, OnEnd = () => ends++, OnCancel = () => cancels++ };
        timer.Start();
        Engine.Run(0.5f);
        // With a 1-second timer, 0.5 seconds of running gives a Ratio of about 0.5. The second
        // spent paused does not count, so the timer ends only after 1.1 seconds of unpaused time,
        // and it fires OnEnd once.
        Assert.InRange(timer.Ratio, 0.45f, 0.55f);
        timer.Pause();
        Engine.Run(1f);
        Assert.Equal(0, ends);
        timer.Continue();
        Engine.Run(0.6f);
        Assert.Equal(1, starts);
        Assert.Equal(1, ends);
        Assert.True(updates > 80);
        Assert.Equal(0, timer.Ratio);
        // Once finished, the timer stays ended. Further time fires no second OnEnd.
        Engine.Run(0.5f);
        Assert.Equal(1, ends);
        var repeat = new MyTime(0.2f, true);
        repeat.OnLoop = () => loops++;
        repeat.Start();
        Engine.Run(0.5f);
        // A 0.2-second looping timer fires OnLoop at 0.2 and 0.4 seconds within 0.5 seconds, which
        // gives 2 loops.
        Assert.Equal(2, loops);
        repeat.Cancel();
        repeat.OnCancel = () => cancels++;
        // OnCancel is set only after the first Cancel. Calling Cancel again on the already
        // cancelled timer still invokes it once, and no more loops follow.
        repeat.Cancel();
        Engine.Run(0.5f);
        Assert.Equal(2, loops);
        Assert.Equal(1, cancels);
    }

    [Fact]
    public void SetTimeoutCallsAfterItsDelayUnlessRemoved()
    {
        NewStart();
        int calls = 0, kept = 0;
        Action call = () => calls++;
        SetTimeout.add(0.5f, call);
        Engine.Run(0.4f);
        Assert.Equal(0, calls);
        Engine.Run(0.2f);
        Assert.Equal(1, calls);
        SetTimeout.add(0.5f, call);
        // remove drops the pending call for that delegate. RemoveAll drops the re-added one too,
        // but keeps the callback added with the true flag, so kept reaches 1 while calls stays 1.
        SetTimeout.remove(call);
        SetTimeout.add(0.5f, call);
        SetTimeout.add(0.5f, () => kept++, true);
        SetTimeout.RemoveAll();
        Engine.Run(0.6f);
        Assert.Equal(1, calls);
        Assert.Equal(1, kept);
    }

    [Fact]
    public void CommonAnimationMovesFadesSizesAndTurnsThenCallsItsEndActions()
    {
        NewStart();
        CommonAnimation anim = Scene.Child<CommonAnimation>(FrameManager.Instance.gameObject, "Anim");
        anim.gameObject.AddComponent<CanvasGroup>();
        string ended = "";
        anim.point = anim.alpha = anim.size = anim.angle = anim.isLoop = true;
        anim.pointList.AddRange(new[] { Vector3.zero, new Vector3(100, 0), new Vector3(100, 100) });
        anim.alphaList.AddRange(new[] { 1f, 0f });
        anim.alphaDelayTime = 0.5f;
        anim.sizeList.AddRange(new[] { Vector2.zero, new Vector2(40, 20) });
        anim.angleList.AddRange(new[] { 0f, 90f });
        anim.pointEndAction = () => ended += "point ";
        anim.alphaEndAction = () => ended += "alpha ";
        anim.sizeEndAction = () => ended += "size ";
        anim.angleEndAction = () => ended += "angle ";
        anim.Play();
        // After 0.25 seconds the position is near the second point (100,0), while alpha is still 1
        // because of its 0.5-second delay.
        Engine.Run(0.25f);
        Assert.InRange(anim.transform.localPosition.x, 95, 100);
        Assert.Equal(1f, anim.cg.alpha);
        Engine.Run(0.3f);
        Assert.Equal(new Vector3(100, 100, 0), anim.transform.localPosition);
        Assert.Equal(new Vector2(40, 20), ((RectTransform)anim.transform).sizeDelta);
        // Point and size finish and call their end actions while isLoop is still true. Angle and
        // alpha end only after looping is turned off, in that order.
        Assert.Equal("point size ", ended);
        anim.isLoop = false;
        Engine.Run(0.5f);
        Assert.Equal(0f, anim.cg.alpha);
        Assert.Equal(90f, anim.transform.localEulerAngles.z);
        Assert.Equal("point size angle alpha ", ended);
    }

    [Fact]
    public void DataSeedsTheSavesThenReadsThemAndTellsListenersAfterSaving()
    {
        NewStart();
        // On a clean start, the level save is seeded as an exact copy of the bundled
        // Resources/Level.json.
        Assert.Equal(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources/Level.json")), File.ReadAllText(UtilPath.levelConfigPath));
        Assert.Equal(1, DataManage.Instance.GetBarrierData().unlockLevel);
        Assert.Equal(31, DataManage.Instance.hintList.Count);
        Assert.Equal(64, DataManage.Instance.goodsList.Count);
        LevelData level = DataManage.Instance.levelList[4];
        level.isPass = true;
        string saved = null;
        // The listener reads the save file when it is called, so the captured text shows that
        // SetLevelData writes the file before it notifies listeners.
        DataManage.Instance.onUpdataLevel.Add(d => saved = d.id + File.ReadAllText(UtilPath.levelConfigPath));
        DataManage.Instance.SetLevelData(level);
        // Index 4 holds the level with id 5, so the captured string begins with "5" followed by
        // the saved JSON array.
        Assert.Contains("5[", saved);
        Assert.Contains("{\"id\":5,\"hint\":false,\"answer\":false,\"isPass\":true}", saved);
        // Rewriting the settings file directly and then restarting without cleaning checks that
        // unlockLevel is read back from disk.
        File.WriteAllText(UtilPath.setConfigPath, "{\"maxLevel\":29,\"unlockLevel\":7,\"unlock1\":false,\"unlock2\":false}");
        NewStart(clean: false);
        Assert.True(DataManage.Instance.levelList[4].isPass);
        Assert.Equal(7, DataManage.Instance.GetBarrierData().unlockLevel);
    }
}
