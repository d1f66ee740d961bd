/*
 * Requires two qualifying uses before pz_dj is flagged, then branches into several endings. Using
 * xy_dj, or md_dj on sw_guo, plays its animation and raises curNum; on the second such use, the
 * pz_dj entry in MenuFrame's goods list is marked IsUse. Using pz_dj grants "d15_ll", and using
 * that loses. Clicking sw_guo loses outright, while clicking sw_tw plays sw_paAnim once and grants
 * "d_ykq", whose use wins.
 */
using UnityEngine;

public class LV_15 : LevelFrame
{
    public GameObject pz_dj;
    public GameObject md_dj;
    public GameObject xy_dj;
    public GameObject sw_guo;
    public GameObject sw_tw;
    public MyAnimEvent sw_dsAnim;
    public MyAnimEvent sw_guoAnim;
    public MyAnimEvent sw_mdAnim;
    public MyAnimEvent sw_xyAnim;

    public MyAnimEvent sw_maAnim;
    public MyAnimEvent sw_tuAnim;
    public MyAnimEvent sw_paAnim;
    /// <summary>
    /// Counts xy_dj uses plus md_dj uses on sw_guo; nothing in this class resets it.
    /// </summary>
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
            OverFrame(false, "sw_sb");
        };

        sw_guoAnim.onEndPlayEvent = () =>
        {
            OverFrame(false, "sw7_sb0");
        };

        sw_paAnim.onEndPlayEvent = PaAnimEnd;
        UIEventListener.Get(pz_dj).onClick = () =>
        {
            MenuFrame.Instance.AddGoods(pz_dj, UseGoods);
        };
        UIEventListener.Get(md_dj).onClick = () =>
        {
            MenuFrame.Instance.AddGoods(md_dj, UseGoods);
        };
        UIEventListener.Get(xy_dj).onClick = () =>
        {
            MenuFrame.Instance.AddGoods(xy_dj, UseGoods);
        };
        UIEventListener.Get(sw_guo).onClick = () =>
        {
            sw_guoAnim.Play();
        };
        UIEventListener.Get(sw_tw).onClick = () =>
        {
            sw_paAnim.Play();
        };
    }

    void PaAnimEnd()
    {
        MenuFrame.Instance.AddGoods("d_ykq", UseGoods);
        // Removing the handler means sw_tw grants "d_ykq" only once.
        UIEventListener.Get(sw_tw).onClick = null;
    }

    public override void UseGoods(string goodsName, GameObject zoneGo)
    {
        base.UseGoods(goodsName, zoneGo);
        if ("d_ykq" == goodsName)
        {
            sw_dsAnim.Play();
        }
        else if (xy_dj.name == goodsName)
        {
            sw_xyAnim.Play();
            ++curNum;
            // Example: one xy_dj use makes curNum 1, then md_dj on sw_guo makes it 2 and sets
            // pz_dj's IsUse.
            if (curNum >= 2)
            {
                MenuFrame.Instance.goodsDataList.Find(p => p.IconID == pz_dj.name).IsUse = true;
            }
        }
        else if (md_dj.name == goodsName)
        {
            // Matched by the drop zone's GameObject name; md_dj dropped on any other zone does
            // nothing more in this class.
            if (zoneGo.name == sw_guo.name)
            {
                sw_mdAnim.Play();
                ++curNum;
                if (curNum >= 2)
                {
                    MenuFrame.Instance.goodsDataList.Find(p => p.IconID == pz_dj.name).IsUse = true;
                }
            }
            else if (zoneGo.name == "sw15_tu")
            {
                sw_tuAnim.Play();
            }
        }
        else if (pz_dj.name == goodsName)
        {
            // pz_dj is exchanged for "d15_ll", which is added and matched by name string rather
            // than by GameObject.
            MenuFrame.Instance.AddGoods("d15_ll", UseGoods);
        }
        else if ("d15_ll" == goodsName)
        {
            sw_maAnim.Play();
        }
    }
}
