/*
 * Arrow buttons that call MoveBack(true) or MoveBack(false) on the current frame; ShowHide shows
 * the panel only when isOn is true and that frame's isMove is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuMovePanel : MonoBehaviour
{
    public GameObject leftBtn;
    public GameObject rightBtn;

    public void Open()
    {
        UIEventListener.Get(leftBtn).onClick = () =>
        {
            FrameManager.Instance.CurrentFrame.MoveBack(true);
        };

        UIEventListener.Get(rightBtn).onClick = () =>
        {
            FrameManager.Instance.CurrentFrame.MoveBack(false);
        };
    }

    public void ShowHide(bool isOn = true)
    {
        gameObject.SetActive(isOn ? FrameManager.Instance.CurrentFrame.isMove : false);
    }
}
