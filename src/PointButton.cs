/*
 * Slides the object between startPos and targetPos on each click by handing a two-point path to a
 * CommonAnimation. Clicks are ignored while a move runs. Unless loop is set, each finished move is
 * counted. Once curNum reaches needNum, the click handler is detached and endAction fires.
 */
using UnityEngine;
using UnityEngine.UI;

public class PointButton : Selectable
{
    public bool loop;
    public int needNum; //结束时合上次数
    public Vector3 startPos;
    public Vector3 targetPos;
    public UnityEngine.Events.UnityAction endAction;
    public AudioSoundType audioSound;

    public float moveTime = 0.1f;

    private bool isOn;

    protected override void Start()
    {
        base.Start();
        UIEventListener.Get(base.gameObject).onClick += () =>
        {
            // isInput blocks new clicks until the animation's end callback sets it back to true.
            if (isInput)
            {
                isInput = false;
                isOn = !isOn;
                AudioManager.Instance.PlaySound(audioSound, false);
                MoveTo();
            }
        };
    }
    private bool isInput = true;
    private int curNum = 0;
    private void MoveTo()
    {
        var com = GameTool.GetCom<CommonAnimation>(gameObject);
        com.time = moveTime;
        com.pointList.Clear();
        com.pointList.Add(transform.localPosition);
        com.pointList.Add(isOn ? targetPos : startPos);
        com.pointEndAction = () =>
        {
            isInput = true;
            if (!loop)
            {
                // Example: with needNum 2, curNum goes 0 to 1, then 1 to 2, so the third finished
                // move ends it.
                if (curNum == needNum)
                {
                    // Because Get returns the shared listener, this clears every click handler on
                    // the object, not only this one.
                    UIEventListener.Get(gameObject).onClick = null;
                    endAction?.Invoke();
                }
                else
                    curNum++;
            }
        };
        com.point = true;
        com.Play();
    }

    /// <summary>
    /// Sets the state without moving the object, so the next click flips from this value.
    /// </summary>
    public void SetValue(bool isOn)
    {
        this.isOn = isOn;
    }
}
