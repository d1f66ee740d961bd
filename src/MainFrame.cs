/*
 * Main menu frame. On Open it hides the level panel, initialises DataManage before the panel
 * builds items from that data, sets the localised title and fills the panel. It then binds the
 * audio toggle and buttons and starts background music.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainFrame : Frame
{
    public Toggle audioBtn;

    public Image title;

    public Image startBtn;

    public GameObject dianZanBtn;

    public GameObject openingBtn;

    public GameObject moergameBtn;//跳到更多游戏按键
    public MainSelectPanel selectPanel;

    public override void Open()
    {
        base.Open();
        selectPanel.Init();
        DataManage.Instance.Init();
        SetTitleIcon();
        selectPanel.Open();
        // isOn is set before the listener is added, so loading the saved mute state does not call
        // AudioPlay.
        audioBtn.isOn = AudioManager.Instance.MusicMute;
        audioBtn.onValueChanged.AddListener(AudioPlay);
        UIEventListener.Get(startBtn.gameObject, AudioSoundType.None).onClick = delegate ()
        {
            ClickStart(); 
        };
        UIEventListener.Get(dianZanBtn, AudioSoundType.None).onClick = delegate ()
        {
            GameController.Instance.DianZan();
        };
        UIEventListener.Get(openingBtn, AudioSoundType.None).onClick = delegate ()
        {
            NodeManager.OpenNode<BeginNode>(true, true);
            
        };
        UIEventListener.Get(moergameBtn, AudioSoundType.None).onClick = delegate ()
        {
            ClickMoerGame();
        };
        AudioManager.Instance.PlayMusic(AudioSoundType.bg);
        ShowHideBtn(true);
    }
    public void ShowCollect()
    {
    }
    private void ClickMoerGame() //跳转更多游戏
    {
        GameController.Instance.MoerGame();
    }

    private void ClickStart()
    {
        selectPanel.Show();
        BarrierData data = DataManage.Instance.GetBarrierData();
        // The opening node is shown once, on the first start while unlockLevel is 1; the stored
        // "isGet" key stops it on later calls.
        if (data.unlockLevel == 1 && !PlayerPrefs.HasKey("isGet"))
        {
            PlayerPrefs.SetInt("isGet", 1);
            NodeManager.OpenNode("BeginNode", true, true);
        }
    }

    private void SetTitleIcon()
    {
        // Relies on gameLanguage set in GameController.Start. "jp" stays as is, Korean systems get
        // "ko", and Chinese other than plain SystemLanguage.Chinese gets "ch1". For example,
        // ChineseSimplified gives the sprite lang + "ch1_mz".
        string language = GameController.Instance.gameLanguage;
        if (language == "en")
        {
            language = Application.systemLanguage == SystemLanguage.Korean ? "ko" : "en";
        }
        else if (language == "ch")
        {
            language = Application.systemLanguage != SystemLanguage.Chinese ? "ch1" : "ch";
        }
        GameTool.SetImageSprite(title, UtilPath.lang + language + "_mz", true);
    }

    private void AudioPlay(bool isOn)
    {
        AudioManager.Instance.MuteAllSound(isOn);
    }

    private void ShowHideBtn(bool bo)
    {
        // Covers the audio, start and like buttons only; openingBtn and moergameBtn are left as
        // they are.
        audioBtn.gameObject.SetActive(bo);
        startBtn.gameObject.SetActive(bo);
        dianZanBtn.gameObject.SetActive(bo);
    }
}
