/*
 * A short level: clicking sw_meng fails it, using jd_dj hides sw_sz and shows ykq_dj, and using
 * ykq_dj plays the success animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class LV_12 : LevelFrame
{
    public GameObject ykq_dj;
    public GameObject jd_dj;
    public GameObject sw_sz;
    public GameObject sw_meng;

    public MyAnimEvent sw_maAnim;
    public MyAnimEvent sw_dsAnim;

    public override void Open()
    {
        base.Open();
        sw_maAnim.onEndPlayEvent = () =>
        {
            OverFrame(false, "sw_sb");
        };
        sw_dsAnim.onEndPlayEvent = () =>
        {
            OverFrame(true, "sw_cg");
        };

        UIEventListener.Get(ykq_dj).onClick = () =>
        {
            MenuFrame.Instance.AddGoods(ykq_dj, UseGoods);
        };

        UIEventListener.Get(jd_dj).onClick = () =>
        {
            MenuFrame.Instance.AddGoods(jd_dj, UseGoods);
        };

        // Clicking sw_meng at any time fails the level with "sw_sb".
        UIEventListener.Get(sw_meng).onClick = () =>
        {
            sw_maAnim.Play();
        };
    }

    public override void UseGoods(string goodsName, GameObject zoneGo)
    {
        base.UseGoods(goodsName, zoneGo);
        if (jd_dj.name == goodsName)
        {
            // Using jd_dj hides sw_sz and makes ykq_dj active; Open has already registered
            // ykq_dj's collect handler.
            sw_sz.SetActive(false);
            ykq_dj.SetActive(true);
        }
        else if (ykq_dj.name == goodsName)
        {
            sw_dsAnim.Play();
        }
    }
}
