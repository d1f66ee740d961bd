/*
 * Level select panel. Open creates one MainSelectItem per level up to maxLevel. CurLevelItem
 * tracks the highlighted cell and drives the preview icon, and Hide clears the selection. Items
 * set CurLevelItem when clicked.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainSelectPanel : MonoBehaviour
{
    public Image levelIcon;

    public GameObject backMainBtn;

    public Transform Content;

    public MainSelectItem prefab;

    private MainSelectItem curLevelItem;
    public MainSelectItem CurLevelItem
    {
        get
        {
            return curLevelItem;
        }
        set 
        {
            // A click on the already selected item opens its level frame. Clicking 4 selects it
            // and shows icon level + "4"; clicking 4 again opens frameLv + "4". Null drops the
            // highlight.
            if (value != null)
            {
                if (curLevelItem == value)
                {
                    FrameManager.Instance.OpenFrame(UtilPath.frameLv + curLevelItem.LevelData.id,true);
                }
                else
                {
                    if (curLevelItem != null)
                    {
                        curLevelItem.SelectItem(false);
                    }
                    curLevelItem = value;
                    curLevelItem.SelectItem(true);
                }
            }
            else
            {
                if (curLevelItem != null)
                {
                    curLevelItem.SelectItem(false);
                }
                curLevelItem = null;
            }
            SetIcon();
        }
    }

    private List<MainSelectItem> levelItemList = new List<MainSelectItem>();

    public void Init()
    {
        gameObject.SetActive(false);
    }

    public void Open()
    {
        UIEventListener.Get(backMainBtn, AudioSoundType.None).onClick = delegate ()
        {
            Hide();
        };
        List<LevelData> levelDatas = DataManage.Instance.levelList;
        BarrierData barrier = DataManage.Instance.GetBarrierData();
        // levelList must hold at least maxLevel entries. Items are appended to Content and
        // levelItemList without clearing earlier ones.
        for (int i = 0; i < DataManage.Instance.GetBarrierData().maxLevel; i++)
        {
            MainSelectItem select = Instantiate<MainSelectItem>(prefab, Content);
            select.Init(levelDatas[i], this);
            levelItemList.Add(select);
        }
        // Either unlock flag sets and saves maxLevel as 30 and makes sure the last levelList entry
        // has an item, so it appears even when the loop stopped short of it.
        if (barrier.unlock1 || barrier.unlock2)
        {
            barrier.maxLevel = 30;
            DataManage.Instance.SetBarrierData(barrier);
            LevelData levelData = levelDatas[levelDatas.Count - 1];
            MainSelectItem item = levelItemList.Find(p => p.LevelData == levelData);
            if (item == null)
            {
                item = Instantiate<MainSelectItem>(prefab, Content);
                item.Init(levelData, this);
                levelItemList.Add(item);
            }
        }
    }

    public void SetIcon()
    {
        if (CurLevelItem == null)
        {
            GameTool.SetImageSprite(levelIcon, UtilPath.com + "img_hyaline");
        }
        else
        {
            GameTool.SetImageSprite(levelIcon, UtilPath.level + CurLevelItem.LevelData.id, true);
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        // Going through the setter also resets the icon via SetIcon.
        CurLevelItem = null;
        gameObject.SetActive(false);
    }
}
