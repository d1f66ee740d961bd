/*
 * Runs one level: d_tz1, d_tz2 and d_yl are handed to MenuFrame with UseGoods as the callback, and
 * the item "d_ykq" is registered by name. Each drop records in a flag whether it hit its matching
 * sw_ target. DianChiBo hides sw_dcb and sw_pm1 once all three flags are true. A wrong drop plays
 * sw_bzAnim, which ends the level through OverFrame(false). Using "d_ykq" ends it with true only
 * when all three flags are set; otherwise sw_ds18Anim plays and the item is offered again.
 */
using UnityEngine;
using UnityEngine.UI;
//电池
public class LV_18 : LevelFrame
{
    /// <summary>
    /// Sprite put on the drop zone when d_yl is used; the other two objects copy their own sprite
    /// instead.
    /// </summary>
    public Sprite mSprite;
    /// <summary>
    /// 比轴
    /// </summary>
    public Image sw_tz1;
    public Image sw_tz2;
    public Image sw_yl;
    public GameObject d_tz1;
    public GameObject d_tz2;
    public GameObject d_yl;
    public GameObject sw_pm;
    public GameObject sw_pm1;
    public GameObject sw_dcb;
    public MyAnimEvent sw_bzAnim;
    public MyAnimEvent sw_dsAnim;
    public MyAnimEvent sw_ds18Anim;
    /// <summary>
    /// Set by UseGoods to whether the latest drop of each object landed on its matching target;
    /// Open does not reset them.
    /// </summary>
    private bool isOntz1;
    private bool isOntz2;
    private bool isOnyl;
    public override void Open()
    {
        base.Open();
        sw_bzAnim.onEndPlayEvent = delegate()
        {
            OverFrame(false, "sw18_sb");
        };
        
        sw_dsAnim.onEndPlayEvent = delegate ()
        {
            OverFrame(true, "sw_cg");
        };
        // After sw_ds18Anim ends, "d_ykq" is reset in the menu and sw_pm shown again, so the item
        // can be used once more.
        sw_ds18Anim.onEndPlayEvent = delegate ()
        {
            MenuFrame.Instance.ResetGoods("d_ykq", UseGoods);
            sw_pm.SetActive(true);
        };
        UIEventListener.Get(d_tz1).onClick = () =>
        {
            MenuFrame.Instance.AddGoods(d_tz1, UseGoods);
        };
        UIEventListener.Get(d_tz2).onClick = () =>
        {
            MenuFrame.Instance.AddGoods(d_tz2, UseGoods);
        };
        UIEventListener.Get(d_yl).onClick = () =>
        {
            MenuFrame.Instance.AddGoods(d_yl, UseGoods);
        };

        MenuFrame.Instance.ResetGoods("d_ykq", UseGoods);
    }
    private void DianChiBo()
    {
        if (isOntz1 && isOntz2 && isOnyl)
        {
            sw_dcb.SetActive(false);
            sw_pm1.SetActive(false);
        }
    }
    public override void UseGoods(string goodsName, GameObject zoneGo)
    {
        base.UseGoods(goodsName, zoneGo);
        if ("d_ykq" == goodsName)
        {
            if (isOntz1 && isOntz2&& isOnyl)
            {
                sw_dsAnim.Play();
            }
            else
            {
                sw_ds18Anim.Play();
            }
            
        }
        else if (d_tz1.name == goodsName)
        {
            zoneGo.GetComponent<Image>().sprite = d_tz1.GetComponent<Image>().sprite;
            // The flag is set before DianChiBo runs, so the third correct drop hides the panels in
            // the same call; a later wrong drop sets it back to false.
            isOntz1 = sw_tz1.name == zoneGo.name;
            DianChiBo();
            if (sw_tz1.name != zoneGo.name)
            {
               
                sw_bzAnim.Play();
            }
          
        }
        else if (d_tz2.name == goodsName)
        {
            zoneGo.GetComponent<Image>().sprite = d_tz2.GetComponent<Image>().sprite;
            isOntz2 = sw_tz2.name == zoneGo.name;
            DianChiBo();
            if (sw_tz2.name != zoneGo.name)
            {
                sw_bzAnim.Play();
            }
        }
        else if (d_yl.name == goodsName)
        {
            zoneGo.GetComponent<Image>().sprite = mSprite;
            isOnyl = sw_yl.name == zoneGo.name;
            DianChiBo();
            if (sw_yl.name != zoneGo.name)
            {
                sw_bzAnim.Play();
            }
        }
    }
}
