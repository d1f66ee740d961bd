/*
 * Runs one level where d_ykq and d_wbc are handed to MenuFrame with UseGoods as the callback, and
 * sw_brm can also be clicked directly. Using d_ykq plays sw_dsAnim, which ends the level with
 * OverFrame(true). Clicking sw_brm, or dropping d_wbc on sw19_brm or sw19_nn, plays an animation
 * whose end calls OverFrame(false).
 */
using UnityEngine;
//风扇
public class LV_19 : LevelFrame
{
    public GameObject d_wbc;
    public GameObject d_ykq;
    public GameObject sw_brm;
    public GameObject sw_gg;
    public GameObject sw_ycfs;
    public GameObject sw_wbc;
    public MyAnimEvent sw_dsAnim;
    public MyAnimEvent sw_zjAnim;
    public MyAnimEvent sw_nnAnim;
    public MyAnimEvent sw_ycAnim;
    public override void Open()
    {
        base.Open();
        sw_nnAnim.onEndPlayEvent = delegate ()
        {
            OverFrame(false, "sw_sb");
        };
        sw_zjAnim.onEndPlayEvent = delegate ()
        {
            OverFrame(false, "sw19_sb");
        };
        sw_dsAnim.onEndPlayEvent = delegate ()
        {
            OverFrame(true, "sw_cg");
        };

        UIEventListener.Get(d_ykq).onClick = () =>
        {
            MenuFrame.Instance.AddGoods(d_ykq,UseGoods);
        };
        UIEventListener.Get(d_wbc).onClick = () =>
        {
            MenuFrame.Instance.AddGoods(d_wbc, UseGoods);
        };
        UIEventListener.Get(sw_brm).onClick = () =>
        {
            sw_wbc.SetActive(false);
            sw_zjAnim.Play();
        };
    }
    public override void UseGoods(string goodsName, GameObject zoneGo)
    {
        base.UseGoods(goodsName, zoneGo);
        if (d_ykq.name == goodsName)
        {
            sw_dsAnim.Play();
        }
        else if (d_wbc.name == goodsName)
        {
            // The drop zone is chosen by GameObject name; any zone other than these two takes the
            // last branch, which hides sw_ycfs and plays sw_ycAnim, an animation given no end
            // handler in this class.
            if (zoneGo.name == "sw19_brm")
            {
                sw_wbc.SetActive(true);
                sw_zjAnim.Play();
            
            }
            else if (zoneGo.name == "sw19_nn")
            {
                sw_gg.SetActive(false);
                sw_nnAnim.Play();
            }
            else
            {
                sw_ycfs.SetActive(false);
                sw_ycAnim.Play();
            }
        }
    }
}
