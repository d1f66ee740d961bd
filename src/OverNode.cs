/*
 * End-of-level panel. Open hides the buttons, wires reset, home and next, shows the box ad, hides
 * the banner, and sets the animation's sizeEndAction to reveal the buttons and turn input back on.
 * SetLevel records the result, picks the images and starts that animation. A pass unlocks one more
 * level and marks the current LevelData as passed, saving both.
 */
using UnityEngine;
using UnityEngine.UI;

public class OverNode : Node
{
    public Image icon;
    public GameObject resetBtn;
    public GameObject homeBtn;
    public GameObject nextBtn;
    public CommonAnimation anim;
    bool isPass = false;

    public override void Open()
    {
        base.Open();

        ShowBtn(false);

        UIEventListener.Get(resetBtn).onClick = () =>
        {
            FrameManager.Instance.ResetFrame();
            GoogleMobileAdsMgr.Instance.BoxViewHide();
        };

        UIEventListener.Get(homeBtn).onClick = () =>
        {
            FrameManager.Instance.OpenFrame<MainFrame>(false, null);
            GoogleMobileAdsMgr.Instance.BoxViewHide();
        };

        UIEventListener.Get(nextBtn).onClick = () =>
        {
            NextLevel();
        };

        GoogleMobileAdsMgr.Instance.BoxViewShow();
        GoogleMobileAdsMgr.Instance.BannerViewHide();

        anim.sizeEndAction = () =>
        {
            ShowBtn(true);
            // Input comes back only here, after the animation, and not in Open.
            GameController.Instance.isInput = true;
        };
    }

    /// <summary>
    /// 设置关卡
    /// </summary>
    public void SetLevel(bool pass, string overName, bool isCollect = false)
    {
        isPass = pass;
        if (isPass)
        {
            //解锁关卡
            BarrierData data = DataManage.Instance.GetBarrierData();
            data.UpUnlockLevel(1);
            DataManage.Instance.SetBarrierData(data);

            LevelData ld = DataManage.Instance.levelList.Find(p => p.id == GameController.Instance.CurLevel);
            ld.isPass = true;
            DataManage.Instance.SetLevelData(ld);
        }

        anim.GetComponent<Image>().SetImageSprite(UtilPath.com + (isPass ? "btn_clear" : "btn_gameover"), false);
        icon.SetImageSprite(UtilPath.over + overName, true);
        anim.Play();
    }

    void ShowBtn(bool bo)
    {
        resetBtn.gameObject.SetActive(bo);
        homeBtn.gameObject.SetActive(bo);
        // Next appears only for a pass.
        nextBtn.gameObject.SetActive(bo && isPass);
    }

    private void NextLevel()
    {
        GoogleMobileAdsMgr.Instance.BoxViewHide();
        int curLevel = GameController.Instance.CurLevel + 1;

        // Example: CurLevel 5 with maxLevel 5 gives 6 > 5, so the end tip appears; with maxLevel
        // 6, the frame path is UtilPath.frameLv plus 6.
        if (curLevel > DataManage.Instance.GetBarrierData().maxLevel)
        {
            TipManager.Instance.OpenTip(TipType.ChooseTip, "The End", 0, () =>
            {
                FrameManager.Instance.OpenFrame<MainFrame>(false, null).selectPanel.Show();
            }, null);
        }
        else
        {
            FrameManager.Instance.OpenFrame(UtilPath.frameLv + curLevel, true, null);
        }
    }

    public override void Close(bool isOpenLast = false)
    {
        base.Close(isOpenLast);
        // Hides the box ad whenever the panel closes.
        GoogleMobileAdsMgr.Instance.BoxViewHide();
    }
}
