/*
 * Reveals hidden CanvasGroups one click at a time, then offers ykq_dj. Each click fades a group
 * in, stops it taking further interaction and updates ratio as "n/4"; the fourth click plays
 * sw_ykqAnim. Collecting ykq_dj hides sw_ykqAnim and fades the groups out again. Using ykq_dj wins
 * on zone "sw_pm" and loses on "sw16_pm".
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LV_16 : LevelFrame
{
    public Text ratio;
    public GameObject ykq_dj;
    public MyAnimEvent sw_dsAnim;
    public MyAnimEvent sw_maAnim;
    public MyAnimEvent sw_ykqAnim;
    public List<CanvasGroup> canvasList;
    int curNum;
    public override void Open()
    {
        base.Open();

        sw_dsAnim.onEndPlayEvent = () =>
        {
            OverFrame(true, "sw_cg");
        };

        sw_maAnim.onEndPlayEvent = () =>
        {
            OverFrame(false, "sw10_sb");
        };

        UIEventListener.Get(ykq_dj).onClick = ClickYkq;

        foreach (var item in canvasList)
        {
            // Each loop pass captures its own item, so every group's handler reveals that same
            // group.
            UIEventListener.Get(item.gameObject).onClick = () =>
            {
                ClickCanvas(item);
            };
            item.alpha = 0;
        }
    }

    private void ClickYkq()
    {
        sw_ykqAnim.Hide();
        MenuFrame.Instance.AddGoods(ykq_dj, UseGoods);
        foreach (var item in canvasList)
        {
            // Only alpha is reset here; curNum and each group's interaction flags are left as they
            // are.
            item.alpha = 0;
        }
    }

    void ClickCanvas(CanvasGroup can)
    {
        ++curNum;
        can.alpha = 1;
        // Turning off interaction and raycasts lets each group be counted once. Example: the
        // fourth distinct click shows "4/4" and plays sw_ykqAnim.
        can.interactable = false;
        can.blocksRaycasts = false;
        ratio.text = curNum + "/4";
        if (curNum == 4)
        {
            sw_ykqAnim.Play();
        }
    }

    public override void UseGoods(string goodsName, GameObject zoneGo)
    {
        base.UseGoods(goodsName, zoneGo);
        if (ykq_dj.name == goodsName)
        {
            if (zoneGo.name == "sw_pm")
            {
                sw_dsAnim.Play();
            }
            else if (zoneGo.name == "sw16_pm")
            {
                sw_maAnim.Play();
            }
        }
    }
}
