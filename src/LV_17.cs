/*
 * Four collectable objects, each added to MenuFrame on click, decide the endings when used. Using
 * d_ykq wins, and using d_qkl loses after sw_qklAnim. Clicking sw_mao loses after sw_maoAnim.
 * Using d_dyx shows sw_dyx and sw_pm, while using d_ml plays sw_mlAnim and marks the d_qkl goods
 * entry as not used.
 */
using UnityEngine;

public class LV_17 : LevelFrame
{
    public GameObject d_ml;
    public GameObject d_qkl;
    public GameObject d_ykq;
    public GameObject d_dyx;
    public GameObject sw_dyx;
    public GameObject sw_pm;
    public GameObject sw_mao;
    public MyAnimEvent sw_maoAnim;
    public MyAnimEvent sw_dsAnim;
    public MyAnimEvent sw_qklAnim;
    public MyAnimEvent sw_mlAnim;

    public override void Open()
    {
        base.Open();

        sw_dsAnim.onEndPlayEvent = () =>
        {
            OverFrame(true, "sw_cg");
        };

        sw_maoAnim.onEndPlayEvent = () =>
        {
            OverFrame(false, "sw17_sb");
        };

        sw_qklAnim.onEndPlayEvent = () =>
        {
            OverFrame(false, "sw_sb");
        };
        UIEventListener.Get(d_ml).onClick = () =>
        {
            MenuFrame.Instance.AddGoods(d_ml, UseGoods);
        };
        UIEventListener.Get(d_qkl).onClick = () =>
        {
            MenuFrame.Instance.AddGoods(d_qkl, UseGoods);
        };
        UIEventListener.Get(d_ykq).onClick = () =>
        {
            MenuFrame.Instance.AddGoods(d_ykq, UseGoods);
        };
        UIEventListener.Get(d_dyx).onClick = () =>
        {
            MenuFrame.Instance.AddGoods(d_dyx, UseGoods);
        };

        // Play is bound directly, so every click on sw_mao starts the losing animation.
        UIEventListener.Get(sw_mao).onClick = sw_maoAnim.Play;
        // Clicking the sw_mlAnim object only writes a log line.
        UIEventListener.Get(sw_mlAnim.gameObject).onClick =()=> { Debug.Log("s"); };
    }

    public override void UseGoods(string goodsName, GameObject zoneGo)
    {
        base.UseGoods(goodsName, zoneGo);
        if (d_dyx.name == goodsName)
        {
            sw_dyx.SetActive(true);
            sw_pm.SetActive(true);
        }
        else if (d_ykq.name == goodsName)
        {
            sw_dsAnim.Play();
        }
        else if (d_qkl.name == goodsName)
        {
            sw_qklAnim.Play();
        }
        else if (d_ml.name == goodsName)
        {
            sw_mlAnim.Play();
            // Looks up the d_qkl entry by IconID; if no such entry is in the goods list, the null
            // check skips the change.
            GoodsData goods = MenuFrame.Instance.goodsDataList.Find(p => p.IconID == d_qkl.name);
            if (goods!=null)
            {
                goods.IsUse = false;
            }
        }
    }
}
