/*
 * Drives the in-level menu bar: level number, hint button image, the movable-frame arrows and an
 * inventory strip of MenuGoodsItem slots. Sync copies DataManage.goodsList into goodsDataList and
 * empties every slot. AddGoods then looks up an item by IconID, shows a confirmation panel, and on
 * confirm places the item into a free slot, combining it with a held item when its data allows.
 * Sprites are cached per name in goodsSpriteDic. Other code reaches this frame through the static
 * Instance, which Open sets only while it is still null.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MenuFrame : BehaviorWrapper
{
    /// <summary>
    /// Set by the first Open only; later instances leave it pointing at the first.
    /// </summary>
    public static MenuFrame Instance;

    /// <summary>
    /// Working copies of the goods definitions, rebuilt by Sync; every IconID lookup in this class
    /// searches here.
    /// </summary>
    public List<GoodsData> goodsDataList = new List<GoodsData>();

    public Text levelNum;
    public GameObject levelImg;
    public GameObject tiShiBtn;
    public GameObject menuBtn;
    public MenuMovePanel moveBtnPanel;

    public Transform grid;
    public MenuGoodsItem prefab;
    public GameObject getGoodsPanel;
    public GameObject trueBtn;
    public Image getGoodsIcon;

    /// <summary>
    /// Slot pool; a slot whose GoodsData is null counts as free.
    /// </summary>
    List<MenuGoodsItem> goodsList = new List<MenuGoodsItem>();
    Dictionary<string, Sprite> goodsSpriteDic = new Dictionary<string, Sprite>();

    /// <summary>
    /// One-shot callback run when the confirmation button is pressed, then cleared.
    /// </summary>
    public CallBack getCallBack;

    public override void Open()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        moveBtnPanel.Open();
        UIEventListener.Get(tiShiBtn).onClick = () =>
        {
            NodeManager.OpenNode<GetHintNode>(true, true);
        };
        UIEventListener.Get(menuBtn).onClick = () =>
        {
            NodeManager.OpenNode<MenuNode>(true, true);
        };
        // Keeps the hint button image in step with level data changes; removed again in OnDestroy.
        DataManage.Instance.onUpdataLevel.Add(SetTiShiImage);
        Sync();
    }

    public void Sync()
    {
        // Data is rebuilt only while a frame is current, but the slots are reset in either case.
        if (FrameManager.Instance.CurrentFrame != null)
        {
            int lv = GameController.Instance.CurLevel;
            levelNum.text = lv.ToString();
            SetTiShiImage(DataManage.Instance.levelList.Find(p => p.id == lv));
            //同步用品
            goodsDataList.Clear();
            moveBtnPanel.ShowHide();
            getGoodsPanel.SetActive(false);
            List<GoodsData> goodsDatas = DataManage.Instance.goodsList;
            //遍历用品
            for (int i = 0; i < goodsDatas.Count; i++)
            {
                // These are fresh objects, so when UseGoods decrements Num it changes these copies
                // and not the entries in DataManage.goodsList.
                GoodsData goodsData = new GoodsData()
                {
                    Num = goodsDatas[i].Num,
                    IconID = goodsDatas[i].IconID,
                    IsUse = goodsDatas[i].IsUse,
                    IsShow = goodsDatas[i].IsShow,
                    UseTarget = goodsDatas[i].UseTarget,
                    ShowUrl = goodsDatas[i].ShowUrl,
                    Sound = goodsDatas[i].Sound,
                    CombineItemID = goodsDatas[i].CombineItemID,
                    ComposeID = goodsDatas[i].ComposeID,
                    IsCanCombine = goodsDatas[i].IsCanCombine
                };
                goodsDataList.Add(goodsData);
            }
        }

        // Init empties and hides each slot, so after Sync the strip shows nothing until items are
        // added again.
        if (goodsList.Count > 0)
        {
            foreach (var item in goodsList)
            {
                item.Init();
            }
        }
    }

    /// <summary>
    /// 添加物品
    /// </summary>
    /// <param name="go"></param>
    /// <param name="callBack"></param>
    public void AddGoods(GameObject go, CallBack<string, GameObject> callBack)
    {
        // The scene object is hidden once its pickup panel is shown; its name must equal the
        // item's IconID.
        AddGoods(go.name, callBack);
        go.SetActive(false);
    }

    public void AddGoods(string goodsName, CallBack<string, GameObject> callBack)
    {
        // An empty list means Sync has not filled any data yet, so nothing is shown.
        if (goodsDataList.Count < 1)
        {
            Debug.Log("没有数据");
            return;
        }

        GoodsData data = goodsDataList.Find((p) => { return p.IconID == goodsName; });
        Sprite goodsIcon = null;
        // The cache key is the requested name; on a miss the sprite is loaded from UtilPath.goods
        // plus IconID.
        if (!goodsSpriteDic.TryGetValue(goodsName, out goodsIcon))
        {
            goodsIcon = ResourcesManager.Instance.GetSprite(UtilPath.goods + data.IconID);
            goodsSpriteDic.Add(goodsName, goodsIcon);
        }

        getGoodsIcon.sprite = goodsIcon;
        getGoodsIcon.SetNativeSize();
        getGoodsPanel.SetActive(true);
        AudioManager.Instance.PlayTempSound(AudioSoundType.goods_get);

        // Each call replaces the handler, so only the latest pickup is placed when the button is
        // pressed.
        UIEventListener.Get(trueBtn).onClick = () =>
        {
            if (getCallBack != null)
            {
                getCallBack();
                getCallBack = null;
            }
            getGoodsPanel.SetActive(false);

            //放到选项栏
            InstantiateGoodsItem(callBack, data, goodsIcon);
        };
    }

    //重置物品
    public void ResetGoods(string goodsName, CallBack<string, GameObject> callBack)
    {
        // Places the item straight into a slot, without the confirmation panel, the sound or
        // getCallBack.
        GoodsData data = goodsDataList.Find((p) => { return p.IconID == goodsName; });
        Sprite goodsIcon = null;
        if (!goodsSpriteDic.TryGetValue(goodsName, out goodsIcon))
        {
            goodsIcon = ResourcesManager.Instance.GetSprite(UtilPath.goods + data.IconID);
            goodsSpriteDic.Add(goodsName, goodsIcon);
        }

        InstantiateGoodsItem(callBack, data, goodsIcon);
    }

    /// <summary>
    /// 放进物品栏
    /// </summary>
    /// <param name="callBack"></param>
    /// <param name="data"></param>
    /// <param name="goodsIcon"></param>
    void InstantiateGoodsItem(CallBack<string, GameObject> callBack, GoodsData data, Sprite goodsIcon)
    {
        // The new slot is taken before any combine removal, so a slot freed by RemoveGoods below
        // is not the one filled here.
        MenuGoodsItem menuItem = GetNewGoodsItem();
        if (menuItem != null)
        {
            menuItem.gameObject.SetActive(true);

            MenuGoodsItem oldGoods = null;
            // Example: adding B whose ComposeID is A and CombineItemID is C while A is held clears
            // A's slot and fills the new slot with C's data and icon; if A is not held, B goes in
            // as it is.
            if (data.IsCanCombine)//能否合成
            {
                oldGoods = FindGoods(data.ComposeID);
            }

            //判断当前物品是那种组合
            if (oldGoods != null)
            {
                RemoveGoods(oldGoods);
                GoodsData gData = goodsDataList.Find(p => p.IconID == data.CombineItemID);
                // The combined item's sprite is loaded directly and is not stored in
                // goodsSpriteDic.
                Sprite icon = ResourcesManager.Instance.GetSprite(UtilPath.goods + gData.IconID);
                menuItem.SetGoodsData(gData, icon, callBack);
            }
            else
            {
                menuItem.SetGoodsData(data, goodsIcon, callBack);
            }
        }
    }

    //获取一个新的物品
    MenuGoodsItem GetNewGoodsItem()
    {
        // Reuses the first free slot; otherwise it makes a new one under grid named Item plus the
        // pool count (Item0, Item1, ...).
        MenuGoodsItem menuGoodsItem = goodsList.Find(p => p.GoodsData == null);
        if (menuGoodsItem == null)
        {
            GameObject go = Instantiate(prefab.gameObject, grid);
            go.name = "Item" + goodsList.Count;
            menuGoodsItem = go.GetCom<MenuGoodsItem>();
            // Init deactivates the new object, so it is reactivated before it joins the pool.
            menuGoodsItem.Init();
            go.SetActive(true);
            goodsList.Add(menuGoodsItem);
        }
        return menuGoodsItem;
    }

    /// <summary>
    /// 移除物品
    /// </summary>
    /// <param name="goods"></param>
    public void RemoveGoods(MenuGoodsItem goods)
    {
        // Goes through the name lookup, so the first slot whose IconID matches is the one cleared.
        RemoveGoods(goods.GoodsData.IconID);
    }

    public void RemoveGoods(string goodsName)
    {
        MenuGoodsItem menuGoodsItem = FindGoods(goodsName);
        if (menuGoodsItem != null)
        {
            // Init nulls the slot's GoodsData, which returns it to the free pool.
            menuGoodsItem.Init();
        }
        else
        {
            Debug.Log("物品不存在");
        }
    }

    /// <summary>
    /// 查找物品
    /// </summary>
    /// <param name="goodsName"></param>
    public MenuGoodsItem FindGoods(string goodsName)
    {
        for (int i = 0; i < goodsList.Count; i++)
        {
            // Skips free slots and returns the first match, or null if there is none.
            if (goodsList[i].GoodsData != null
                    && goodsList[i].GoodsData.IconID == goodsName)
            {
                return goodsList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 判断物品是否存在
    /// </summary>
    /// <param name="goodsName"></param>
    /// <returns></returns>
    public bool ContainsGoods(string goodsName)
    {
        // Same test as FindGoods, reporting only whether a match exists.
        for (int i = 0; i < goodsList.Count; i++)
        {
            if (goodsList[i].GoodsData != null
                    && goodsList[i].GoodsData.IconID == goodsName)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 设置提示图片状态
    /// </summary>
    public void SetTiShiImage(LevelData data)
    {
        // data.hint picks between the two hint button sprites.
        tiShiBtn.GetComponent<Image>().SetImageSprite(UtilPath.com + (data.hint ? "btn_tishiyou" : "btn_tishiwu"), true);
    }

    private void OnDestroy()
    {
        // Unregisters the handler added in Open.
        DataManage.Instance.onUpdataLevel.Rmv(SetTiShiImage);
    }
}
