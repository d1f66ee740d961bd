/*
 * Steps an Image through spriteList by one sprite per click. When the last sprite is shown it
 * calls call, and it wraps back to the first sprite only when loop is set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class SwapButton : Selectable
{
    public Image img;
    public List<Sprite> spriteList;
    public bool loop;
    public CallBack call;

    private int curFrame;
    protected override void Start()
    {
        // Start does not set img, so the first click moves straight to index 1.
        curFrame = 0;
        UIEventListener.Get(gameObject).onClick += () =>
        {
            curFrame++;
            if (curFrame < spriteList.Count)
            {
                img.sprite = spriteList[curFrame];
                if (curFrame == spriteList.Count - 1)
                {
                    call?.Invoke();
                }
            }
            else if (loop)
            {
                // Without loop, curFrame keeps growing past the end and later clicks change
                // nothing.
                curFrame = 0;
                img.sprite = spriteList[curFrame];
            }
        };
    }
}
