/*
 * Shows the hint panel for the current level. Init picks icons by game language, wires the three
 * buttons, and fills the hint text from the first HintData whose Level matches CurLevel. Open
 * registers SetBtnState on DataManage.onUpdataLevel and applies it once with the current
 * LevelData. Close removes that registration, so button visibility follows level data changes
 * while the panel is open. The answer button goes through UnityAdsMgr and opens HintNode only when
 * the ads manager invokes its result callback.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GetHintNode : Node
{
    public Text text_ts;
    public Image icon_hint;
    public Image icon_xts;
    public Image icon_hdts;
    public Image icon_hdda;
    public Image icon_wzda;

    public Button btn_hdts;
    public Button btn_hdda;
    public Button btn_wzda;

    public List<GameObject> btnList;

    public override void Init()
    {
        base.Init();
        string lang = GameController.Instance.gameLanguage;
        icon_wzda.SetImageSprite(UtilPath.lang + lang + "_ckwzda", true);
        icon_hdts.SetImageSprite(UtilPath.lang + lang + "_hdts", true);
        icon_hdda.SetImageSprite(UtilPath.lang + lang + "_hdda", true);
        icon_hint.SetImageSprite(UtilPath.lang + lang + "_hint", true);
        icon_xts.SetImageSprite(UtilPath.lang + lang + "_xts", true);
        btn_hdts.onClick.AddListener(ClickTishi);
        btn_hdda.onClick.AddListener(ClickDaAn);
        btn_wzda.onClick.AddListener(ClickHint);
        HintData data = DataManage.Instance.hintList.Find(p => p.Level == GameController.Instance.CurLevel);
        text_ts.text = LTLocalization.GetText("t" + data.Id);
        foreach (var item in btnList)
        {
            UIEventListener.Get(item).onClickGo = GameController.Instance.OtherGame;
        }
    }

    public override void Open()
    {
        base.Open();
        DataManage.Instance.onUpdataLevel.Add(SetBtnState);
        SetBtnState(DataManage.Instance.levelList.Find(p => p.id == GameController.Instance.CurLevel));
    }

    void ClickHint()
    {
        NodeManager.OpenNode<HintNode>(true, true);
    }

    void ClickDaAn()
    {
        UnityAdsMgr.Instance.OnClick();
        // The callback is assigned after OnClick returns and clears itself after opening HintNode,
        // so it runs at most once per assignment.
        UnityAdsMgr.Instance.onUpdataResult = () => 
        {
            NodeManager.OpenNode<HintNode>(true, true);
            UnityAdsMgr.Instance.onUpdataResult = null;
        };
    }

    void ClickTishi()
    {
        UnityAdsMgr.Instance.OnClick();
    }

    void FavoApp()
    {
        GameController.Instance.DianZan();
    }

    void SetBtnState(LevelData data)
    {
        // When data.hint is true, the text shows and its ad button hides. data.answer swaps the
        // answer link and the ad answer button the same way, and that button can be pressed only
        // when hint is true.
        text_ts.gameObject.SetActive(data.hint);
        btn_hdts.gameObject.SetActive(!data.hint);
        btn_wzda.gameObject.SetActive(data.answer);
        btn_hdda.gameObject.SetActive(!data.answer);
        btn_hdda.interactable = data.hint;
    }

    public override void Close(bool isOpenLast = true)
    {
        // Always closes with false, whatever isOpenLast is.
        DataManage.Instance.onUpdataLevel.Rmv(SetBtnState);
        base.Close(false);
    }
}
