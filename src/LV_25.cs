/*
 * Wires the level's clickable items into MenuFrame's goods list and answers each item use in
 * UseGoods by starting an animation. The end handlers set in Open call OverFrame with true or
 * false, so Open must run before any item is used. sw_hbAnim needs two conditions, which can be
 * met in either order: sw_cz finishing and the d25_sty item being used. Each of those two paths
 * checks for the other's effect before playing it.
 */
using UnityEngine;

public class LV_25:LevelFrame
{
    public GameObject d_ykq;
    public GameObject d_jykq;
    public GameObject d_stw;
    public GameObject sw_sty;
    public PointButton sw_cz;
    public MyAnimEvent sw_dsAnim;
    public MyAnimEvent sw25_dsAnim;
    public MyAnimEvent sw_scAnim;
    public MyAnimEvent sw_ygAnim;
    public MyAnimEvent sw_hbAnim;
    public override void Open()
    {
        base.Open();
        sw_dsAnim.onEndPlayEvent = delegate
        {
            OverFrame(true, "sw_cg");
        };
        sw_scAnim.onEndPlayEvent = delegate
        {
            OverFrame(false, "sw_sb");
        };
        sw25_dsAnim.onEndPlayEvent = delegate
        {
            OverFrame(false, "sw_sb");
        };
        UIEventListener.Get(d_jykq).onClick = delegate 
        {
            MenuFrame.Instance.AddGoods(d_jykq, UseGoods);
        };
        UIEventListener.Get(d_ykq).onClick = delegate 
        {
            MenuFrame.Instance.AddGoods(d_ykq, UseGoods);
        };
        UIEventListener.Get(d_stw).onClick = delegate 
        {
            MenuFrame.Instance.AddGoods(d_stw, UseGoods);
        };
        sw_cz.endAction = delegate 
        {
            sw_ygAnim.Play();
            // One-shot: the next time moveAction is invoked, it plays sw_hbAnim only if d25_sty
            // was already used (sw_sty active), then clears itself so it never runs again.
            moveAction = delegate
            {
                if (sw_sty.activeSelf)
                {
                    sw_hbAnim.Play();
                }
                moveAction = null;
            };
        };
    }
    public override void UseGoods(string goodsName, GameObject zoneGo)
    {
        base.UseGoods(goodsName, zoneGo);
        if (d_ykq.name == goodsName)
        {
            sw_dsAnim.Play();
        }
        else if (d_jykq.name == goodsName)
        {
            if (zoneGo.name == "sw_pm")
            {
                sw25_dsAnim.Play();
            }
            else
            {
                sw_scAnim.Play();
            }
        }
        else if (d_stw.name == goodsName)
        {
            // Using d_stw grants a new item by name, d25_sty, whose later use is routed back into
            // this same UseGoods.
            MenuFrame.Instance.AddGoods("d25_sty", UseGoods);
        }
        else if ("d25_sty" == goodsName)
        {
            sw_sty.SetActive(true);
            if (sw_ygAnim.gameObject.activeSelf)
            {
                sw_hbAnim.Play();
            }
        }
    }
}
