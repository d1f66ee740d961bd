/*
 * Runs a sign-matching round. Three button objects each map to one of three sprites, and curNum
 * counts down from 6 on each click while numDisplay shows sprList[curNum]. The first three clicks
 * only show the player's sign on both displays. On the last three clicks, the player's new sign
 * must be the one that CompareSprite pairs with the sign picked just before. A match calls WinGame
 * after one second and activates sw10_xspkai. A miss on the final click removes the buttons'
 * handlers and plays the losing animations. ykq_dj is collected separately and ends the level when
 * used.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class LV_10 : LevelFrame
{
    public Sprite jiandao;
    public Sprite shitou;
    public Sprite bu;

    public Image numDisplay;
    public Image aiDisplay;
    public Image wjDisplay;

    public GameObject jdBtn;
    public GameObject stBtn;
    public GameObject bBtn;

    public GameObject ykq_dj;
    public GameObject sw10_xspkai;

    public MyAnimEvent sw_dsAnim;
    public MyAnimEvent sw_maAnim;

    public MyAnimEvent sw_redAnim;
    public MyAnimEvent sw_greenAnim;

    /// <summary>
    /// Index 0 blanks both displays, and indexes 0 to 6 are shown as the counter, so the list needs
    /// at least seven entries.
    /// </summary>
    public List<Sprite> sprList;

    /// <summary>
    /// Holds the sign chosen on the previous click. In the last three rounds it becomes the other
    /// display's sign.
    /// </summary>
    Sprite lastSpr;
    private int curNum = 6;
    public override void Open()
    {
        base.Open();
        ClearSprite();
        numDisplay.sprite = GetSprite(curNum);
        sw_maAnim.onEndPlayEvent = () =>
        {
            OverFrame(false, "sw10_sb");
        };
        sw_dsAnim.onEndPlayEvent = () =>
        {
            OverFrame(true, "sw_cg");
        };
        UIEventListener.Get(ykq_dj).onClick = () =>
        {
            MenuFrame.Instance.AddGoods(ykq_dj, UseGoods);
        };
        UIEventListener.Get(jdBtn).onClickGo = CompareSign;
        UIEventListener.Get(stBtn).onClickGo = CompareSign;
        UIEventListener.Get(bBtn).onClickGo = CompareSign;
    }
    void CompareSign(GameObject go)
    {
        // The decrement comes first, so the first click gives 5: curNum >= 3 covers clicks one to
        // three, and 2 down to 0 covers clicks four to six.
        --curNum;
        Debug.Log("当前次数：" + curNum);
        // Cleared for the one-second pause; ClearSprite or WinGame sets it back to true.
        GameController.Instance.isInput = false;
        numDisplay.sprite = GetSprite(curNum);
        if (curNum >= 3)
        {
            lastSpr = GetSprite(go.name);
            wjDisplay.sprite = lastSpr;
            aiDisplay.sprite = lastSpr;
            SetTimeout.add(1, ClearSprite);
        }
        else if (curNum <= 2 && curNum >= 0)
        {
            // Order matters: aiDisplay must take the previous lastSpr before lastSpr is
            // overwritten with this click's sign.
            aiDisplay.sprite = lastSpr;
            lastSpr = GetSprite(go.name);
            wjDisplay.sprite = lastSpr;
            // Example: the previous pick was jdBtn (jiandao) and this pick is stBtn (shitou), so
            // CompareSprite(jiandao, shitou) is true and WinGame is scheduled.
            if (CompareSprite(aiDisplay.sprite, wjDisplay.sprite))
            {
                SetTimeout.add(1, WinGame);
            }
            else
            {
                if (curNum == 0)
                {
                    UIEventListener.Get(bBtn).onClickGo = null;
                    UIEventListener.Get(jdBtn).onClickGo = null;
                    UIEventListener.Get(stBtn).onClickGo = null;
                    sw_maAnim.Play();
                    sw_redAnim.Play();
                }
                else
                {
                    SetTimeout.add(1, ClearSprite);
                }
            }
        }
    }

    void WinGame()
    {
        GameController.Instance.isInput = true;
        UIEventListener.Get(bBtn).onClickGo = null;
        UIEventListener.Get(jdBtn).onClickGo = null;
        UIEventListener.Get(stBtn).onClickGo = null;
        sw10_xspkai.SetActive(true);
        sw_greenAnim.Play();
    }

    void ClearSprite()
    {
        wjDisplay.sprite = sprList[0];
        aiDisplay.sprite = sprList[0];
        GameController.Instance.isInput = true;
    }

    /// <summary>
    /// Pairs each sign with exactly one answer in a cycle: jiandao to shitou, shitou to bu, bu to
    /// jiandao. Any other aiSpr, such as the blank sprList[0], gives false.
    /// </summary>
    bool CompareSprite(Sprite aiSpr, Sprite wjSpr)
    {
        if (aiSpr == jiandao)
        {
            return wjSpr == shitou;
        }
        else if (aiSpr == shitou)
        {
            return wjSpr == bu;
        }
        else if (aiSpr == bu)
        {
            return wjSpr == jiandao;
        }
        return false;
    }

    /// <summary>
    /// Maps a clicked button's name to a sign; any name other than jdBtn's or stBtn's yields bu.
    /// </summary>
    Sprite GetSprite(string str)
    {
        if (str == jdBtn.name)
        {
            return jiandao;
        }
        else if (str == stBtn.name)
        {
            return shitou;
        }
        return bu;
    }

    Sprite GetSprite(int num)
    {
        return sprList[num];
    }

    public override void UseGoods(string goodsName, GameObject zoneGo)
    {
        base.UseGoods(goodsName, zoneGo);
        if (ykq_dj.name == goodsName)
        {
            sw_dsAnim.Play();
        }
    }

    public override void Close()
    {
        base.Close();
        // Removes the ClearSprite and WinGame callbacks queued with SetTimeout.add during the
        // round.
        SetTimeout.remove(ClearSprite);
        SetTimeout.remove(WinGame);
    }
}
