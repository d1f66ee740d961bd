/*
 * Level frame for matching three items to three zones: mht_dj to "sw9_zui2", mxc_dj to "sw9_zui3"
 * and tls_dj to "sw9_zui1". UseGoods moves both result animations onto the drop zone. A match
 * plays sw_wsAnim, whose end calls WeiShiNum, and a mismatch plays sw_ysAnim, ending with false
 * and "sw9_sb". After three matches sw_hz plays with input blocked. Using ykq_dj plays sw_dsAnim,
 * ending with true and "sw_cg".
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class LV_9 : LevelFrame
{
    #region
    public Sprite sw_xiao;
    public GameObject mht_dj;

    public GameObject mxc_dj;

    public GameObject tls_dj;

    public GameObject ykq_dj;

    public CommonAnimation sw_hz;

    public MyAnimEvent sw_dsAnim;

    public MyAnimEvent sw_wsAnim;

    public MyAnimEvent sw_ysAnim;
    #endregion

    /// <summary>
    /// Count of matched zones; WeiShiNum acts once it reaches 3.
    /// </summary>
    private int curNum;
    public override void Open()
    {
        base.Open();
        sw_dsAnim.onEndPlayEvent = delegate ()
        {
            OverFrame(true, "sw_cg", 1, false);
        };
        sw_ysAnim.onEndPlayEvent = delegate ()
        {
            OverFrame(false, "sw9_sb", 1, false);
        };
        UIEventListener.Get(mht_dj, AudioSoundType.None).onClick = delegate ()
        {
            MenuFrame.Instance.AddGoods(mht_dj, UseGoods);
        };
        UIEventListener.Get(mxc_dj, AudioSoundType.None).onClick = delegate ()
        {
            MenuFrame.Instance.AddGoods(mxc_dj, UseGoods);
        };
        UIEventListener.Get(tls_dj, AudioSoundType.None).onClick = delegate ()
        {
            MenuFrame.Instance.AddGoods(tls_dj, UseGoods);
        };
        UIEventListener.Get(ykq_dj, AudioSoundType.None).onClick = delegate ()
        {
            MenuFrame.Instance.AddGoods(ykq_dj, UseGoods);
        };
    }
    /// <summary>
    /// 使用物品
    /// </summary>
    public override void UseGoods(string goodsName, GameObject zoneGo)
    {
        base.UseGoods(goodsName, zoneGo);
        if (ykq_dj.name == goodsName)
        {
            sw_dsAnim.Play();
        }
        else
        {
            sw_wsAnim.transform.localPosition = zoneGo.transform.localPosition;
            sw_ysAnim.transform.localPosition = zoneGo.transform.localPosition;
            sw_wsAnim.startGameObject = zoneGo;
            sw_ysAnim.startGameObject = zoneGo;
            // Reassigned on every use so the closure holds this call's zone.
            sw_wsAnim.onEndPlayEvent = delegate ()
            {
                WeiShiNum(zoneGo);
            };
            if (mht_dj.name == goodsName)
            {
                if (zoneGo.name == "sw9_zui2")
                {
                    sw_wsAnim.Play();
                }
                else
                {
                    sw_ysAnim.Play();
                }
            }
            else if (mxc_dj.name == goodsName)
            {
                if (zoneGo.name == "sw9_zui3")
                {
                    sw_wsAnim.Play();
                }
                else
                {
                    sw_ysAnim.Play();
                }
            }
            else if (tls_dj.name == goodsName)
            {
                if (zoneGo.name == "sw9_zui1")
                {
                    sw_wsAnim.Play();
                }
                else
                {
                    sw_ysAnim.Play();
                }
            }
        }
    }

    /// <summary>
    /// Swaps the zone's sprite to sw_xiao, shows the zone and renames it "none". Later drops there
    /// then match no zone name and fall to sw_ysAnim. Example: after zones 1, 3 and 2 are matched,
    /// curNum is 3 and sw_hz plays; input returns when its alphaEndAction fires.
    /// </summary>
    private void WeiShiNum(GameObject zoneGo)
    {
        zoneGo.GetComponent<Image>().sprite = sw_xiao;
        zoneGo.SetActive(true);
        zoneGo.name = "none";
        curNum++;
        if (curNum >= 3)
        {
            GameController.Instance.isInput = false;
            sw_hz.alphaEndAction = delegate 
            {
                GameController.Instance.isInput = true;
            };
            sw_hz.Play();
        }
    }
}
