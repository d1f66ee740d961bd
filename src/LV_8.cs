/*
 * Level frame in which UseGoods chooses outcomes by item name and sometimes by drop zone. pq_dj on
 * zone "sw8_xx" plays sw_hmAnim once sw_rzAnim's object is active (he_dj plays that animation).
 * Before that, it plays sw_maAnim, which ends in a false OverFrame. On any other zone, pq_dj plays
 * sw_pqAnim, ending with false and "sw8_sb". "d_ykq" plays sw_dsAnim, the only ending with true.
 */
using UnityEngine;
using UnityEngine.Events;

public class LV_8 : LevelFrame
{
    #region

    public GameObject pq_dj;
    public GameObject he_dj;
    public GameObject lyg_dj;
    public GameObject dyx_dj;

    public GameObject sw_dyx;

    public GameObject sw_pm;

    public GameObject sw_nai;

    public RadioButton sw_hmBtn;

    public MyAnimEvent sw_dsAnim;

    public MyAnimEvent sw_pqAnim;

    public MyAnimEvent sw_ygAnim;

    public MyAnimEvent sw_naiAnim;

    public MyAnimEvent sw_rzAnim;

    public MyAnimEvent sw_maAnim;

    public MyAnimEvent sw_hmAnim;
    #endregion
    public override void Open()
    {
        base.Open();
        sw_dsAnim.onEndPlayEvent = delegate ()
        {
            OverFrame(true, "sw_cg", 1, false);
        };
        sw_pqAnim.onEndPlayEvent = delegate ()
        {
            OverFrame(false, "sw8_sb", 1, false);
        };
        sw_maAnim.onEndPlayEvent = delegate ()
        {
            OverFrame(false, "sw_sb", 1, false);
        };
        sw_naiAnim.onEndPlayEvent = delegate ()
        {
            OverFrame(false, "sw_sb", 1, false);
        };
        UIEventListener.Get(pq_dj, AudioSoundType.None).onClick = delegate ()
        {
            MenuFrame.Instance.AddGoods(pq_dj, UseGoods);
        };
        UIEventListener.Get(he_dj, AudioSoundType.None).onClick = delegate ()
        {
            MenuFrame.Instance.AddGoods(he_dj, UseGoods);
        };
        UIEventListener.Get(lyg_dj, AudioSoundType.None).onClick = delegate ()
        {
            MenuFrame.Instance.AddGoods(lyg_dj, UseGoods);
        };
        UIEventListener.Get(dyx_dj, AudioSoundType.None).onClick = delegate ()
        {
            MenuFrame.Instance.AddGoods(dyx_dj, UseGoods);
            sw_hmBtn.SetValue(false);
        };
        // sw_nai needs no item; clicking it plays sw_naiAnim into a false OverFrame.
        UIEventListener.Get(sw_nai, AudioSoundType.None).onClick = delegate ()
        {
            sw_naiAnim.Play();
        };
    }
    /// <summary>
    /// 使用物品
    /// </summary>
    public override void UseGoods(string goodsName, GameObject zoneGo)
    {
        base.UseGoods(goodsName, zoneGo);
        if (pq_dj.name == goodsName)
        {
            if (zoneGo.name == "sw8_xx")
            {
                // Being active is the only sign checked here that he_dj was used first.
                if (sw_rzAnim.gameObject.activeSelf)
                {
                    sw_hmAnim.Play();
                }
                else
                {
                    sw_maAnim.Play();
                }
            }
            else
            {
                sw_pqAnim.Play();
            }
            
        }
        else if(lyg_dj.name == goodsName)
        {
            // Reassigned on each use so it captures this call's zoneGo. Once sw_ygAnim ends, the
            // object in that zone goes back to MenuFrame with UseGoods.
            sw_ygAnim.onEndPlayEvent = delegate ()
            {
                MenuFrame.Instance.AddGoods(zoneGo,UseGoods);
            };
            sw_ygAnim.Play();
        }
        else if (he_dj.name == goodsName)
        {
            sw_rzAnim.Play();
        }
        else if (dyx_dj.name == goodsName)
        {
            // dyx_dj only reveals sw_dyx and sw_pm; no ending is triggered here.
            sw_dyx.SetActive(true);
            sw_pm.SetActive(true);
        }
        else if ("d_ykq" == goodsName)
        {
            sw_dsAnim.Play();
        }
    }
}
