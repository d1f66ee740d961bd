/*
 * Lists the current level's hints in a horizontal scroll view with two arrow buttons. Open fills
 * the pooled HintItem entries, resets the content to x = 0 and sets arrow visibility. MoveTo
 * animates the content between x = 0 and x = -560 through CommonAnimation and refreshes the arrows
 * when the animation ends. Close hides every pooled item.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HintNode : Node
{
    public List<HintItem> hintItems = new List<HintItem>();

    public Transform grid;
    public Image icon_hint;
    public ScrollRect scrollRect;
    public GameObject leftBtn;
    public GameObject rightBtn;

    public override void Open()
    {
        base.Open();
        List<HintData> data = DataManage.Instance.hintList.FindAll(p => p.Level == GameController.Instance.CurLevel);
        for (int i = 0; i < data.Count; i++)
        {
            // Items are filled only when the pool holds at least as many entries as there are
            // hints; with fewer, none are shown.
            if (hintItems.Count >= data.Count)
            {
                hintItems[i].gameObject.SetActive(true);
                hintItems[i].Init(data[i]);
            }
        }

        icon_hint.SetImageSprite(UtilPath.lang + GameController.Instance.gameLanguage + "_hint", true);

        UIEventListener.Get(leftBtn).onClick = () =>
        {
            MoveTo(true);
        };

        UIEventListener.Get(rightBtn).onClick = () =>
        {
            MoveTo(false);
        };

        scrollRect.content.transform.localPosition = Vector3.zero;
        // The content was just set to 0, so the left arrow starts hidden and the right arrow shows
        // only when there are two or more hints.
        leftBtn.SetActive(data.Count > 1 && scrollRect.content.transform.localPosition.x != 0);
        rightBtn.SetActive(data.Count > 1 && scrollRect.content.transform.localPosition.x != -560f);
    }

    void MoveTo(bool isOn)
    {
        CommonAnimation anim = scrollRect.content.gameObject.GetCom<CommonAnimation>();
        anim.time = 0.1f;
        anim.point = true;
        anim.pointList.Clear();
        anim.pointList.Add(scrollRect.content.transform.localPosition);
        // The target is x = 0 for the left arrow (isOn true) and x = -560 for the right.
        anim.pointList.Add(new Vector3(isOn ? 0 : -560, 0f));
        anim.pointEndAction = () => 
        {
            leftBtn.SetActive(scrollRect.content.transform.localPosition.x != 0);
            rightBtn.SetActive(scrollRect.content.transform.localPosition.x != -560f);
        };
        anim.Play();
    }

    public override void Close(bool isOpenLast = false)
    {
        base.Close(isOpenLast);
        foreach (var item in hintItems)
        {
            item.gameObject.SetActive(false);
        }
    }
}
