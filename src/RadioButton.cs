/*
 * A CanvasButton that takes clicks only while interactable; SetValue shows a state without calling
 * back.
 */
using UnityEngine;

public class RadioButton : CanvasButton
{
    protected override void Start()
    {
        base.Start();
        UIEventListener listener = UIEventListener.Get(gameObject);
        UIEventListener.VoidDelegateClick click = listener.onClick;
        listener.onClick = () =>
        {
            if (!interactable) return;
            click();
        };
    }

    public void SetValue(bool isOn)
    {
        isTrue = isOn;
        GameTool.GetCom<CanvasGroup>(gameObject).alpha = isOn ? 1 : 0;
    }
}
