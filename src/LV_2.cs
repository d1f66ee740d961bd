/*
 * Runs one level where cxb_dj and ykq_dj go to MenuFrame with UseGoods as the callback. Open
 * resets sw_ct to shown and sw_cxb to hidden. Using cxb_dj swaps the two and arms sw_pm; using
 * ykq_dj plays sw_dsAnim, which ends the level with OverFrame(true).
 */
using UnityEngine;
//触须拨
public class LV_2 : LevelFrame
{
    public GameObject cxb_dj;
    public GameObject ykq_dj;
    public GameObject sw_cxb;
    public GameObject sw_ct;
    public CommonAnimation sw_pm;
    public MyAnimEvent sw_dsAnim;
    public override void Open()
    {
        base.Open();
        sw_ct.SetActive(true);
        sw_cxb.SetActive(false);
        sw_dsAnim.onEndPlayEvent = delegate ()
        {
            OverFrame(true, "sw_cg");
        };
        UIEventListener.Get(cxb_dj).onClick = () =>
        {
            MenuFrame.Instance.AddGoods(cxb_dj, UseGoods);
        };
        UIEventListener.Get(ykq_dj).onClick = () =>
        {
            MenuFrame.Instance.AddGoods(ykq_dj, UseGoods);
        };
    }
    public override void UseGoods(string goodsName, GameObject zoneGo)
    {
        base.UseGoods(goodsName, zoneGo);
        if (cxb_dj.name == goodsName)
        {
            sw_ct.SetActive(false);
            sw_cxb.SetActive(true);
            // The alpha end handler clears both moveAction and itself, so sw_pm.Play stays bound
            // to moveAction only until sw_pm's fade finishes once.
            sw_pm.alphaEndAction = delegate ()
            {
                moveAction = null;
                sw_pm.alphaEndAction = null;
            };
            moveAction = sw_pm.Play;

        }
        else if (ykq_dj.name == goodsName)
        {
            sw_dsAnim.Play();
        }
    }
}
