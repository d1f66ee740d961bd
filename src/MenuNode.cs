/*
 * Pause menu that binds the sound slider to AudioManager.SoundValue and wires the home, reset,
 * guide, like, hint and other-game buttons to the frame, node and game controllers.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MenuNode : Node
{
    public Button resetBtn;
    public Button homeBtn;
    public Button guideBtn;
    public Button dianzanBtn;
    public Slider slider;
    public Image tishiBtn;

    public List<GameObject> btnList;

    public override void Init()
    {
        base.Init();
        // The slider is set before its listener is added, so this first value is not written back
        // to AudioManager.
        slider.value = AudioManager.Instance.SoundValue;
        slider.onValueChanged.AddListener(SetAudioValue);
        tishiBtn.SetImageSprite(UtilPath.lang + GameController.Instance.gameLanguage + "_ckts", false);
    }

    public override void Open()
    {
        base.Open();
        homeBtn.onClick.AddListener(() =>
        {
            // Opening MainFrame leaves the level; reset instead reloads the current frame through
            // ResetFrame.
            FrameManager.Instance.OpenFrame<MainFrame>(false, null);
        });
        resetBtn.onClick.AddListener(() =>
        {
            FrameManager.Instance.ResetFrame();
        });

        guideBtn.onClick.AddListener(() =>
        {
            NodeManager.OpenNode<GuideNode>(false, true);
        });

        dianzanBtn.onClick.AddListener(() =>
        {
            GameController.Instance.DianZan();
        });

        UIEventListener.Get(tishiBtn.gameObject).onClick = () =>
        {
            NodeManager.OpenNode<GetHintNode>(true, true);
        };
        foreach (var item in btnList)
        {
            UIEventListener.Get(item).onClickGo = GameController.Instance.OtherGame;
        }
    }

    void SetAudioValue(float value)
    {
        AudioManager.Instance.SoundValue = value;
    }

    public override void Close(bool isOpenLast = true)
    {
        // Always closes with false, then removes the slider listener added in Init.
        base.Close(false);
        slider.onValueChanged.RemoveAllListeners();
    }
}
