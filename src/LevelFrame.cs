/*
 * A level screen whose wide background, the Back child, can be panned between fixed x stops chosen
 * from its width. Open picks the stops and attaches the shared MenuFrame, loading it if none
 * exists. It then places Back at the first stop and sets the left and right buttons. MoveBack
 * animates to the neighbouring stop, and MoveBack2 jumps there at once. OverFrame locks input and
 * opens the result node after a delay. The level number is parsed from the object name.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class LevelFrame : Frame
{
    RectTransform back;

    GameObject mask;

    public GameObject Masks
    {
        get { return mask; }
    }
    [HideInInspector]
    public bool isMove = false;
    /// <summary>
    /// Passed to the animation as its end callback each time MoveBack runs.
    /// </summary>
    public UnityEngine.Events.UnityAction moveAction;
    [HideInInspector]
    public List<float> moveList = new List<float>();
    [HideInInspector]
    public float moveTime = 0.1f;
    public override void Open()
    {
        base.Open();

        back = transform.Find("Back") as RectTransform;
        mask = transform.Find("Mask").gameObject;

        // Example: width 2400 gives four stops, and 3300 gives two because it fails the first test
        // but passes the second. Width 1500 gives only 0 and disables moving.
        if (back.rect.width > 1605f && back.rect.width <= 3210f)
        {
            isMove = true;
            moveList.Add(1128f);
            moveList.Add(375f);
            moveList.Add(-375f);
            moveList.Add(-1128f);
        }
        else if (back.rect.width > 1600f)
        {
            isMove = true;
            moveList.Add(375f);
            moveList.Add(-375f);
        }
        else if (back.rect.width <= 1600f)
        {
            isMove = false;
            moveList.Add(0f);
        }

        if (MenuFrame.Instance == null)
        {
            GameObject tempObj = ResourcesManager.Instance.GetGameObject("Frames/MenuFrame", "MenuFrame");
            if (tempObj)
            {
                UIUtils.AttachAndReset(tempObj, transform);
                MenuFrame tempMenuFrame = tempObj.GetComponent<MenuFrame>();
                tempMenuFrame.Open();
            }
        }
        else
        {
            UIUtils.AttachAndReset(MenuFrame.Instance.gameObject, transform);
            MenuFrame.Instance.Sync();
        }
        // Runs after the MenuFrame is attached, because ShowHideMoveBtn reads that frame's
        // buttons.
        BackInit();
        mask.SetActive(false);
		AudioManager.Instance.ResumeAllSound ();
    }

    public void BackInit()
    {
        back.localPosition = new Vector3(moveList[0], back.transform.localPosition.y, 0f);
        // Back sits on stop 0 here, so stepping left clamps to index 0 and the left button is
        // hidden.
        ShowHideMoveBtn(GetCurIndex(true));
    }

    /// <summary>
    /// 使用物品的判定方法
    /// </summary>
    /// <param name="goodsName"></param>
    /// <param name="zoneGo"></param>
    public virtual void UseGoods(string goodsName, GameObject zoneGo)
    {

    }

    /// <summary>
    /// 显示结算界面
    /// </summary>
    /// <param name="pass">是否通关</param>
    /// <param name="overName">对话关卡名</param>
    /// <param name="time">延迟显示结算界面事件</param>
    public void OverFrame(bool pass, string overName, float time = 1.0f, bool isCollect = false)
    {
        mask.SetActive(true);
        GameController.Instance.isInput = false;

        AudioSoundType type = pass ? AudioSoundType.tongguan : AudioSoundType.Failed;
        // Level 30 is the one case that plays a different pass sound.
        if(GetLevel() == 30 && pass)
        {
            type = AudioSoundType.wanan;
        }
        AudioManager.Instance.PlayTempSound(type, 0, false, false);
        // The result node opens only after time seconds; until then input stays off and the mask
        // stays up.
        SetTimeout.add(time, () =>
        {
            NodeManager.OpenNode<OverNode>(true, true).SetLevel(pass, overName, isCollect);
        }, true);
    }
    /// <summary>
    /// 左右移动
    /// </summary>
    public void MoveBack(bool isLeft)
    {
        if (!isMove) return;
        int curIndex = GetCurIndex(isLeft);
        ShowHideMoveBtn(curIndex);
        CommonAnimation com = GameTool.GetCom<CommonAnimation>(back.gameObject);
        com.time = moveTime;
        com.point = true;
        com.pointList.Clear();
        com.pointList.Add(back.transform.localPosition);
        com.pointList.Add(new Vector3(moveList[curIndex], back.transform.localPosition.y, 0f));
        com.pointEndAction = moveAction;
        
        com.Play();
    }
    /// <summary>
    ///显示隐藏移动按钮
    /// </summary>
    /// <param name="curIndex"></param>
    void ShowHideMoveBtn(int curIndex)
    {

        // Index 0 holds the largest x. The left button hides there, and the right button hides at
        // the last stop.
        MenuFrame.Instance.moveBtnPanel.leftBtn.SetActive(!(curIndex == 0));
        MenuFrame.Instance.moveBtnPanel.rightBtn.SetActive(!(curIndex == moveList.Count - 1));
    }

    public void MoveBack2(bool isLeft)
    {
        if (!isMove) return;
        int curIndex = GetCurIndex(isLeft);
        ShowHideMoveBtn(curIndex);
        back.transform.localPosition = new Vector3(moveList[curIndex], back.transform.localPosition.y);
    }

    int GetCurIndex(bool isLeft)
    {
        // Takes the stop nearest Back's current x, then steps one index, lower for left and higher
        // for right, clamped to the list. Example: with stops 1128, 375, -375, -1128 and x at 380
        // the nearest is index 1, so left gives 0 and right gives 2.
        float tempX = ArrayHelper.Min(moveList.ToArray(),
            (p) =>
            {
                return Mathf.Abs(p - back.localPosition.x);
            });
        int curIndex = moveList.IndexOf(tempX);
        curIndex = isLeft ? curIndex - 1 : curIndex + 1;
        if (curIndex <= 0) curIndex = 0;
        else if (curIndex >= moveList.Count - 1) curIndex = moveList.Count - 1;
        return curIndex;
    }

    /// <summary>
    /// 通过物体名获得当前关卡ID
    /// </summary>
    /// <returns></returns>
    public int GetLevel()
    {
        string name = gameObject.name;
        // Example: Level_12 parses to 12. Without an underscore, IndexOf gives -1, so the whole
        // name is parsed, and int.Parse throws on non-numeric text.
        int sindex = name.IndexOf("_") + 1;
        name = name.Substring(sindex, name.Length - sindex);
        return int.Parse(name);
    }

    public override void Close()
    {
        base.Close();
        // Cleared so a later Open starts from an empty stop list instead of adding to it.
        moveList.Clear();
        SetTimeout.RemoveAll();
    }
}
