/*
 * Ends in success only if tx_dj has been used before ykq_dj. Clicking sw_dz starts sw_dzAnim,
 * which darkens the scene and swaps sw_dz2 with sw_dz3. The animation's win event reverses that
 * swap, and its end shows sw_ba. Once sw_ba is showing, clicking tx_dj plays the losing sw_xcAnim
 * instead of collecting it. Using ykq_dj while sw_tx is still inactive plays sw11_dsAnim, which
 * passes ykq_dj's name to ResetGoods and shows sw_pm.
 */
using UnityEngine;
using UnityEngine.UI;

public class LV_11 : LevelFrame
{
    public GameObject ykq_dj;
    public GameObject tx_dj;
    public GameObject sw_tx;
    public GameObject sw_pm;
    public GameObject sw_dz;
    public GameObject sw_dz2;
    public GameObject sw_dz3;
    public GameObject sw_dnpm;
    public GameObject sw_ba;
    public GameObject dark;
    public MyAnimEvent sw_xcAnim;
    public MyAnimEvent sw_dzAnim;
    public MyAnimEvent sw_dsAnim;
    public MyAnimEvent sw11_dsAnim;


    public override void Open()
    {
        base.Open();
        dark.SetActive(false);

        sw_dsAnim.onEndPlayEvent = () =>
        {
            OverFrame(true, "sw_cg");
        };

        sw_xcAnim.onEndPlayEvent = () =>
        {
            OverFrame(false, "sw10_sb");
        };

        sw_dzAnim.onEndPlayEvent = () =>
        {
            sw_ba.SetActive(true);
            // ClickDianZha removes this handler, and it is restored only here, at the animation's
            // end.
            UIEventListener.Get(sw_dz).onClick = ClickDianZha;
        };

        sw_dzAnim.onWinEvent = () =>
        {
            dark.SetActive(false);
            sw_dz2.SetActive(false);
            sw_dz3.SetActive(true);
        };

        sw11_dsAnim.onEndPlayEvent = () =>
        {
            MenuFrame.Instance.ResetGoods(ykq_dj.name, UseGoods);
            sw_pm.SetActive(true);
        };

        UIEventListener.Get(ykq_dj).onClick = () =>
        {
            MenuFrame.Instance.AddGoods(ykq_dj, UseGoods);
        };

        UIEventListener.Get(sw_dz).onClick = ClickDianZha;

        UIEventListener.Get(tx_dj).onClick = ClickTianXian;
    }

    private void ClickTianXian()
    {
        // Because of this check, tx_dj can be picked up only before the first sw_dzAnim has ended.
        if (sw_ba.activeSelf)
        {
            sw_xcAnim.Play();
        }
        else
        {
            MenuFrame.Instance.AddGoods(tx_dj, UseGoods);
        }
    }

    private void ClickDianZha()
    {
        // Acts only while sw_dzAnim's object is inactive, and the click handler is also removed
        // until the animation ends.
        if (!sw_dzAnim.gameObject.activeSelf)
        {
            UIEventListener.Get(sw_dz).onClick = null;
            sw_dz2.SetActive(true);
            sw_dz3.SetActive(false);
            dark.SetActive(true);
            sw_dzAnim.Play();
        }
    }

    public override void UseGoods(string goodsName, GameObject zoneGo)
    {
        base.UseGoods(goodsName, zoneGo);
        if (tx_dj.name == goodsName)
        {
            sw_tx.SetActive(true);
        }
        else if (ykq_dj.name == goodsName)
        {
            // sw_tx is activated only by using tx_dj above, so the order of use decides which
            // animation plays.
            if (sw_tx.activeSelf)
            {
                sw_dsAnim.Play();
            }
            else
            {
                sw11_dsAnim.Play();
            }
        }
    }
}
