/*
 * Sets up a level where the sw_jqr toggle leads straight to OverFrame(false) and clicking sw_hua
 * slides it down once. Using tx_dj shows sw_tx and makes sw_pm fully opaque, after which ykq_dj
 * plays sw_dsAnim and leads to OverFrame(true). Without sw_tx, ykq_dj only plays sw3_dsAnim and is
 * handed back through ResetGoods.
 */
using UnityEngine;
using UnityEngine.Events;

public class LV_3 : LevelFrame
{
    public GameObject ykq_dj;
    public GameObject tx_dj;
    public GameObject sw_pm;
    public GameObject sw_tx;
    public GameObject sw_hua;
    public RadioButton sw_jqr;
    public MyAnimEvent sw_dsAnim;
    public MyAnimEvent sw3_dsAnim;
    public override void Open()
    {
        base.Open();
        sw_jqr.onValueChange = delegate (bool a)
        {
            OverFrame(false, "sw_sb");
        };
        sw_dsAnim.onEndPlayEvent = delegate
        {
            OverFrame(true, "sw_cg");
        };
        sw3_dsAnim.onEndPlayEvent = delegate
        {
            // Finishing sw3_dsAnim passes ykq_dj's name to ResetGoods, so the level goes on
            // instead of ending.
            MenuFrame.Instance.ResetGoods(ykq_dj.name, UseGoods);
        };
        UIEventListener.Get(ykq_dj).onClick = delegate
        {
            MenuFrame.Instance.AddGoods(ykq_dj, UseGoods);
        };
        UIEventListener.Get(tx_dj).onClick = delegate
        {
            MenuFrame.Instance.AddGoods(tx_dj, UseGoods);
        };
        UIEventListener.Get(sw_hua).onClick = ClickHua;
    }

    void ClickHua()
    {
        GameController.Instance.isInput = false;
        // The handler is removed so the slide runs only once; input stays off until the point path
        // ends.
        UIEventListener.Get(sw_hua).onClick = null;
        Vector3 v3 = sw_hua.transform.localPosition;
        AudioManager.Instance.PlayTempSound(AudioSoundType.yidong_shiban_duan);
        CommonAnimation com = sw_hua.GetCom<CommonAnimation>();
        com.point = true;
        com.pointList.Add(v3);
        // The path runs from the current local position to 285 units lower, for example y 100 to
        // -185; the new point's z is 0.
        com.pointList.Add(new Vector3(v3.x, v3.y - 285f));
        com.pointEndAction = delegate 
        {
            GameController.Instance.isInput = true;
        };
        com.Play();
    }
    public override void UseGoods(string goodsName, GameObject zoneGo)
    {
        base.UseGoods(goodsName, zoneGo);
        if (ykq_dj.name == goodsName)
        {
            if (sw_tx.activeSelf)
            {
                sw_dsAnim.Play();
            }
            else
            {
                sw3_dsAnim.Play();
            }
        }
        else if (tx_dj.name == goodsName)
        {
            sw_tx.SetActive(true);
            sw_pm.GetComponent<CanvasGroup>().alpha = 1;
        }
    }
}
