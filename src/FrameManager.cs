/*
 * Owns the single Canvas that hosts screens. Init fits the CanvasScaler to the device aspect.
 * OpenFrame loads a screen prefab, destroys the previous level and main screens, and opens the new
 * one. Level screens become CurrentFrame, set GameController's current level from their object
 * name, and bring up ads. The main screen hides the banner and becomes MainFrame. Prefabs are
 * looked up under Frames/, and level prefabs under Frames/Levels/.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Advertisements;

public class FrameManager : MonoBehaviour
{
    private static FrameManager instance;
    public Camera mainCamera;
    public Canvas canvas;

    public static float canvasScale;

    public static int pixelWidth;

    public static int pixelHeight;

    public static FrameManager Instance
    {
        get
        {
            if (instance == null)
            {
                // Found by the object name "Canvas"; OnDestroy clears the field, so the next
                // access finds the Canvas in the newly loaded scene.
                instance = GameObject.Find("Canvas").GetComponent<FrameManager>();
            }
            return instance;
        }
    }

    /// <summary>
    /// 当前的流程frame
    /// </summary>
    public LevelFrame CurrentFrame { get; set; }

    /// <summary>
    /// 主界面frame
    /// </summary>
    public Frame MainFrame { get; set; }

    public void Init()
    {
        Vector2 cSize = GetComponent<CanvasScaler>().referenceResolution;    
        float wh = cSize.y / cSize.x;
        // Both ratios are height over width. Example: a 1920x1080 reference gives 0.5625, and a
        // 2340x1080 screen gives about 0.46, which is not larger, so the scaler matches height and
        // canvasScale is 1080/1080 = 1.
        float nwh = Screen.height * 1.0f / Screen.width * 1.0f;
        GetComponent<CanvasScaler>().matchWidthOrHeight = nwh > wh ? 0 : 1;
        if (nwh > wh)
        {
            canvasScale = Screen.width / cSize.x;
        }
        else
        {
            canvasScale = Screen.height / cSize.y;
        }
    }

    Frame OpenFrameAc(string framePath, bool isLevel, Action finishCallback = null)
    {
        // The new screen is loaded before the old ones are destroyed, so a missing prefab returns
        // null and leaves the current screens in place.
        Frame frame = CreateFrame(framePath, isLevel);
        if (frame == null)
            return null;
        DestroyCurrentFrame();
        if (frame as LevelFrame)
        {
            CurrentFrame = (LevelFrame)frame;
            GameController.Instance.CurLevel = CurrentFrame.GetLevel();
            //广告
            GoogleMobileAdsMgr.Instance.BannerViewShow();
            // Interstitials appear only after more than 120 seconds of real time since startup,
            // while the banner shows on every level.
            if (Time.realtimeSinceStartup>120)
            {
                GoogleMobileAdsMgr.Instance.InterstitialAdsShow();
            }
            

        }
        if (!isLevel && frame as MainFrame)
        {
            GoogleMobileAdsMgr.Instance.BannerViewHide();
            MainFrame = frame;
        }
        frame.Open();
        if (finishCallback != null)
            finishCallback();
        return frame;
    }

    void DestroyCurrentFrame()
    {
        if (CurrentFrame != null)
            DestroyFrame(CurrentFrame);
        if (MainFrame != null)
            DestroyFrame(MainFrame);
    }

    void DestroyFrame(Frame frame)
    {
        frame.Close();
        AudioManager.Instance.ClearAllTempAudio();
        Destroy(frame.gameObject);
        GC.Collect();
    }

    Frame CreateFrame(string frameName, bool isLevel = false)
    {
        if (string.IsNullOrEmpty(frameName))
            return null;
        Frame frame = GetComponentInChildren<Frame>(true);
        // Example: a level named Level_3 loads Frames/Levels/Level_3, and a non-level MainFrame
        // loads Frames/MainFrame.
        string path = (isLevel ? "Levels/" : string.Empty) + frameName;
        GameObject obj = ResourcesManager.Instance.GetGameObject("Frames/" + path, frameName);
        if (obj)
        {
            UIUtils.AttachAndReset(obj, transform);
            frame = obj.GetComponent<Frame>();
        }
        else
        {
            return null;
        }
        // Placed first among the canvas children, so it is drawn beneath any later siblings.
        frame.transform.SetAsFirstSibling();
        return frame;
    }

    public T OpenFrame<T>(bool isLevel = false, Action finishCallback = null) where T : Frame
    {
        // The prefab name is the type's full name from ToString, so the prefab must be named
        // exactly after the class.
        return (T)OpenFrameAc(GetFrameType<T>(), isLevel, finishCallback);
    }

    public Frame OpenFrame(string framePath, bool isLevel = false, Action finishCallback = null)
    {
        return OpenFrameAc(framePath, isLevel, finishCallback);
    }

    /// <summary>
    /// 获得frame 如果没打开会返回null
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public T GetFrame<T>() where T : Frame
    {
        // Inactive children are not searched, so a closed frame also yields null.
        T frame = GetComponentInChildren<T>();
        return frame;
    }

    public void ResetFrame()
    {
        // Reloads the level prefab whose name matches the open level frame's object name.
        OpenFrame(CurrentFrame.name, true);
    }

    string GetFrameType<T>() where T : Frame
    {

        return typeof(T).ToString();
    }

    void OnDestroy()
    {
        instance = null;
    }
}
