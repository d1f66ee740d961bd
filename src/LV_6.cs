/*
 * Level frame that wires its pickups and animations when opened. Clicking a pickup hands it to
 * MenuFrame with UseGoods as the callback, and UseGoods plays the animation that matches the used
 * item's name. Ending animations call OverFrame: sw_dsAnim passes true and "sw_cg", and the others
 * pass false and "sw_sb". The sw_zqAnim and sw_qiuAnim endings instead drop sw_lw or sw_lws
 * through DownHeZi.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class LV_6 : LevelFrame
{
    #region

    public GameObject xg_dj;

    public GameObject pg_dj;

    public GameObject hlb_dj;

    public GameObject qiu_dj;

    public GameObject zq_dj;

    public GameObject ykq_dj;

    public GameObject sw_hua;

    public GameObject sw_lw;

    public GameObject sw_lws;

    public MyAnimEvent sw_dsAnim;

    public MyAnimEvent sw_angeAnim;

    public MyAnimEvent sw_xgAnim;

    public MyAnimEvent sw_qiuAnim;

    public MyAnimEvent sw_sheAnim;

    public MyAnimEvent sw_zqAnim;
    #endregion

    public override void Open()
    {
        base.Open();
        sw_dsAnim.onEndPlayEvent = delegate ()
        {
            OverFrame(true, "sw_cg", 1, false);
        };
        sw_xgAnim.onEndPlayEvent = delegate ()
        {
            OverFrame(false, "sw_sb", 1, false);
        };
        sw_sheAnim.onEndPlayEvent = delegate ()
        {
            OverFrame(false, "sw_sb", 1, false);
        };
        sw_angeAnim.onEndPlayEvent = delegate ()
        {
            OverFrame(false, "sw_sb", 1, false);
        };
        sw_zqAnim.onEndPlayEvent = delegate ()
        {
            DownHeZi(sw_lw.gameObject);
        };
        sw_qiuAnim.onEndPlayEvent = delegate ()
        {
            DownHeZi(sw_lws.gameObject);
        };
        // pg_dj and hlb_dj can be collected too, but UseGoods has no branch for them beyond the
        // base call.
        UIEventListener.Get(xg_dj, AudioSoundType.None).onClick = delegate ()
        {
            MenuFrame.Instance.AddGoods(xg_dj, UseGoods);
        };
        UIEventListener.Get(pg_dj, AudioSoundType.None).onClick = delegate ()
        {
            MenuFrame.Instance.AddGoods(pg_dj, UseGoods);
        };
        UIEventListener.Get(hlb_dj, AudioSoundType.None).onClick = delegate ()
        {
            MenuFrame.Instance.AddGoods(hlb_dj, UseGoods);
        };
        UIEventListener.Get(qiu_dj, AudioSoundType.None).onClick = delegate ()
        {
            MenuFrame.Instance.AddGoods(qiu_dj, UseGoods);
        };
        UIEventListener.Get(zq_dj, AudioSoundType.None).onClick = delegate ()
        {
            MenuFrame.Instance.AddGoods(zq_dj, UseGoods);
        };
        UIEventListener.Get(ykq_dj, AudioSoundType.None).onClick = delegate ()
        {
            MenuFrame.Instance.AddGoods(ykq_dj, UseGoods);
        };
        // Clicking sw_hua needs no item and leads straight to a false OverFrame through
        // sw_angeAnim.
        UIEventListener.Get(sw_hua, AudioSoundType.None).onClick = delegate ()
        {
            sw_angeAnim.Play();
        };
    }

    /// <summary>
    /// Gives the object's CommonAnimation a two-point path from its current local position to the
    /// same x at y -150 with z 0, e.g. (40, 200, 0) to (40, -150, 0). Input stays blocked until
    /// pointEndAction runs. Points are appended to whatever pointList already holds.
    /// </summary>
    private void DownHeZi(GameObject go)
    {
        GameController.Instance.isInput = false;
        Vector3 start = go.transform.localPosition;
        CommonAnimation com = GameTool.GetCom<CommonAnimation>(go);
        com.point = true;
        com.pointList.Add(start);
        com.pointList.Add(new Vector3(start.x, -150));
        com.pointEndAction = delegate ()
        {
            GameController.Instance.isInput = true;
        };
        com.Play();
    }

    public override void UseGoods(string goodsName, GameObject zoneGo)
    {
        base.UseGoods(goodsName, zoneGo);
        // Each branch only starts an animation; what follows is decided by the end callbacks set
        // in Open.
        if (xg_dj.name == goodsName)
        {
            sw_xgAnim.Play();
        }
        else if (qiu_dj.name == goodsName)
        {
            sw_qiuAnim.Play();
        }
        else if (zq_dj.name == goodsName)
        {
            sw_zqAnim.Play();
        }
        else if (ykq_dj.name == goodsName)
        {
            sw_dsAnim.Play();
        }
    }
}
