/*
 * Switches between two panels around a ClickMatching puzzle. Clicking sw_dp plays an animation
 * that shows an overlay and hides the move buttons, and clicking the overlay swaps to panel2. The
 * puzzle either ends the level with its own key through endCall, or grants d_ykq with a
 * getCallBack that returns to panel1. Using d_ykq then leads to OverFrame(true).
 */
using UnityEngine;

public class LV_30 : LevelFrame
{
    public GameObject d_qjf;
    public GameObject sw_dp;
    public GameObject panel1;
    public GameObject panel2;
    public MyAnimEvent sw_dsAnim;
    public MyAnimEvent sw_dpAnim;
    public MyAnimEvent sw_heiAnim;
    public ClickMatching match;
    public override void Open()
    {
        base.Open();
        match.Open();
        AudioManager.Instance.PlayMusic(AudioSoundType.BG2);
        sw_dsAnim.onEndPlayEvent = delegate
        {
            OverFrame(true, "sw30_cg");
        };
        sw_dpAnim.onEndPlayEvent = delegate 
        {
            sw_heiAnim.Play();
            MenuFrame.Instance.moveBtnPanel.ShowHide(false);
        };
        UIEventListener.Get(d_qjf).onClick = delegate
        {
            MenuFrame.Instance.AddGoods(d_qjf, UseGoods);
        };
        UIEventListener.Get(sw_dp).onClick = sw_dpAnim.Play;
        UIEventListener.Get(sw_heiAnim.gameObject).onClick = delegate 
        {
            panel1.SetActive(false);
            panel2.SetActive(true);
            // BackInit runs on every panel swap, in either direction.
            BackInit();
            sw_heiAnim.Hide();
            MenuFrame.Instance.moveBtnPanel.ShowHide(true);
        };
        match.ykqCall = delegate
        {
            MenuFrame.Instance.AddGoods("d_ykq",UseGoods);
            // Returns to panel1 and restores the move buttons, undoing what the overlay click set
            // up.
            MenuFrame.Instance.getCallBack = delegate()
            {
                BackInit();
                panel1.SetActive(true);
                panel2.SetActive(false);
                MenuFrame.Instance.moveBtnPanel.ShowHide(true);
            };
        };
        match.endCall = delegate(string str)
        {
            OverFrame(false, str);
        };
        // The level starts on panel1.
        panel2.SetActive(false);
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
