/*
 * Reports a swipe direction for this object. Init hooks drag start and drag end on its
 * UIEventListener, and the pointer positions at both ends are recorded. Their difference is
 * classified and passed to call. Close removes both hooks.
 */
using UnityEngine;

public class SlideOrientationUnits : MonoBehaviour
{
    public enum SliderVector
    {
        none,
        left,
        right,
        up,
        down,
    }

    private Vector3 startPos;
    private Vector3 endPos;

    public float SlidingDistance = 1f;
    public CallBack<SliderVector> call;

    public void Init(CallBack<SliderVector> callBack)
    {
        call = callBack;
        UIEventListener.Get(gameObject).onDragEnd = DragEnd;
        UIEventListener.Get(gameObject).onDragStart = DragStart;
    }
    public void Close()
    {
        UIEventListener.Get(gameObject).onDragEnd = null;
        UIEventListener.Get(gameObject).onDragStart = null;
    }
    private void DragStart(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        startPos = eventData.position;
    }

    private void DragEnd(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        endPos = eventData.position;
        SliderVector send = GetVector(eventData.delta);
        if (call != null)
        {
            call(send);
        }
    }
    private SliderVector GetVector(Vector2 vector)
    {
        Vector3 interval = endPos - startPos;
        float x = interval.x;
        float y = interval.y;
        // The diagonals y=x and y=-x split the plane into four wedges, each kept SlidingDistance
        // away from the lines. Example: start (0,0), end (50,10), SlidingDistance 1: 11<50 and
        // 10>-49 gives right. End (0.5,0) fits no wedge and gives none.
        if (y + SlidingDistance < x && y - SlidingDistance > -x)
            return SliderVector.right;
        else if (y > x + SlidingDistance && y < -x - SlidingDistance)
            return SliderVector.left;
        else if (y > x + SlidingDistance && y - SlidingDistance > -x)
            return SliderVector.up;
        else if (y + SlidingDistance < x && y < -x - SlidingDistance)
            return SliderVector.down;
        else
            return SliderVector.none;
    }
}
