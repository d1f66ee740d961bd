/*
 * Runs one level where d_sjq, d_ykq and d_ys go to MenuFrame with UseGoods as the callback.
 * Dropping d_sjq on sw23_bxkai shows sw_sjq, after which toggling sw_bxm plays sw_sjqlAnim;
 * dropping it on sw23_cz plays sw_sjqhAnim. Clicking either animation object hides it and adds a
 * name-only item, "d23_sjql" or "d23_sjqh", to the menu. UseGoods matches those names against
 * literal strings.
 */
using UnityEngine;
//水杯盖
public class LV_23 : LevelFrame
{
    public GameObject d_sjq;
    public GameObject d_ykq;
    public GameObject d_ys;
    public GameObject sw_cgkai;
    public GameObject sw_sjq;
    public RadioButton sw_bxm;
    public MyAnimEvent sw_dsAnim;
    public MyAnimEvent sw_maAnim;
    public MyAnimEvent sw_sjqlAnim;
    public MyAnimEvent sw_sjqhAnim;
    public MyAnimEvent sw_bxAnim;
    public MyAnimEvent sw_ysAnim;
    public override void Open()
    {
        base.Open(); 
        sw_bxAnim.onEndPlayEvent = delegate ()
        {
            OverFrame(false, "sw8_sb");
        };
        sw_maAnim.onEndPlayEvent = delegate ()
        {
            OverFrame(false, "sw_sb");
        };
        sw_dsAnim.onEndPlayEvent = delegate ()
        {
            OverFrame(true, "sw_cg");
        };
        UIEventListener.Get(d_sjq).onClick = () =>
        {
            MenuFrame.Instance.AddGoods(d_sjq, UseGoods);
        };
        UIEventListener.Get(d_ykq).onClick = () =>
        {
            MenuFrame.Instance.AddGoods(d_ykq, UseGoods);
        };
        UIEventListener.Get(d_ys).onClick = () =>
        {
            MenuFrame.Instance.AddGoods(d_ys, UseGoods);
        };
        UIEventListener.Get(sw_sjqhAnim.gameObject).onClick = () =>
        {
            MenuFrame.Instance.AddGoods("d23_sjqh", UseGoods);
            sw_sjqhAnim.Hide();
        };
        UIEventListener.Get(sw_sjqlAnim.gameObject).onClick = () =>
        {
            MenuFrame.Instance.AddGoods("d23_sjql", UseGoods);
            sw_sjqlAnim.Hide();
        };
        sw_bxm.onValueChange = ClickBingxiang;

    }

    private void ClickBingxiang(bool arg)
    {
        // Runs on every value change whatever arg is, but only acts once sw_sjq has been shown by
        // d_sjq.
        if (sw_sjq.activeSelf)
        {
            sw_sjqlAnim.Play();
        }
    }

    public override void UseGoods(string goodsName, GameObject zoneGo)
    {
        base.UseGoods(goodsName, zoneGo);
        if (d_ykq.name == goodsName)
        {
            sw_dsAnim.Play();
        }
        else if (d_ys.name == goodsName)
        {
            sw_cgkai.SetActive(true);
        }
        else if (d_sjq.name == goodsName)
        {
            // Zones other than sw23_bxkai and sw23_cz leave d_sjq without effect.
            if (zoneGo.name == "sw23_bxkai")
            {
                sw_sjq.SetActive(true);
            }
            else if (zoneGo.name == "sw23_cz")
            {
                sw_sjqhAnim.Play();
            }
        }
        else if ("d23_sjqh" == goodsName)
        {
            // d23_sjqh ends the level through sw_bxAnim with OverFrame(false); d23_sjql plays
            // sw_ysAnim, which gets no end handler here.
            sw_bxAnim.Play();
        }
        else if ("d23_sjql" == goodsName)
        {
            sw_ysAnim.Play();
        }
    }
}
