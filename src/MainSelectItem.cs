/*
 * One level cell in the select grid. Init binds the data and panel, greys out locked levels and
 * shows the id. An unlocked cell reports clicks to the panel, which highlights it, or opens it on
 * a repeat click.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MainSelectItem : MonoBehaviour, IPointerClickHandler
{
    public GameObject select;

    public Text lv;

    public Text select_lv;
    private LevelData levelData;
    public LevelData LevelData
    {
        get
        {
            return levelData;
        }
    }

    private MainSelectPanel grid;

    private bool isOn= true;

    public void Init(LevelData level, MainSelectPanel panel)
    {
        grid = panel;
        levelData = level;
        SetState();
        SelectItem(false);
        lv.text = LevelData.id.ToString();
        select_lv.text = LevelData.id.ToString();
        gameObject.name = levelData.id.ToString();
        gameObject.SetActive(true);
        BarrierData barr = DataManage.Instance.GetBarrierData();
        // Runs after SetState, so for ids 21 and 30 this tint replaces the grey while isOn keeps
        // SetState's result.
        if (levelData.id==21||levelData.id==30)
        {
            if (barr.unlock1 || barr.unlock2)
            {
                gameObject.GetComponent<Image>().color = GameTool.HexToColor("E4C28FFF");
            }
        }
    }

    private void SetState()
    {
        BarrierData barr = DataManage.Instance.GetBarrierData();
        // A cell is locked when its id is above unlockLevel, or when it is id 30 and either unlock
        // flag is unset. For example, with unlockLevel 5, cell 6 is grey and ignores clicks.
        if (levelData.id > barr.unlockLevel || (levelData.id == 30 && (!barr.unlock1 || !barr.unlock2)))
        {
            isOn = false;
            gameObject.GetComponent<Image>().color = Color.grey;
        }
    }

    public void SelectItem(bool isOn)
    {
        select.SetActive(isOn);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (isOn)
        {
            grid.CurLevelItem = this;
        }
    }
}
