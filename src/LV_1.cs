/*
 * Moves images back and forth between two lists, lzList and xyjList, and ends the level once d_ykq
 * is used. Each button click takes the first active image of one list, shows its sprite on that
 * side's display image, hides it and plays an animation. The animation's end callback then
 * activates the image with the same GameObject name in the other list. CurYiFu carries the moved
 * image from the click to that callback, so the pairing relies on both lists holding images with
 * matching names.
 */
using UnityEngine;
using UnityEngine.UI;

public class LV_1 : LevelFrame
{

    public GameObject d_ykq;
    public GameObject xyjBtn;
    public GameObject lzBtn;

    public MyAnimEvent yf_xyAnim;
    public MyAnimEvent yf_lzAnim;
    public MyAnimEvent sw_dsAnim;

    public Image xyjImg;
    public Image lzImg;
    public System.Collections.Generic.List<Image> xyjList;
    public System.Collections.Generic.List<Image> lzList;

    /// <summary>
    /// Set on each button click and cleared only when the end callback finds the same-named image
    /// in the other list.
    /// </summary>
    private Image CurYiFu { get; set; }

    public override void Open()
    {
        base.Open();
        sw_dsAnim.onEndPlayEvent = () =>
        {
            OverFrame(true, "sw_cg");
        };
        UIEventListener.Get(lzBtn).onClick = LzBtnOnClick;
        UIEventListener.Get(xyjBtn).onClick = XyBtnOnClick;

        // The key is written before the guide opens, so GuideNode is shown only on the first open
        // of this level while the PlayerPrefs key is absent.
        if (!PlayerPrefs.HasKey("lv1"))
        {
            PlayerPrefs.SetInt("lv1", 1);
            NodeManager.OpenNode<GuideNode>(false, true);
        }
    }

    private void LzBtnOnClick()
    {
        CurYiFu = lzList.Find(p => p.gameObject.activeSelf == true);
        if (CurYiFu != null)
        {
            lzImg.sprite = CurYiFu.sprite;
            CurYiFu.gameObject.SetActive(false);
            // Re-checks after hiding. When the last active image in lzList has just been moved,
            // d_ykq becomes collectable, and this assignment replaces any earlier handler.
            Image im = lzList.Find(p => p.gameObject.activeSelf == true);
            if (im == null)
            {
                UIEventListener.Get(d_ykq).onClick = () =>
                {
                    MenuFrame.Instance.AddGoods(d_ykq, UseGoods);
                };
            }
            yf_lzAnim.onEndPlayEvent = LzAnimEnd;
            yf_lzAnim.Play();
        }
    }
    private void XyBtnOnClick()
    {
        CurYiFu = xyjList.Find(p => p.gameObject.activeSelf == true);
        if (CurYiFu != null)
        {
            xyjImg.sprite = CurYiFu.sprite;
            CurYiFu.gameObject.SetActive(false);
            // Moving an image out of xyjList sends one back toward lzList, so d_ykq stops being
            // collectable until lzList is emptied again.
            UIEventListener.Get(d_ykq).onClick = null;
            yf_xyAnim.onEndPlayEvent = XyAnimEnd;
            yf_xyAnim.Play();
        }
    }

    private void XyAnimEnd()
    {
        Image im = lzList.Find(p => p.name == CurYiFu.name);
        if (im)
        {
            im.gameObject.SetActive(true);
            CurYiFu = null;
        }
    }
    private void LzAnimEnd()
    {
        Image im = xyjList.Find(p => p.name == CurYiFu.name);
        if (im)
        {
            im.gameObject.SetActive(true);
            CurYiFu = null;
        }
    }

    public override void UseGoods(string goodsName, GameObject zoneGo)
    {
        base.UseGoods(goodsName, zoneGo);
        if (d_ykq.name == goodsName)
        {
            sw_dsAnim.Play();
        }
    }
}
