/*
 * One inventory slot: it shows the item icon and count, and lets the player drag a MenuGoods copy
 * onto a scene target. The drag handlers record the start position and move the copy once the
 * pointer has risen past a threshold. On release they either pass the IconID and the overlapped
 * object to the slot's callback and use up one unit, or snap the copy back.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MenuGoodsItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerClickHandler
{
    public MenuGoods goods;

    /// <summary>
    /// Null marks the slot as free for MenuFrame.
    /// </summary>
    public GoodsData GoodsData { get; set; }//数据

    public Image goodsback;//图标
    public Text goodsNum;//数量

    bool isMove = false;//移动
    Vector3 oldPos;

    /// <summary>
    /// Use handler supplied by MenuFrame; while it is null, dragging and use are blocked.
    /// </summary>
    CallBack<string, GameObject> call;

    public void OnBeginDrag(PointerEventData eventData)
    {
        LogGoodsPos(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        SetGoodsPos(eventData);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        ValueGoodsPos(eventData);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        ClickGoods(eventData);
    }

    public void SetGoodsData(GoodsData goodsData, Sprite goodsIcon, CallBack<string, GameObject> callBack)
    {
        call = callBack;
        GoodsData = goodsData;
        SetGoodsSpriteOrPos(goodsIcon);
        // The count shows only above one: Num 3 shows "3", Num 1 shows nothing.
        goodsNum.text = GoodsData.Num > 1 ? GoodsData.Num.ToString() : string.Empty;
    }

    public void Init()
    {
        goods.Clear();
        GoodsData = null;
        gameObject.SetActive(false);
        goods.gameObject.SetActive(false);
        goods.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// 使用物品
    /// </summary>
    public void UseGoods()
    {
        GoodsData.Num--;
        // At zero the slot and its copy are hidden, but GoodsData stays set, so MenuFrame still
        // treats the slot as taken until Init runs.
        if (GoodsData.Num < 1)
        {
            call = null;
            isMove = false;
            goods.Clear();
            gameObject.SetActive(false);
            goods.gameObject.SetActive(false);
            goods.GetComponent<RectTransform>().position = oldPos;
        }
        else
        {
            goodsNum.text = GoodsData.Num > 1 ? GoodsData.Num.ToString() : string.Empty;
            // Otherwise the copy returns to where the drag began.
            goods.transform.position = oldPos;
        }
    }

    //设置图标
    void SetGoodsSpriteOrPos(Sprite goodsSpr)
    {
        goodsback.sprite = goodsSpr;
        goodsback.SetNativeSize();
        goods.Init(GoodsData);
        goods.GetComponent<Image>().sprite = goodsSpr;
        goods.GetComponent<Image>().SetNativeSize();
        goods.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// 点击
    /// </summary>
    void ClickGoods(PointerEventData data)
    {
        if (call == null && GoodsData != null)
        {

        }
    }

    void LogGoodsPos(PointerEventData data)
    {
        // World position at drag start, used as the snap-back point and as the base for the rise
        // threshold.
        oldPos = goods.transform.position;
    }

    void SetGoodsPos(PointerEventData data)
    {
        // Dragging needs data, a handler and GameController.isInput; without them the copy is held
        // at the start point.
        if (GoodsData != null&&call!=null && GameController.Instance.isInput)
        {
            //拖拽
            Vector3 vec;
            Camera cam = FrameManager.Instance.mainCamera;
            RectTransform rect = FrameManager.Instance.canvas.transform as RectTransform;
            if (RectTransformUtility.ScreenPointToWorldPointInRectangle(rect, data.position, cam, out vec))
            {
                if (isMove)
                {
                    // The copy follows the pointer, offset by -0.5 in x and +0.5 in y world units,
                    // with local z then forced to 0.
                    goods.transform.position = new Vector3(vec.x - 0.5f, vec.y + 0.5f);
                    goods.transform.localPosition = VectorZToZero(goods.transform.localPosition);
                    return;
                }
                // Movement starts once the pointer is more than 0.5 world units above the start;
                // with oldPos.y at 1.0, vec.y must pass 1.5.
                isMove |= (vec.y - oldPos.y) > 0.5f;
            }
        }
        else
        {
            goods.transform.position = oldPos;
        }
    }

    void ValueGoodsPos(PointerEventData data)
    {
        if (goods.isTrigger)
        {
            if (call != null)
            {
                // The callback gets the IconID and the overlapped object before one unit is used
                // up; the sound name is parsed into AudioSoundType.
                call(GoodsData.IconID, goods.triggerGo);
                UseGoods();
                AudioManager.Instance.PlayTempSound(GameTool.StrToEnum<AudioSoundType>(GoodsData.Sound));
            }
        }
        else
        {
            isMove = false;
            goods.transform.position = oldPos;
        }
    }

    Vector3 VectorZToZero(Vector3 lodVec)
    {
        // The parameter is not read; the current local x and y are used, with z 0.
        return new Vector3(goods.transform.localPosition.x, goods.transform.localPosition.y);
    }
}
