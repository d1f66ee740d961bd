/*
 * Forwards Unity UI pointer and drag events on its GameObject to public delegate fields. Callers
 * subscribe through Get, which reuses or adds the component and can set a click sound. Clicks are
 * dropped while GameController.Instance.isInput is false, and the sound plays before each click
 * delegate. Press time is tracked from the first pointer down until pointer up, so Update can
 * raise onLongPress once a press lasts over one second.
 */
using UnityEngine;
using UnityEngine.EventSystems;
//用来监听UI触发事件
public class UIEventListener : MonoBehaviour, IPointerClickHandler, IPointerDownHandler,
    IPointerEnterHandler,
    IPointerExitHandler,
    IPointerUpHandler,
    IBeginDragHandler,
    IDragHandler,
    IEndDragHandler
{
    public delegate void VoidDelegateClick();
    public delegate void VoidDelegate(GameObject go);
    public delegate void VoidDelegateDrag(GameObject go, PointerEventData eventData);
    public delegate void voidDelegateEvent(PointerEventData da);
    public AudioSoundType m_AudioType;
    public VoidDelegateClick onClick;
    public VoidDelegate onClickGo;
    public VoidDelegateDrag onDown;
    public voidDelegateEvent onEnter;
    public VoidDelegate onExit;
    public voidDelegateEvent onUp;
    public VoidDelegateDrag onDragStart;
    public VoidDelegateDrag onDrag;
    public VoidDelegateDrag onDragEnd;
    public VoidDelegate onLongPress;
    public void OnPointerClick(PointerEventData eventData)
    {
        if (GameController.Instance.isInput)
        {
            if (onClick != null)
            {
                // When both onClick and onClickGo are set, the sound plays twice for one click.
                if (m_AudioType != AudioSoundType.None)
                {
                    AudioManager.Instance.PlaySound(m_AudioType, false);
                }
                onClick();
            }
            if (onClickGo != null)
            {
                if (m_AudioType != AudioSoundType.None)
                {
                    AudioManager.Instance.PlaySound(m_AudioType, false);
                }
                onClickGo(gameObject);
            }
        }
    }
    private float time;
    private bool isUp = true;
    public void OnPointerDown(PointerEventData eventData)
    {
        if (onDown != null)
            onDown(gameObject, eventData);

        // Only the first down since the last release starts the timer, so a second down does not
        // restart it.
        if (isUp)
            time = Time.realtimeSinceStartup;
        isUp = false;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (onEnter != null)
            onEnter(eventData);

    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (onExit != null)
            onExit(gameObject);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (onUp != null)
            onUp(eventData);

        isUp = true;
        time = 0;
    }


    public void OnBeginDrag(PointerEventData eventData)
    {
        if (onDragStart != null)
            onDragStart(gameObject, eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (onDrag != null)
            onDrag(gameObject, eventData);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (onDragEnd != null)
            onDragEnd(gameObject, eventData);
    }

    static public UIEventListener Get(GameObject go, AudioSoundType clickAudio = AudioSoundType.None)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();

        // Passing None never overwrites an existing sound, so a later Get keeps the sound set
        // earlier.
        if (clickAudio != AudioSoundType.None)
            listener.m_AudioType = clickAudio;

        return listener;
    }

    void Update()
    {
        if (!isUp)
            if (onLongPress != null)
                if (Time.realtimeSinceStartup - time > 1)
                {
                    onLongPress(gameObject);
                    // Setting isUp stops onLongPress repeating until the next press. A click can
                    // still follow on release, since nothing here cancels it.
                    isUp = true;
                }
    }
}
