/*
 * Plays simple tweens over time seconds, each switched on by its flag: point moves along
 * pointList, alpha fades the CanvasGroup cg through alphaList after alphaDelayTime, size resizes
 * through sizeList, angle turns from the first to the last of angleList and starts the turn again
 * while isLoop is set. Each part calls its end action when it ends. With playOnEnable it plays
 * each time the object is enabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class CommonAnimation : MonoBehaviour
{
    public float time = 0.5f;
    public bool playOnEnable;

    public bool point;
    public List<Vector3> pointList = new List<Vector3>();
    public UnityAction pointEndAction;

    public bool alpha;
    public CanvasGroup cg;
    public float alphaDelayTime;
    public List<float> alphaList = new List<float>();
    public UnityAction alphaEndAction;

    public bool size;
    public List<Vector2> sizeList = new List<Vector2>();
    public UnityAction sizeEndAction;

    public bool angle;
    public bool isLoop;
    public List<float> angleList = new List<float>();
    public UnityAction angleEndAction;

    float curTime;
    float angleTime;
    bool pointOn, alphaOn, sizeOn, angleOn;

    void OnEnable()
    {
        if (playOnEnable)
        {
            Play();
        }
    }

    public void Play()
    {
        curTime = 0;
        angleTime = 0;
        if (cg == null)
        {
            cg = GetComponent<CanvasGroup>();
        }
        pointOn = point && pointList.Count > 1;
        alphaOn = alpha && alphaList.Count > 1 && cg != null;
        sizeOn = size && sizeList.Count > 1;
        angleOn = angle && angleList.Count > 1;
    }

    void Update()
    {
        if (!pointOn && !alphaOn && !sizeOn && !angleOn) return;
        curTime += Time.deltaTime;
        angleTime += Time.deltaTime;
        float t = Progress(curTime);
        if (pointOn)
        {
            transform.localPosition = Along(pointList.Count, i => pointList[i], t);
            pointOn = t < 1;
            if (!pointOn && pointEndAction != null) pointEndAction();
        }
        if (alphaOn && curTime >= alphaDelayTime)
        {
            float ta = Progress(curTime - alphaDelayTime);
            cg.alpha = Along(alphaList.Count, i => new Vector3(alphaList[i], 0), ta).x;
            alphaOn = ta < 1;
            if (!alphaOn && alphaEndAction != null) alphaEndAction();
        }
        if (sizeOn)
        {
            ((RectTransform)transform).sizeDelta = Along(sizeList.Count, i => sizeList[i], t);
            sizeOn = t < 1;
            if (!sizeOn && sizeEndAction != null) sizeEndAction();
        }
        if (angleOn)
        {
            float tr = Progress(angleTime);
            transform.localEulerAngles = new Vector3(0, 0, Along(angleList.Count, i => new Vector3(angleList[i], 0), tr).x);
            if (tr >= 1 && isLoop)
            {
                angleTime = 0;
            }
            else if (tr >= 1)
            {
                angleOn = false;
                if (angleEndAction != null) angleEndAction();
            }
        }
    }

    float Progress(float passed)
    {
        return time > 0 ? Mathf.Clamp01(passed / time) : 1;
    }

    /// <summary>The point at t (0 to 1) along the path of count points, each segment taking an equal share.</summary>
    static Vector3 Along(int count, Func<int, Vector3> at, float t)
    {
        float pos = t * (count - 1);
        int i = Math.Min((int)pos, count - 2);
        return Vector3.Lerp(at(i), at(i + 1), pos - i);
    }
}
