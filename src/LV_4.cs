/*
 * Runs a level built on a chain of fades and an item counter. Clicking sw_zhu fades it out, then
 * sw_hyj fades in and gets its collider enabled. Using ykq_dj ends with OverFrame(true). Every use
 * of any other item adds to getGoodsNum, and at five sw_hyj is reconfigured to fade out and hand
 * over to sw_hz, whose fade end makes its CanvasGroup clickable.
 */
using UnityEngine;
using UnityEngine.Events;

public class LV_4 : LevelFrame
{
    public GameObject hsq_dj;
    public GameObject lsy_dj;
    public GameObject nw_dj;
    public GameObject fb_dj;
    public GameObject ysz_dj;
    public GameObject ykq_dj;
    public GameObject sw_hyj_xiao;
    public RadioButton sw_yg;
    public CommonAnimation sw_zhu;
    public CommonAnimation sw_hyj;
    public CommonAnimation sw_hz;
    public MyAnimEvent sw_dsAnim;
    /// <summary>
    /// Counts uses of every item except ykq_dj; the same item used twice counts twice.
    /// </summary>
    int getGoodsNum = 0;
    public override void Open()
    {
        base.Open();
        sw_dsAnim.onEndPlayEvent = delegate
        {
            OverFrame(true, "sw_cg");
        };
        sw_zhu.alphaEndAction = delegate 
        {
            sw_zhu.gameObject.SetActive(false);
            sw_hyj.Play();
        };
        sw_hyj.alphaEndAction = delegate 
        {
            // The collider is turned on only when the fade-in ends.
            sw_hyj.GetComponent<BoxCollider2D>().enabled = true;
        };
        sw_hz.alphaEndAction = delegate 
        {
            sw_hz.cg.blocksRaycasts = true;
            sw_hz.cg.interactable = true;
        };
        sw_yg.onValueChange = delegate(bool a)
        {
            OverFrame(false, "sw_sb");
        };
        UIEventListener.Get(hsq_dj).onClick = delegate
        {
            MenuFrame.Instance.AddGoods(hsq_dj, UseGoods);
        };
        UIEventListener.Get(lsy_dj).onClick = delegate
        {
            MenuFrame.Instance.AddGoods(lsy_dj, UseGoods);
        };
        UIEventListener.Get(nw_dj).onClick = delegate
        {
            MenuFrame.Instance.AddGoods(nw_dj, UseGoods);
        };
        UIEventListener.Get(fb_dj).onClick = delegate
        {
            MenuFrame.Instance.AddGoods(fb_dj, UseGoods);
        };
        UIEventListener.Get(ysz_dj).onClick = delegate
        {
            MenuFrame.Instance.AddGoods(ysz_dj, UseGoods);
        };
        UIEventListener.Get(ykq_dj).onClick = delegate
        {
            MenuFrame.Instance.AddGoods(ykq_dj, UseGoods);
        };
        UIEventListener.Get(sw_zhu.gameObject).onClick = delegate 
        {
            sw_zhu.Play();
        };
    }
    public override void UseGoods(string goodsName, GameObject zoneGo)
    {
        base.UseGoods(goodsName, zoneGo);
        if (ykq_dj.name == goodsName)
        {
            sw_dsAnim.Play();
        }
        else
        {
            getGoodsNum++;
            // Because the test is >=, every use after the fifth repeats this setup and replays
            // sw_hyj.
            if (getGoodsNum >= 5)
            {
                sw_hyj_xiao.SetActive(true);
                sw_hyj.alphaDelayTime = 1;
                // Cleared first so the fade runs exactly 1 then 0 instead of appending to earlier
                // values.
                sw_hyj.alphaList.Clear();
                sw_hyj.alphaList.Add(1);
                sw_hyj.alphaList.Add(0);
                // Replaces the end action set in Open, so this fade hides sw_hyj and starts sw_hz
                // instead of enabling the collider.
                sw_hyj.alphaEndAction = delegate 
                {
                    sw_hyj.gameObject.SetActive(false);
                    sw_hz.Play();
                };
                sw_hyj.Play();
            }
        }
    }
}
