/*
 * Runs one level where d_hb, d_lb, d_fb, d_huib and d_ykq go to MenuFrame with UseGoods as the
 * callback. Dropping one of the first four on sw20_hp shows its sprite on sw_hpfb and plays
 * sw_hpAnim. Dropping d_hb on sw20_zp, or d_fb, d_lb or d_huib on any other zone, shows the sprite
 * on sw_tzfb and plays sw_tzAnim, then hands a per-object outcome to TouZhiAnimEnd. The outcomes
 * are: d_hb earns a star, d_fb opens sw_men, and d_lb and d_huib end the level through
 * OverFrame(false). d_ykq ends it with true.
 */
using UnityEngine;
using UnityEngine.UI;
//蜗牛
public class LV_20 : LevelFrame
{
    public Image sw_hpfb;
    public Image sw_tzfb;
    public GameObject d_hb;
    public GameObject d_lb;
    public GameObject d_fb;
    public GameObject d_huib;
    public GameObject d_ykq;
    public GameObject huangfeibiao;
    public GameObject huangfeibiao1;
    public GameObject lanfeibiao;
    public GameObject huifeibiao;
    public GameObject fenfeibiao;
    public Sprite sp_hb;
    public Sprite sp_lb;
    public Sprite sp_fb;
    public Sprite sp_huib;
    public CommonAnimation sw_xzAnim;
    public CommonAnimation sw_men;
    public MyAnimEvent sw_dsAnim;
    public MyAnimEvent sw_hpAnim;
    public MyAnimEvent sw_xyyAnim;
    public MyAnimEvent sw_sgAnim;
    public MyAnimEvent sw_zpAnim;
    public MyAnimEvent sw_tzAnim;
    public MyAnimEvent sw_baAnim;
    public MyAnimEvent sw_gwAnim;
    public MyAnimEvent sw_maAnim;
    public GameObject sw_xx0;
    public GameObject sw_xx1;
    public GameObject sw_xx2;
    /// <summary>
    /// Stars earned so far; only StarNum changes it, always by one upward.
    /// </summary>
    int curxxNum;
    public override void Open()
    {
        base.Open(); 
        sw_dsAnim.onEndPlayEvent = delegate ()
        {
            OverFrame(true, "sw_cg");
        };
        sw_baAnim.onEndPlayEvent = delegate ()
        {
            OverFrame(false, "sw_sb");
        };
        sw_maAnim.onEndPlayEvent = delegate ()
        {
            OverFrame(false, "sw8_sb");
        };
        sw_gwAnim.onEndPlayEvent = delegate ()
        {
            OverFrame(false, "sw20_sb");
        };
        sw_xyyAnim.onEndPlayEvent = delegate ()
        {
            // After sw_xyyAnim ends, MoveBack2(false) is called and a star is granted half a
            // second later through StarNum.
            MoveBack2(false);
            SetTimeout.add(0.5f, StarNum);
        };
        UIEventListener.Get(d_hb).onClick = () =>
        {
            MenuFrame.Instance.AddGoods(d_hb, UseGoods);
        };
        UIEventListener.Get(d_lb).onClick = () =>
        {
            MenuFrame.Instance.AddGoods(d_lb, UseGoods);
        };
        UIEventListener.Get(d_ykq).onClick = () =>
        {
            MenuFrame.Instance.AddGoods(d_ykq, UseGoods);
        };
        UIEventListener.Get(d_huib).onClick = () =>
        {
            MenuFrame.Instance.AddGoods(d_huib, UseGoods);
        };
        UIEventListener.Get(d_fb).onClick = () =>
        {
            MenuFrame.Instance.AddGoods(d_fb, UseGoods);
            sw_sgAnim.Hide();
        };

    }
    /// <summary>
    /// Each call adds a star and shows sw_xx0, sw_xx1 and sw_xx2 for counts above 0, 1 and 2. For
    /// example, the third call makes curxxNum 3, so all three show, sw_sgAnim plays and input is
    /// blocked for one second. Calls after the third replay sw_sgAnim.
    /// </summary>
    void StarNum()
    {
        curxxNum++;
        sw_xx0.SetActive(curxxNum > 0);
        sw_xx1.SetActive(curxxNum > 1);
        sw_xx2.SetActive(curxxNum > 2);
        if (sw_xx0.activeSelf && sw_xx1.activeSelf && sw_xx2.activeSelf)
        {
            sw_sgAnim.Play();
            GameController.Instance.isInput = false;
            SetTimeout.add(1, () =>
            {
                GameController.Instance.isInput = true;
            });
        }
    }
    /// <summary>
    /// Blocks input, attaches a chain to sw_xzAnim's angle end, then stops its looping. When that
    /// end fires, sw_zpAnim plays. When sw_zpAnim ends, callBack runs, and one second later
    /// sw_xzAnim is set looping and played again.
    /// </summary>
    void TouZhiAnimEnd(CallBack callBack)
    {
        GameController.Instance.isInput = false;
        sw_xzAnim.angleEndAction = delegate
        {
            sw_zpAnim.onEndPlayEvent = delegate
            {
                callBack();
                SetTimeout.add(1, () =>
                {
                    sw_xzAnim.isLoop = true;
                    sw_xzAnim.Play();
                });
            };
            sw_zpAnim.Play();
        };
        sw_xzAnim.isLoop = false;
    }
    public override void UseGoods(string goodsName, GameObject zoneGo)
    {
        base.UseGoods(goodsName, zoneGo);
        if (d_ykq.name == goodsName)
        {
            sw_dsAnim.Play();
        }
        else if (d_hb.name == goodsName)
        {
            // Zones are matched by GameObject name; d_hb dropped on any zone other than the three
            // listed does nothing.
            if (zoneGo.name == "sw20_hp")
            {
                sw_hpfb.sprite = sp_hb;
                sw_hpAnim.Play();
            }
            else if (zoneGo.name == "sw20_xyy")
            {
                sw_xyyAnim.Play();
            }
            else if (zoneGo.name == "sw20_zp")
            {
                sw_tzfb.sprite = sp_hb;
                sw_tzAnim.onEndPlayEvent = delegate
                {
                    // huangfeibiao1 copies huangfeibiao's earlier state before huangfeibiao is
                    // shown, so the first hit shows only huangfeibiao and the second shows both.
                    huangfeibiao1.SetActive(huangfeibiao.activeSelf);
                    huangfeibiao.SetActive(true);
                    // After the second hit, sw20_zp is removed as a target from d_hb's menu entry
                    // when that entry is found; the star for this hit still comes through
                    // TouZhiAnimEnd.
                    if (huangfeibiao.activeSelf && huangfeibiao1.activeSelf)
                    {
                        MenuGoodsItem mgi = MenuFrame.Instance.FindGoods(d_hb.name);
                        if (mgi != null)
                        {
                            mgi.goods.RemoveTarget("sw20_zp");
                        }
                    }
                    TouZhiAnimEnd(StarNum);
                };
                sw_tzAnim.Play();
            }
        }
        else if (d_fb.name == goodsName)
        {
            if (zoneGo.name == "sw20_hp")
            {
                sw_hpfb.sprite = sp_fb;
                sw_hpAnim.Play();
            }
            else
            {
                sw_tzfb.sprite = sp_fb;
                sw_tzAnim.onEndPlayEvent = delegate
                {
                    // sw_men's CanvasGroup is set to block raycasts when its fade ends; this
                    // handler is set before TouZhiAnimEnd later calls sw_men.Play.
                    sw_men.alphaEndAction = delegate
                    {
                        sw_men.GetComponent<CanvasGroup>().blocksRaycasts = true;
                    };
                    fenfeibiao.SetActive(true);
                    TouZhiAnimEnd(sw_men.Play);
                };
                sw_tzAnim.Play();
            }
        }
        else if (d_lb.name == goodsName)
        {
            if (zoneGo.name == "sw20_hp")
            {
                sw_hpfb.sprite = sp_lb;
                sw_hpAnim.Play();
            }
            else
            {
                sw_tzfb.sprite = sp_lb;
                sw_tzAnim.onEndPlayEvent = delegate
                {
                    lanfeibiao.SetActive(true);
                    TouZhiAnimEnd(sw_baAnim.Play);
                };
                sw_tzAnim.Play();
            }

        }
        else if (d_huib.name == goodsName)
        {
            if (zoneGo.name == "sw20_hp")
            {
                sw_hpfb.sprite = sp_huib;
                sw_hpAnim.Play();
            }
            else
            {
                sw_tzfb.sprite = sp_huib;
                sw_tzAnim.onEndPlayEvent = delegate
                {
                    huifeibiao.SetActive(true);
                    TouZhiAnimEnd(sw_gwAnim.Play);
                };
                sw_tzAnim.Play();
            }
        }
    }
}
