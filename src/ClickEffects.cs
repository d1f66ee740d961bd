/*
 * Runs a click effect with two CommonAnimation objects. Play shows the effect. The end of the
 * first animation hides and resets that animation, and the end of the second hides the whole
 * object and sets isPlaying to true.
 */
using UnityEngine;

public class ClickEffects : MonoBehaviour {
    public CommonAnimation anim;
    public CommonAnimation anim1;
    public bool isPlaying;
    public Vector2 vector;

    private void Awake()
    {
        // End callbacks are assigned only when none were set beforehand.
        if(anim.sizeEndAction == null)
        {
            anim.sizeEndAction = AnimEnd;
        }
        if (anim1.sizeEndAction == null)
        {
            anim1.sizeEndAction = PlayEnd;
        }
    }

    public void Play()
    {
        anim.gameObject.SetActive(true);
        gameObject.SetActive(true);
        isPlaying = false;
    }

    private void AnimEnd()
    {
        anim.gameObject.SetActive(false);
        anim.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
    }

    private void PlayEnd()
    {
        isPlaying = true;
        gameObject.SetActive(false);
         anim1.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
    }
}
