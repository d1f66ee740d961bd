/*
 * Fades its CanvasGroup between fully shown and hidden on each click, starting from isTrue, and
 * plays a sound and calls onValueChange with the new state each time.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasButton : Selectable
{
    public bool isTrue;
    public bool Loop;
    public AudioSoundType audioSound;
    protected override void Start()
    {
        canvas = GameTool.GetCom<CanvasGroup>(gameObject);
        canvas.alpha = isTrue ? 1 : 0;
        UIEventListener.Get(base.gameObject).onClick = () =>
        {
            AudioManager.Instance.PlaySound(audioSound, false);
            canvas.alpha = canvas.alpha > 0.5f ? 0 : 1;
            isTrue = !isTrue;
            // With Loop false, the group stops taking input after the first click, so the toggle
            // fires only once.
            canvas.interactable = Loop;
            onValueChange?.Invoke(isTrue);
        };
    }
    private CanvasGroup canvas;

    public UnityEngine.Events.UnityAction<bool> onValueChange;
}
