/*
 * Handles events raised by an animation on this object's Animator. Start events switch
 * GameController input off, or set it from an int. The end event switches input back on, keeps or
 * hides the object according to myAnimEndState, then runs onEndPlayEvent. Win and lose events only
 * run their callbacks. Sounds started by events loop when their type appears in needLoopSoundList.
 */
using UnityEngine;

public class MyAnimEvent : MonoBehaviour {
    public enum MyAnimEndState
    {
        hide = 0,
        show = 1,   //结束后显示
    }
    public MyAnimEndState myAnimEndState = MyAnimEndState.show;

    public CallBack onWinEvent;
    public CallBack onLoseEvent;
    public CallBack onEndPlayEvent;
    public GameObject startGameObject;
     
    private Animator myAnim;
    public Animator MyAnim
    {
        get
        {
            // The Animator is fetched on first access and then cached.
            if (myAnim == null)
            {
                myAnim = GetComponent<Animator>();
            }
            return myAnim;
        }
    }

    public System.Collections.Generic.List<AudioSoundType> needLoopSoundList = new System.Collections.Generic.List<AudioSoundType>();

    public void Play()
    {
        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    void StartPlayEvent()
    {
        GameController.Instance.isInput = false;
        if (startGameObject != null)
        {
            startGameObject.SetActive(false);
        }
    }

    /// <summary>
    /// An argument of 1 enables input; any other value disables it.
    /// </summary>
    void StartPlay(int isInput)
    {
        GameController.Instance.isInput = isInput == 1;
        if (startGameObject != null)
        {
            startGameObject.SetActive(false);
        }
    }

    void EndPlayEvent()
    {
        GameController.Instance.isInput = true;
        // The end state is applied before the callback, so the callback already sees the object
        // shown or hidden.
        gameObject.SetActive(myAnimEndState == MyAnimEndState.show);

        // Each callback may be left unassigned, so every one is null-checked before it is called.
        if (onEndPlayEvent != null)
        {
            onEndPlayEvent();
        }

    }

    void WinEvent()
    {
        if (onWinEvent != null)
        {
            onWinEvent();
        }
    }

    void LoseEvent()
    {
        if (onLoseEvent != null)
        {
            onLoseEvent();
        }
    }

    private void PlayAnimSound(AudioSoundType audioSound = AudioSoundType.None)
    {
        // Whether the sound loops depends only on whether its type is in needLoopSoundList; with
        // no argument, None is played.
        AudioManager.Instance.PlaySound(audioSound, needLoopSoundList.Contains(audioSound));
    }

    private void StopAnimSound(AudioSoundType audioSound)
    {
        AudioManager.Instance.StopSound(audioSound);
    }
}
