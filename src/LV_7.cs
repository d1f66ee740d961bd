/*
 * Level frame on the same pickup, UseGoods and end-animation pattern, with more state. Using ht_dj
 * and mi_dj counts toward flagging pz_dj's inventory entry. Using pz_dj adds "d7_ss" and sets
 * isOn, and the later "d_ykq" use shows sw_ss only if isOn was set before sw_dsAnim ends in
 * OverFrame with true. The buttons shu_L and shu_R move curShuNum within 0 to 6 and play side
 * animations that show or hide sk_L and sk_R. Several other items and clicks end in OverFrame with
 * false.
 */
using UnityEngine;
using UnityEngine.Events;

public class LV_7 : LevelFrame
{
    #region
    public GameObject pz_dj;
    public GameObject ht_dj;

    public GameObject mi_dj;

    public GameObject lz_dj;

    public GameObject dyx_dj;

    public GameObject sw_dyx;

    public GameObject sw_pm;

    public GameObject sw_guo;

    public GameObject sw_guo_dyx;

    public GameObject sw_ss;

    public MyAnimEvent sw_dsAnim;

    public MyAnimEvent sw_dyxAnim;

    public MyAnimEvent sw_guoAnim;

    public MyAnimEvent sw_bzAnim;

    public MyAnimEvent sw_miAnim;

    public MyAnimEvent sw_htAnim;

    public GameObject shu_L;

    public GameObject shu_R;

    public GameObject sk_L;

    public GameObject sk_R;

    public MyAnimEvent fs_LAnim;

    public MyAnimEvent fs_RAnim;
    #endregion
    /// <summary>
    /// Set by using pz_dj and read by the "d_ykq" branch.
    /// </summary>
    private bool isOn = false;

    /// <summary>
    /// Shared count of ht_dj and mi_dj uses; reaching 2 sets IsUse on the pz_dj goods entry.
    /// </summary>
    private int getGoodsNum = 0;

    /// <summary>
    /// Starts midway in the 0 to 6 range that ClickShu keeps it in.
    /// </summary>
    private int curShuNum = 3;
    public override void Open()
    {
        base.Open();
        sw_guoAnim.onEndPlayEvent = delegate ()
        {
            OverFrame(false, "sw7_sb0", 1, false);
        };
        sw_dyxAnim.onEndPlayEvent = delegate ()
        {
            OverFrame(false, "sw_sb", 1, false);
        };
        sw_bzAnim.onEndPlayEvent = delegate ()
        {
            OverFrame(false, "sw7_sb1", 1, false);
        };
        sw_dsAnim.onEndPlayEvent = delegate ()
        {
            OverFrame(true, "sw_cg", 1, false);
        };
        UIEventListener.Get(pz_dj, AudioSoundType.None).onClick = delegate ()
        {
            MenuFrame.Instance.AddGoods(pz_dj, UseGoods);
        };
        UIEventListener.Get(ht_dj, AudioSoundType.None).onClick = delegate ()
        {
            MenuFrame.Instance.AddGoods(ht_dj, UseGoods);
        };
        UIEventListener.Get(mi_dj, AudioSoundType.None).onClick = delegate ()
        {
            MenuFrame.Instance.AddGoods(mi_dj, UseGoods);
        };
        UIEventListener.Get(lz_dj, AudioSoundType.None).onClick = delegate ()
        {
            MenuFrame.Instance.AddGoods(lz_dj, UseGoods);
        };
        UIEventListener.Get(dyx_dj, AudioSoundType.None).onClick = delegate ()
        {
            MenuFrame.Instance.AddGoods(dyx_dj, UseGoods);
        };
        // Unlike the other pickups, sw_guo_dyx goes through Guo_dyxBtnClick, which also arms a
        // MenuFrame callback.
        UIEventListener.Get(sw_guo_dyx, AudioSoundType.None).onClick = Guo_dyxBtnClick;
        UIEventListener.Get(sw_guo, AudioSoundType.None).onClick = delegate ()
        {
            sw_guoAnim.Play();
        };
        UIEventListener.Get(shu_L, AudioSoundType.None).onClick = delegate ()
        {
            ClickShu(true);
        };
        UIEventListener.Get(shu_R, AudioSoundType.None).onClick = delegate ()
        {
            ClickShu(false);
        };
        // Hands MenuFrame the "d_ykq" item name with UseGoods, whose "d_ykq" branch plays the
        // ending.
        MenuFrame.Instance.ResetGoods("d_ykq", UseGoods);
    }

    /// <summary>
    /// The parameter isOn hides the field of that name; true means shu_L. Each press moves
    /// curShuNum one step, clamps it, and plays that side's animation only while that side's sk
    /// object is hidden. The onWinEvent then shows this side at the limit, or hides the opposite
    /// side otherwise. Example: from 3, three shu_L presses give 2, 1 and 0, and the third sets
    /// sk_L active. After that, shu_L presses still change the count but play nothing.
    /// </summary>
    private void ClickShu(bool isOn)
    {
        if (isOn)
        {
            curShuNum--;
            if (curShuNum < 0)
            {
                curShuNum = 0;
            }
            if (!sk_L.activeSelf)
            {
                if (curShuNum == 0)
                {
                    fs_LAnim.onWinEvent = delegate ()
                    {
                        sk_L.SetActive(true);
                    };
                }
                else
                {
                    fs_LAnim.onWinEvent = delegate ()
                    {
                        sk_R.SetActive(false);
                    };
                }
                fs_LAnim.Play();
            }
        }
        else
        {
            curShuNum++;
            if (curShuNum > 6)
            {
                curShuNum = 6;
            }
            if (!sk_R.activeSelf)
            {
                if (curShuNum == 6)
                {
                    fs_RAnim.onWinEvent = delegate ()
                    {
                        sk_R.SetActive(true);
                    };
                }
                else
                {
                    fs_RAnim.onWinEvent = delegate ()
                    {
                        sk_L.SetActive(false);
                    };
                }
                fs_RAnim.Play();
            }
        }
    }

    private void Guo_dyxBtnClick()
    {
        // Set before AddGoods. When invoked, it plays sw_dyxAnim, which ends in a false OverFrame,
        // and then clears itself so it fires once.
        MenuFrame.Instance.getCallBack = delegate ()
        {
            sw_dyxAnim.Play();
            MenuFrame.Instance.getCallBack = null;
        };
        MenuFrame.Instance.AddGoods(sw_guo_dyx, UseGoods);
    }
    /// <summary>
    /// 使用物品
    /// </summary>
    public override void UseGoods(string goodsName, GameObject zoneGo)
    {
        base.UseGoods(goodsName, zoneGo);
        if (dyx_dj.name == goodsName)
        {
            sw_pm.SetActive(true);
            sw_dyx.SetActive(true);
        }
        else if (lz_dj.name == goodsName)
        {
            sw_bzAnim.Play();
        }
        else if (ht_dj.name == goodsName)
        {
            getGoodsNum++;
            sw_htAnim.Play();
            if (getGoodsNum == 2)
            {
                // Needs an entry in goodsDataList whose IconID equals pz_dj's name, since Find
                // returns null otherwise.
                MenuFrame.Instance.goodsDataList.Find(p => p.IconID == pz_dj.name).IsUse = true;
            }
        }
        else if (mi_dj.name == goodsName)
        {
            getGoodsNum++;
            sw_miAnim.Play();
            if (getGoodsNum == 2)
            {
                MenuFrame.Instance.goodsDataList.Find(p => p.IconID == pz_dj.name).IsUse = true;
            }
        }
        else if (pz_dj.name == goodsName)
        {
            MenuFrame.Instance.AddGoods("d7_ss", UseGoods);
            isOn = true;
        }
        else if ("d_ykq" == goodsName)
        {
            // isOn decides both whether "d7_ss" is taken back and whether sw_ss shows before the
            // ending plays.
            if (isOn)
            {
                MenuFrame.Instance.RemoveGoods("d7_ss");
            }
            sw_ss.SetActive(isOn);
            sw_dsAnim.Play();
        }
    }
}
