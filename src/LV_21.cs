/*
 * Runs one level where exactly one object from dengList is shown at a time through the SelectGo
 * setter. Clicking sw_an, shown once d_an is used, steps the selected index curNum. Toggling
 * sw_men reacts to curNum: 1 or 3 ends the level through OverFrame(false), 2 shows sw_ldl, and 4
 * may show sw_menx. Clicking sw_menx collects stars, clicking sw_30 sets unlock1 in BarrierData,
 * and d_ykq ends the level with true.
 */
using System.Collections.Generic;
using UnityEngine;
//灯
public class LV_21 : LevelFrame
{
    public GameObject d_ykq;
    public GameObject d_an;
    public GameObject dlGrid;
    public GameObject sw_30;
    public GameObject sw_an;
    public GameObject sw_menx;
    public GameObject sw_xx0;
    public GameObject sw_xx1;
    public GameObject sw_ldl;
    public RadioButton sw_men;
    public MyAnimEvent sw_dsAnim;
    public MyAnimEvent sw_maAnim;
    public MyAnimEvent sw_baAnim;
    public MyAnimEvent sw_agAnim;
    public MyAnimEvent sw_jsAnim;
    public List<GameObject> dengList;
    GameObject selectgo=null;
    /// <summary>
    /// Write-only selector that hides the previous object, stores the new one and shows it; a null
    /// value throws at SetActive.
    /// </summary>
    private GameObject SelectGo
    {
        set
        {
            if (selectgo != null)
            {
                selectgo.SetActive(false);
            }
            selectgo = value;
            selectgo.SetActive(true);
        }
    }
    private int getXingNum;
    private int curNum;
    public override void Open()
    {
        base.Open(); 
        sw_dsAnim.onEndPlayEvent = delegate ()
        {
            OverFrame(true, "sw_cg");
        };
        sw_maAnim.onEndPlayEvent = delegate ()
        {
            OverFrame(false, "sw8_sb");
        };
        sw_baAnim.onEndPlayEvent = delegate ()
        {
            OverFrame(false, "sw8_sb");
        };
        sw_jsAnim.onEndPlayEvent = delegate ()
        {
            // The Animator is disabled once sw_jsAnim ends, so it stops updating the object.
            sw_jsAnim.GetComponent<Animator>().enabled = false;
        };
        UIEventListener.Get(d_an).onClick = () =>
        {
            MenuFrame.Instance.AddGoods(d_an, UseGoods);
        };
        UIEventListener.Get(d_ykq).onClick = () =>
        {
            MenuFrame.Instance.AddGoods(d_ykq, UseGoods);
        };
        UIEventListener.Get(sw_an).onClick = ClickAnNiu;
        UIEventListener.Get(sw_30).onClick = ClickNumber;
        UIEventListener.Get(sw_menx).onClick = ClickXingxing;
        sw_men.onValueChange = ClickMen;
        foreach (var item in dengList)
        {
            item.SetActive(false);
        }
        // Needs dengList to have at least one entry; every entry is hidden first, so only entry 0
        // ends up visible.
        SelectGo = dengList[0];
        sw_xx1.SetActive(false);
        sw_xx0.SetActive(false);
    }

    private void ClickMen(bool isOn)
    {
        sw_menx.SetActive(false);
        sw_ldl.SetActive(false);
        // The switch runs on every toggle, on or off, using whichever index is selected at that
        // moment.
        dlGrid.SetActive(!isOn);
        switch (curNum)
        {
            case 1:
                sw_maAnim.Play();
                break;
            case 2:
                sw_ldl.SetActive(true);
                break;
            case 3:
                sw_baAnim.Play();
                break;
            case 4:
                // Offers sw_menx only while fewer than two stars have been collected.
                sw_menx.SetActive(getXingNum < 2);
                break;
            default:
                break;
        }
    }

    private void ClickNumber()
    {
        sw_men.SetValue(false);
        sw_30.SetActive(false);
        sw_jsAnim.Play();
        // Reads the level data, sets unlock1, and writes it back through DataManage.
        BarrierData bd = DataManage.Instance.GetBarrierData();
        bd.unlock1 = true;
        DataManage.Instance.SetBarrierData(bd);
    }

    private void ClickXingxing()
    {
        getXingNum++;
        sw_menx.SetActive(false);
        // sw_xx1 takes sw_xx0's earlier state before sw_xx0 is shown, so the first click shows one
        // star and the second shows both and plays sw_agAnim.
        sw_xx1.SetActive(sw_xx0.activeSelf);
        sw_xx0.SetActive(true);
        if (sw_xx0.activeSelf && sw_xx1.activeSelf)
        {
            sw_agAnim.Play();
        }
    }

    private void ClickAnNiu()
    {
        // Stepping is ignored while sw_men is on and dlGrid is hidden.
        if (sw_men.isTrue && !dlGrid.activeSelf)
        {
            return;
        }
        curNum ++;
        // Wraps to 0 past the last index; with five entries, index 4 steps to 0.
        if (curNum>dengList.Count-1)
        {
            curNum = 0;
        }
        SelectGo = dengList[curNum];
    }


    public override void UseGoods(string goodsName, GameObject zoneGo)
    {
        base.UseGoods(goodsName, zoneGo);
        if (d_ykq.name == goodsName)
        {
            sw_dsAnim.Play();
        }
        else if (d_an.name == goodsName)
        {
            sw_an.SetActive(true);
        }
        
    }
}
