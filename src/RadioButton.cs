/*
 * A CanvasButton that keeps its state: while interactable, a click flips isTrue before the fade and
 * onValueChange; SetValue shows a state without calling back.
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
            isTrue = !isTrue;
            click();
        };
    }

    public void SetValue(bool isOn)
    {
        isTrue = isOn;
        GameTool.GetCom<CanvasGroup>(gameObject).alpha = isOn ? 1 : 0;
    }
}
