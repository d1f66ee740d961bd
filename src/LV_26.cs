/*
 * Registers two clickable items with MenuFrame and plays an animation for each use: d_ykq leads to
 * OverFrame(true), while the outcome for d_ej depends on the drop zone.
 */
using UnityEngine;

public class LV_26:LevelFrame
{
    public GameObject d_ykq;
    public GameObject d_ej;
    public MyAnimEvent sw_dsAnim;
    public MyAnimEvent sw_xmAnim;
    public MyAnimEvent sw_naiAnim;
    public override void Open()
    {
        base.Open();
        sw_dsAnim.onEndPlayEvent = delegate
        {
            OverFrame(true, "sw_cg");
        };
        sw_xmAnim.onEndPlayEvent = delegate
        {
            OverFrame(false, "sw_sb");
        };
        UIEventListener.Get(d_ej).onClick = delegate
        {
            MenuFrame.Instance.AddGoods(d_ej, UseGoods);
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
        else if (d_ej.name == goodsName)
        {
            // Zone sw26_xm leads to OverFrame(false) through sw_xmAnim; sw26_nn only plays
            // sw_naiAnim, which has no end handler here; any other zone does nothing.
            if (zoneGo.name == "sw26_xm")
            {
                sw_xmAnim.Play();
            }
            else if (zoneGo.name == "sw26_nn")
            {
                sw_naiAnim.Play();
            }
        }
    }
    public override void Close()
    {
        base.Close();
        // Stops whatever sound is playing when the level closes.
        AudioManager.Instance.StopSound();
    }
}
