/*
 * Maps uses of three collected items to animations. d_ykq leads to OverFrame(true), and two of
 * d_bqg's drop zones lead to OverFrame(false, "sw8_sb"). All handlers are installed in Open, so it
 * must run before any item is used.
 */
using UnityEngine;

public class LV_27:LevelFrame
{
    public GameObject d_bqg;
    public GameObject d_vr;
    public GameObject d_ykq;
    public MyAnimEvent sw_dsAnim;
    public MyAnimEvent sw_hpAnim;
    public MyAnimEvent sw_hp1Anim;
    public MyAnimEvent sw_vrAnim;
    public MyAnimEvent sw_baAnim;
    public override void Open()
    {
        base.Open();
        sw_dsAnim.onEndPlayEvent = delegate
        {
            OverFrame(true, "sw_cg");
        };
        sw_baAnim.onEndPlayEvent = delegate 
        {
            OverFrame(false, "sw8_sb");
        };
        sw_hp1Anim.onEndPlayEvent = delegate
        {
            OverFrame(false, "sw8_sb");
        };
        sw_hpAnim.onEndPlayEvent = delegate 
        {
            // Finishing sw_hpAnim does not end the level; instead d_bqg's name is passed to
            // ResetGoods together with this UseGoods.
            MenuFrame.Instance.ResetGoods(d_bqg.name,UseGoods);
        };
        UIEventListener.Get(d_bqg).onClick = delegate 
        {
            MenuFrame.Instance.AddGoods(d_bqg, UseGoods);
        };
        UIEventListener.Get(d_vr).onClick = delegate 
        {
            MenuFrame.Instance.AddGoods(d_vr, UseGoods);
        };
        UIEventListener.Get(d_ykq).onClick = delegate 
        {
            MenuFrame.Instance.AddGoods(d_ykq, UseGoods);
        };
    }
    public override void UseGoods(string goodsName, GameObject zoneGo)
    {
        base.UseGoods(goodsName, zoneGo);
        if (d_ykq.name == goodsName)
        {
            sw_dsAnim.Play();
        }
        else if (d_bqg.name == goodsName)
        {
            // The zone name picks the outcome; dropping d_bqg on any other zone does nothing.
            if (zoneGo.name == "sw27_hp")
            {
                sw_hpAnim.Play();
            }
            else if(zoneGo.name == "sw27_hp1")
            {
                sw_hp1Anim.Play();
            }
            else if (zoneGo.name == "sw27_ba")
            {
                sw_baAnim.Play();
            }
        }
        else if (d_vr.name == goodsName)
        {
            // sw_vrAnim has no end handler here, so using d_vr only plays it.
            sw_vrAnim.Play();
        }
    }
}
