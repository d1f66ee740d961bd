/*
 * Runs one level where d_jz, d_qp and d_ykq go to MenuFrame with UseGoods as the callback, and
 * sw_gq reacts to clicks. Using d_jz plays sw_maAnim, which ends the level with OverFrame(false).
 * d_qp shows sw_qp, and d_ykq plays sw_dsAnim, which ends the level with true.
 */
using UnityEngine;
//马口铁
public class LV_22 : LevelFrame
{
    public GameObject d_jz;
    public GameObject d_qp;
    public GameObject d_ykq;
    public GameObject sw_gq;
    public GameObject sw_qp;
    public GameObject sw_ma;
    public MyAnimEvent sw_dsAnim;
    public MyAnimEvent sw_maAnim;
    public MyAnimEvent sw_zyAnim;
    public MyAnimEvent sw_yfAnim;
    public override void Open()
    {
        base.Open(); 
        sw_dsAnim.onEndPlayEvent = delegate ()
        {
            OverFrame(true, "sw_cg");
        };
        sw_maAnim.onEndPlayEvent = delegate ()
        {
            OverFrame(false, "sw8_sb");
        };
        sw_zyAnim.onEndPlayEvent = delegate ()
        {
            OverFrame(false, "sw8_sb");
        };
        UIEventListener.Get(d_jz).onClick = () =>
        {
            MenuFrame.Instance.AddGoods(d_jz, UseGoods);
        };
        UIEventListener.Get(d_qp).onClick = () =>
        {
            MenuFrame.Instance.AddGoods(d_qp, UseGoods);
        };
        UIEventListener.Get(d_ykq).onClick = () =>
        {
            MenuFrame.Instance.AddGoods(d_ykq, UseGoods);
        };
        UIEventListener.Get(sw_gq).onClick = ClickGangQin;
    }

    /// <summary>
    /// Does nothing unless sw_ma is active. Then sw_qp decides between sw_yfAnim, which gets no end
    /// handler in this class, and sw_zyAnim, which ends the level with OverFrame(false).
    /// </summary>
    void ClickGangQin()
    {
        if (sw_ma.activeSelf)
        {
            if (sw_qp.activeSelf)
            {
                sw_yfAnim.Play();
            }
            else
            {
                sw_zyAnim.Play();
            }
        }
    }


    public override void UseGoods(string goodsName, GameObject zoneGo)
    {
        base.UseGoods(goodsName, zoneGo);
        if (d_jz.name == goodsName)
        {
            sw_maAnim.Play();
        }
        else if (d_qp.name == goodsName)
        {
            sw_qp.SetActive(true);
        }
        else if (d_ykq.name == goodsName)
        {
            sw_dsAnim.Play();
        }
    }
}
