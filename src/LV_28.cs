/*
 * Combines a rotatable ClickClock, a toggle, a pair of swappable images and two collectible items
 * in one level. d_bqg dropped on the sw28_men zone shows sw_bqg, and clicking sw_bqg takes the
 * item back and hides it. Whether sw_bqg is showing decides both whether the image pair can flip
 * and which animation d_ykq triggers. The clock's current angle decides what the toggle does.
 */
using UnityEngine;
using UnityEngine.UI;

public class LV_28 : LevelFrame
{
    public GameObject d_bqg;
    public GameObject d_ykq;
    public GameObject sw_bqg;
    public GameObject sw_men;
    public GameObject sw_meng;
    public GameObject sw_menk;
    public ClickClock mclock;
    public RadioButton sw_lwh;
    public MyAnimEvent sw_dsAnim;
    public MyAnimEvent sw28_dsAnim;
    public MyAnimEvent sw_zdAnim;
    public MyAnimEvent sw_maAnim;
    public MyAnimEvent sw_hpAnim;
    public MyAnimEvent sw_hpAnim1;
    public override void Open()
    {
        base.Open();
        mclock.Open();
        sw_dsAnim.onEndPlayEvent = delegate
        {
            OverFrame(true, "sw_cg");
        };
        sw_maAnim.onEndPlayEvent = delegate
        {
            OverFrame(false, "sw_sb");
        };
        sw_zdAnim.onEndPlayEvent = delegate
        {
            OverFrame(false, "sw7_sb1");
        };
        sw28_dsAnim.onEndPlayEvent = delegate 
        {
            OverFrame(false, "sw8_sb");
        };
        sw_hpAnim.onEndPlayEvent = delegate
        {
            MenuFrame.Instance.ResetGoods(d_bqg.name, UseGoods);
        };
        sw_hpAnim1.onEndPlayEvent = delegate
        {
            MenuFrame.Instance.ResetGoods(d_bqg.name, UseGoods);
        };
        UIEventListener.Get(d_ykq).onClick = delegate
        {
            MenuFrame.Instance.AddGoods(d_ykq, UseGoods);
        };
        UIEventListener.Get(d_bqg).onClick = delegate 
        {
            MenuFrame.Instance.AddGoods(d_bqg, UseGoods);
        };
        UIEventListener.Get(sw_bqg).onClick = delegate 
        {
            // Re-adds d_bqg by name and hides sw_bqg, which lets ClickMen flip the images again.
            MenuFrame.Instance.AddGoods(d_bqg.name, UseGoods);
            sw_bqg.SetActive(false);
        };
        UIEventListener.Get(sw_men).onClick = ClickMen;
        sw_lwh.onValueChange = ClickLiWuHe;
        // Start with sw_meng shown and sw_menk hidden; ClickMen flips both together, so only one
        // of the pair is visible at a time.
        sw_meng.SetActive(true);
        sw_menk.SetActive(false);
    }
    void ClickMen()
    {
        // The images cannot be flipped while sw_bqg is shown.
        if (!sw_bqg.activeSelf)
        {
            sw_meng.SetActive(!sw_meng.activeSelf);
            sw_menk.SetActive(!sw_menk.activeSelf);
        }
    }
    void ClickLiWuHe(bool arg0)
    {
        // Only the listed angles do anything: 90 or 270 plays sw_zdAnim and then OverFrame(false),
        // 180 reveals d_ykq for pickup, and 0 or 360 plays sw_maAnim and then OverFrame(false).
        // Any other value leaves the toggle without effect.
        switch (mclock.CurAngle)
        {
            case -90:
            case 90:
            case 270:
                sw_zdAnim.Play();
                break;
            case -180:
            case 180:
                d_ykq.SetActive(true);
                break;
            case 0:
            case 360:
                sw_maAnim.Play();
                break;
            default:
                break;
        }
    }
    public override void UseGoods(string goodsName, GameObject zoneGo)
    {
        base.UseGoods(goodsName, zoneGo);
        if (d_ykq.name == goodsName)
        {
            // With sw_bqg showing, d_ykq plays sw_dsAnim and leads to OverFrame(true); otherwise
            // sw28_dsAnim ends with OverFrame(false, "sw8_sb").
            if (sw_bqg.activeSelf)
            {
                sw_dsAnim.Play();
            }
            else
            {
                sw28_dsAnim.Play();
            }
        }
        else if (d_bqg.name == goodsName)
        {
            if (zoneGo.name == "sw27_hp")
            {
                sw_hpAnim.Play();
            }
            else if (zoneGo.name == "sw27_hp1")
            {
                sw_hpAnim1.Play();
            }
            else if (zoneGo.name == "sw28_men")
            {
                sw_bqg.SetActive(true);
            }
        }
    }
}
