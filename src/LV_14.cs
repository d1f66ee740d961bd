/*
 * Unlocks three RadioButtons by clicking their CanvasGroups. Each click makes its group fully
 * opaque and the matching sw_yg button interactable. Any value change on sw_yg3 plays the losing
 * sw_maAnim; sw_yg1 and sw_yg2 get no handler here. Using ys_dj turns sw_ct on, and using ykq_dj
 * plays the success animation.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class LV_14 : LevelFrame
{
    public GameObject ys_dj;
    public GameObject ykq_dj;
    public CanvasGroup sw_xyg1;
    public CanvasGroup sw_xyg2;
    public CanvasGroup sw_xyg3;
    public RadioButton sw_ct;
    public RadioButton sw_yg1;
    public RadioButton sw_yg2;
    public RadioButton sw_yg3;
    public MyAnimEvent sw_dsAnim;
    public MyAnimEvent sw_maAnim;


    public override void Open()
    {
        base.Open();

        sw_dsAnim.onEndPlayEvent = () =>
        {
            OverFrame(true, "sw_cg");
        };

        sw_maAnim.onEndPlayEvent = () =>
        {
            OverFrame(false, "sw_sb");
        };
        UIEventListener.Get(ys_dj).onClick = () =>
        {
            MenuFrame.Instance.AddGoods(ys_dj, UseGoods);
        };
        UIEventListener.Get(ykq_dj).onClick = () =>
          {
              MenuFrame.Instance.AddGoods(ykq_dj, UseGoods);
          };

        UIEventListener.Get(sw_xyg1.gameObject).onClick = () =>
          {
              sw_xyg1.alpha = 1;
              sw_yg1.interactable = true;
          };
        UIEventListener.Get(sw_xyg2.gameObject).onClick = () =>
        {
            sw_xyg2.alpha = 1;
            sw_yg2.interactable = true;
        };
        UIEventListener.Get(sw_xyg3.gameObject).onClick = () =>
        {
            sw_xyg3.alpha = 1;
            sw_yg3.interactable = true;
        };

        // The handler ignores isOn, so any change that sw_yg3 reports ends the level as a failure.
        sw_yg3.onValueChange = (bool isOn) =>
        {
            sw_maAnim.Play();
        };
    }
    public override void UseGoods(string goodsName, GameObject zoneGo)
    {
        base.UseGoods(goodsName, zoneGo);
        if (ys_dj.name == goodsName)
        {
            // Using ys_dj only sets sw_ct's value; it has no other effect in this class.
            sw_ct.SetValue(true);
        }
        else if (ykq_dj.name == goodsName)
        {
            sw_dsAnim.Play();
        }
    }
}
