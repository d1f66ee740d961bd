/*
 * Runs a level that finishes once three animations, sw_baAnim, sw_maAnim and sw_naiAnim, have
 * played in any order. Two of them unlock in two steps: clicking a first object hides it and plays
 * a CommonAnimation fade with input turned off. When the fade ends, input is restored and the
 * faded object becomes clickable to play its final animation. The finishing animation then calls
 * OverFrame(true) and records an unlock in the saved barrier data.
 */
using UnityEngine;

public class LV_29 : LevelFrame
{
    public GameObject d_bqg;
    public GameObject d_sf;
    public GameObject sw_men;
    public GameObject sw_meng;
    public GameObject sw_menk;
    public GameObject sw_ma;
    public CommonAnimation sw_ba;
    public CommonAnimation sw_nai;
    public MyAnimEvent sw_zjAnim;
    public MyAnimEvent sw_vrAnim;
    public MyAnimEvent sw_baAnim;
    public MyAnimEvent sw_maAnim;
    public MyAnimEvent sw_ejAnim;
    public MyAnimEvent sw_naiAnim;
    public MyAnimEvent sw_jsAnim;
    public override void Open()
    {
        base.Open();
        AudioManager.Instance.PlayMusic(AudioSoundType.BG2);
        sw_baAnim.onEndPlayEvent = AllAnimEnd;
        sw_maAnim.onEndPlayEvent = AllAnimEnd;
        sw_naiAnim.onEndPlayEvent = AllAnimEnd;
        sw_jsAnim.onEndPlayEvent = delegate 
        {
            OverFrame(true, "sw29_cg");
            // The barrier data is read, flagged and written back so that unlock2 is stored.
            BarrierData data = DataManage.Instance.GetBarrierData();
            data.unlock2 = true;
            DataManage.Instance.SetBarrierData(data);
        };
        sw_ba.alphaEndAction = delegate 
        {
            GameController.Instance.isInput = true;
            // The click handler is assigned only when the fade ends, so this code gives sw_ba no
            // way to start sw_baAnim earlier.
            UIEventListener.Get(sw_ba.gameObject).onClick = sw_baAnim.Play;
        };
        sw_nai.alphaEndAction = delegate 
        {
            GameController.Instance.isInput = true;
            UIEventListener.Get(sw_nai.gameObject).onClick = sw_naiAnim.Play;
        };
        UIEventListener.Get(sw_vrAnim.gameObject).onClick = delegate 
        {
            sw_vrAnim.Hide();
            sw_ba.Play();
            GameController.Instance.isInput = false;
        };
        UIEventListener.Get(sw_ejAnim.gameObject).onClick = delegate 
        {
            sw_ejAnim.Hide();
            sw_nai.Play();
            GameController.Instance.isInput = false;
        };
        UIEventListener.Get(d_sf).onClick = delegate 
        {
            MenuFrame.Instance.AddGoods(d_sf, UseGoods);
        };
        UIEventListener.Get(d_bqg).onClick = delegate 
        {
            MenuFrame.Instance.AddGoods(d_bqg, UseGoods);
        };
        UIEventListener.Get(sw_ma).onClick = sw_maAnim.Play;
        UIEventListener.Get(sw_men).onClick = ClickMen;
        sw_meng.SetActive(true);
        sw_menk.SetActive(false);
        sw_zjAnim.Play();
    }
    private void ClickMen()
    {
        if (!d_bqg.activeSelf)
        {
            sw_menk.SetActive(!sw_menk.activeSelf);
            sw_meng.SetActive(!sw_meng.activeSelf);
            // Removes its own handler, so the image pair flips at most once.
            UIEventListener.Get(sw_men).onClick = null;
        }
    }
    void AllAnimEnd()
    {
        // Plays the finishing animation once all three animation objects are active; because this
        // check runs at every end, the three can finish in any order.
        if (sw_baAnim.gameObject.activeSelf&&sw_maAnim.gameObject.activeSelf&&sw_naiAnim.gameObject.activeSelf)
        {
            sw_jsAnim.Play();
        }
    }
}
