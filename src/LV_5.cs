/*
 * Each use of d_xg, d_pg, d_hlb or d_xd shows that item's sprite on shiwu at native size, plays
 * sw_zhuAnim and counts the use in eatNum. When sw_zhuAnim ends, the count and isXd decide whether
 * to reset for another item, show sw_shi or play sw_ecAnim. d_ykq ends with OverFrame(true), and
 * the dyx_dj toggle grants an item that reveals sw_pm and sw_dyx. sw_ma, sw_shiAnim and sw_ecAnim
 * each lead to OverFrame(false).
 */
using UnityEngine;
using UnityEngine.UI;

public class LV_5:LevelFrame
{
    public Image shiwu;
    public GameObject d_xg;
    public GameObject d_pg;
    public GameObject d_hlb;
    public GameObject d_ykq;
    public GameObject d_xd;
    public GameObject sw_zhu;
    public GameObject sw_shi;
    public GameObject sw_pm;
    public GameObject sw_dyx;
    public RadioButton sw_ma;
    public RadioButton dyx_dj;
    public MyAnimEvent sw_zhuAnim;
    public MyAnimEvent sw_zbjAnim;
    public MyAnimEvent sw_shiAnim;
    public MyAnimEvent sw_ecAnim;
    public MyAnimEvent sw_dsAnim;
    /// <summary>
    /// Incremented right after sw_zhuAnim.Play in each food branch; the end handler compares it
    /// against 3.
    /// </summary>
    int eatNum = 0;
    /// <summary>
    /// Set once d_xd is used and never cleared.
    /// </summary>
    bool isXd = false;
    public override void Open()
    {
        base.Open();
        UIEventListener.Get(d_xg).onClick = delegate
        {
            MenuFrame.Instance.AddGoods(d_xg, UseGoods);
        };
        UIEventListener.Get(d_pg).onClick = delegate
        {
            MenuFrame.Instance.AddGoods(d_pg, UseGoods);
        };
        UIEventListener.Get(d_hlb).onClick = delegate
        {
            MenuFrame.Instance.AddGoods(d_hlb, UseGoods);
        };
        UIEventListener.Get(d_ykq).onClick = delegate
        {
            MenuFrame.Instance.AddGoods(d_ykq, UseGoods);
        };
        UIEventListener.Get(d_xd).onClick = delegate
        {
            MenuFrame.Instance.AddGoods(d_xd, UseGoods);
        };
        UIEventListener.Get(sw_shi).onClick = delegate 
        {
            sw_shiAnim.Play();
        };
        dyx_dj.onValueChange = delegate (bool a) 
        {
            // Each toggle change grants dyx_dj by name; using that item reveals sw_pm and sw_dyx.
            MenuFrame.Instance.AddGoods(dyx_dj.name, UseGoods);
        };
        sw_shiAnim.onEndPlayEvent = delegate 
        {
            OverFrame(false, "sw5_sb");
        };
        sw_ecAnim.onEndPlayEvent = delegate
        {
            OverFrame(false, "sw5_sb");
        };
        sw_dsAnim.onEndPlayEvent = delegate
        {
            OverFrame(true, "sw_cg");
        };
        sw_ma.onValueChange = delegate(bool a)
        {
            OverFrame(false, "sw_sb");
        };
        sw_zhuAnim.onEndPlayEvent = delegate 
        {
            // Example: d_xg, d_pg, then d_xd reaches eatNum 3 with isXd set, so sw_shi appears and
            // clicking it plays sw_shiAnim, then OverFrame(false). Three items without d_xd play
            // sw_ecAnim instead.
            if (eatNum>=3)
            {
                if (isXd)
                {
                    sw_shi.SetActive(true);
                }
                else
                {
                    sw_ecAnim.Play();
                }
            }
            else
            {
                // Below three, sw_zhu is shown again and the animation hidden, ready for the next
                // item.
                sw_zhu.SetActive(true);
                sw_zhuAnim.Hide();
            }
        };
    }
    public override void UseGoods(string goodsName, GameObject zoneGo)
    {
        base.UseGoods(goodsName, zoneGo);
        if (d_xg.name == goodsName)
        {
            shiwu.sprite = d_xg.GetComponent<Image>().sprite;
            shiwu.SetNativeSize();
            sw_zhuAnim.Play();
            eatNum++;
        }
        else if (d_pg.name == goodsName)
        {
            shiwu.sprite = d_pg.GetComponent<Image>().sprite;
            shiwu.SetNativeSize();
            sw_zhuAnim.Play();
            eatNum++;
        }
        else if (d_hlb.name == goodsName)
        {
            shiwu.sprite = d_hlb.GetComponent<Image>().sprite;
            shiwu.SetNativeSize();
            sw_zhuAnim.Play();
            eatNum++;
        }
        else if (d_xd.name == goodsName)
        {
            isXd = true;
            shiwu.sprite = d_xd.GetComponent<Image>().sprite;
            shiwu.SetNativeSize();
            if (eatNum == 0)
            {
                // Only when d_xd is the first item: the end handler is replaced by
                // sw_zbjAnim.Play, so later sw_zhuAnim ends no longer check eatNum.
                sw_zhuAnim.onEndPlayEvent = sw_zbjAnim.Play;
            }
            sw_zhuAnim.Play();
            eatNum++;
        }
        else if (d_ykq.name == goodsName)
        {
            sw_dsAnim.Play();
        }
        else if (dyx_dj.name == goodsName)
        {
            sw_pm.SetActive(true);
            sw_dyx.SetActive(true);
        }
    }
}
