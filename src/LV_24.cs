/*
 * Runs one level wired mostly through click and animation-end handlers. Clicking d_zy plays sw_zj.
 * When sw_zj fades, MenuFrame gets a getCallBack that blocks input, plays a sound and plays sw_qp,
 * whose fade ends the level with OverFrame(false); d_zy is then added to the menu. Using d_wz
 * shows sw_wz, which decides what the single click on sw_bz does.
 */
using UnityEngine;
//铁大蛾子
public class LV_24 : LevelFrame
{
    public GameObject d_zy;
    public GameObject d_wz;
    public GameObject sw_bz;
    public GameObject sw_wz;
    public GameObject sw_wz1;
    public GameObject sw_lwh;
    public CommonAnimation sw_zj;
    public CommonAnimation sw_qp;
    public MyAnimEvent sw_dsAnim;
    public MyAnimEvent sw_bzAnim;
    public MyAnimEvent sw_waAnim;
    public MyAnimEvent sw_lwhAnim;
    public override void Open()
    {
        base.Open(); 
        sw_lwhAnim.onEndPlayEvent = delegate ()
        {
            OverFrame(false, "sw24_sb");
        };
        sw_dsAnim.onEndPlayEvent = delegate ()
        {
            OverFrame(true, "sw_cg");
        };
        sw_qp.alphaEndAction = delegate ()
        {
            OverFrame(false, "sw8_sb");
        };
        sw_zj.alphaEndAction = delegate ()
        {
            MenuFrame.Instance.getCallBack = delegate ()
            {
                GameController.Instance.isInput = false;
                AudioManager.Instance.PlaySound(AudioSoundType.canjiao_a);
                sw_qp.Play();
            };
            MenuFrame.Instance.AddGoods(d_zy, UseGoods);
        };
        // sw_wz1 gets a click handler only after sw_waAnim ends. That click adds "d_ykq" by name
        // and hides sw_wz, and using the item ends the level with OverFrame(true).
        sw_waAnim.onEndPlayEvent = delegate ()
        {
            UIEventListener.Get(sw_wz1).onClick = () =>
            {
                MenuFrame.Instance.AddGoods("d_ykq", UseGoods);
                sw_wz.SetActive(false);
            };
        };
        UIEventListener.Get(d_zy).onClick = sw_zj.Play;
        UIEventListener.Get(sw_bz).onClick = ClickBeizi;
        UIEventListener.Get(sw_lwh).onClick = sw_lwhAnim.Play;
        UIEventListener.Get(d_wz).onClick = () =>
        {
            MenuFrame.Instance.AddGoods(d_wz, UseGoods);
        };

    }

    private void ClickBeizi()
    {
        if (sw_wz.activeSelf)
        {
            sw_waAnim.Play();
        }
        else
        {
            sw_bzAnim.Play();
        }
        // The handler removes itself, so sw_bz responds to only one click.
        UIEventListener.Get(sw_bz).onClick = null;
    }


    public override void UseGoods(string goodsName, GameObject zoneGo)
    {
        base.UseGoods(goodsName, zoneGo);
        if (d_wz.name == goodsName)
        {
            sw_wz.SetActive(true);
        }
        else if ("d_ykq" == goodsName)
        {
            sw_dsAnim.Play();
        }
    }
}
