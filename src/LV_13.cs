/*
 * Checks a seven-click sequence entered on the qingJianList objects against truePwd. Clicking
 * sw_gq opens the sw_back panel and hides MenuFrame's move-button panel. Each key click appends
 * the key's GameObject name to curPwd and hides the next dengList object. When curPwd reaches
 * truePwd's length, a match plays sw_jlAnim, which grants "d_ykq" and disables sw_gq; a mismatch
 * plays the losing sw_zmAnim. Either way, the panel then closes and the entry resets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LV_13 : LevelFrame
{
    public GameObject sw_gq;
    public GameObject sw_back;
    public GameObject sw_backBtn;
    public MyAnimEvent sw_dsAnim;
    public MyAnimEvent sw_zmAnim;
    public MyAnimEvent sw_jlAnim;
    public List<GameObject> dengList;
    public List<GameObject> qingJianList;
    private string curPwd = string.Empty;
    private string truePwd = "1155665";

    public override void Open()
    {
        base.Open();
        sw_back.SetActive(false);

        sw_dsAnim.onEndPlayEvent = () =>
        {
            OverFrame(true, "sw_cg");
        };
        sw_zmAnim.onEndPlayEvent = () =>
        {
            OverFrame(false, "sw10_sb");
        };
        sw_jlAnim.onEndPlayEvent = () =>
        {
            MenuFrame.Instance.AddGoods("d_ykq", UseGoods);
            UIEventListener.Get(sw_gq).onClick = null;
        };

        UIEventListener.Get(sw_gq).onClick = () =>
        {
            ClickGangQin(true);
        };

        UIEventListener.Get(sw_backBtn).onClick = () =>
        {
            ClickGangQin(false);
        };

        foreach (var item in qingJianList)
        {
            UIEventListener.Get(item).onClickGo = ClickQinjian;
        }
    }

    private void ClickQinjian(GameObject go)
    {
        // Hides one dengList entry per click, using the length before this click as the index; the
        // bound keeps extra clicks from indexing past the list.
        if (curPwd.Length < dengList.Count)
        {
            dengList[curPwd.Length].SetActive(false);
        }
        // With single-character key names, keys named 1, 1, 5, 5, 6, 6, 5 build "1155665" and win.
        curPwd += go.name;
        if (curPwd.Length == truePwd.Length)
        {
            if (curPwd == truePwd)
            {
                sw_jlAnim.Play();
            }
            else
            {
                sw_zmAnim.Play();
            }
            ClickGangQin(false);
        }
    }

    private void ClickGangQin(bool isOn)
    {
        sw_back.SetActive(isOn);
        MenuFrame.Instance.moveBtnPanel.ShowHide(!isOn);
        // Opening or closing always clears the entry and shows every dengList object again.
        curPwd = string.Empty;
        foreach (var item in dengList)
        {
            item.SetActive(true);
        }
    }

    public override void UseGoods(string goodsName, GameObject zoneGo)
    {
        base.UseGoods(goodsName, zoneGo);
        if ("d_ykq" == goodsName)
        {
            sw_dsAnim.Play();
        }
    }
}
