/*
 * Boots the game and holds app-wide state. Awake publishes the first instance as Instance, fixes
 * frame rate and background running, and initialises FrameManager; Start then picks a language
 * code and opens MainFrame. While isInput is true, each left click on a UI element tagged
 * "Effects" plays a pooled click effect at the pointer, in the canvas's local space. The other
 * public methods open URLs built from UtilPath.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    /// <summary>
    /// Set only by the first controller to wake; later ones leave it unchanged.
    /// </summary>
    public static GameController Instance;

    [HideInInspector]
    public string gameLanguage;

    public List<string> iosID;

    public List<string> androidName;

    public int CurLevel { get; set; }

    /// <summary>
    /// Global click gate. LV_6 and LV_9 set it false while a scripted animation plays and set it
    /// true again in that animation's end callback.
    /// </summary>
    public bool isInput = true;

    private List<ClickEffects> effectList = new List<ClickEffects>();
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        Application.targetFrameRate = 60;
        Application.runInBackground = true;
        // Runs in Awake so FrameManager is ready before Start opens MainFrame.
        FrameManager.Instance.Init();
        Debug.Log(UtilPath.ConfigFolderPath);
    }

    void Start()
    {
        // Produces "jp", "ch" or "en"; MainFrame's title sprite refines "ch" and "en" further.
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Japanese:
                gameLanguage = "jp";
                break;
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.ChineseTraditional:
            case SystemLanguage.Chinese:
                gameLanguage = "ch";
                break;
            default:
                gameLanguage = "en";
                break;
        }
        Input.multiTouchEnabled = false;
        FrameManager.Instance.OpenFrame<MainFrame>(false);
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0) && isInput)
        {
            string tag = InputUtils.PointerUITag();
            Vector2 mousePos;
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(FrameManager.Instance.canvas.transform as RectTransform, Input.mousePosition, FrameManager.Instance.mainCamera, out mousePos))
            {
                if (tag == "Effects")
                {
                    Create(mousePos);
                }
            }
        }
    }

    private void Create(Vector2 mousePos)
    {
        // Reuses the first pooled effect whose isPlaying is true. Only when none matches is a new
        // one loaded, attached to the canvas and added to the pool.
        ClickEffects click = effectList.Find(p => p.isPlaying == true);
        if (click == null)
        {
            GameObject effect = ResourcesManager.Instance.GetGameObject("Effect/ClickEffects", "ClickEffects");
            UIUtils.AttachAndReset(effect, FrameManager.Instance.canvas.transform);
            click = GameTool.GetCom<ClickEffects>(effect);
            click.Play();
            effectList.Add(click);
        }
        else
        {
            click.Play();
        }
        click.transform.localPosition = mousePos;
    }

    public void OtherGame(GameObject go)///跳转到其他游戏
    {
        // The clicked object's name must be an integer index into androidName, such as "2" for the
        // third entry; otherwise int.Parse or the list indexer throws.
        int curNum = int.Parse(go.name);

        Application.OpenURL(UtilPath.androidOtherURL + androidName[curNum]);
    }

    public void MoerGame()//跳转到更多游戏
    {
        Application.OpenURL(UtilPath.androidMoreURL);
    }

    public void DianZan()
    {
        Application.OpenURL(UtilPath.androidFavoURL);
    }
}
