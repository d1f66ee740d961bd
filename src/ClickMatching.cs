/*
 * Runs a pairing puzzle: clicking an item selects and enlarges it, and clicking a different object
 * with the same name hides both. After each click, sw_gz0 and sw_gz1 show whether the left and
 * right lists still hold any active item, and once both are shown the two remote controls get
 * click handlers; pressing both calls ykqCall once. Open also wires four animated objects whose
 * end events report sw30_sb or sw30_sb1 through endCall.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClickMatching : MonoBehaviour {
    public GameObject sw_ykq0;
    public GameObject sw_ykq1;

    public GameObject sw_gz0;
    public GameObject sw_gz1;

    /// <summary>
    /// 左侧物品集
    /// </summary>
    public List<GameObject> objectsList0;

    /// <summary>
    /// 右侧物品集
    /// </summary>
    public List<GameObject> objectsList1;

    //存放的就是交互物品
    public CallBack ykqCall;
    public CallBack<string> endCall;
    public GameObject sw_ma;
    public GameObject sw_ma1;
    public GameObject sw_ba;
    public GameObject sw_ba1;
    public MyAnimEvent sw_maAnim;
    public MyAnimEvent sw_maAnim1;
    public MyAnimEvent sw_baAnim;
    public MyAnimEvent sw_baAnim1;

    //当前选中物品
    GameObject curSelect;

    /// <summary>
    /// A pick with the same name but a different object counts as a match: both hide and the
    /// selection clears. Any other pick, including the same item again, restores the old item's
    /// scale and enlarges the new one by 1.2.
    /// </summary>
    GameObject CurSelect {
        set {
            if (curSelect != null) {
                var hash = curSelect.GetHashCode();
                var hash1 = value.GetHashCode();
                if (curSelect.name == value.name && hash != hash1) {
                    curSelect.SetActive(false);
                    value.SetActive(false);
                    
                    curSelect = null;
                    AudioManager.Instance.PlaySound(AudioSoundType.goods_get);
                }
                else {
                    curSelect.transform.localScale = Vector3.one;
                    curSelect = value;
                    curSelect.transform.localScale *= 1.2f;
                }
            }
            else {
                curSelect = value;
                curSelect.transform.localScale *= 1.2f;
            }
        }
        get { return curSelect; }
    }

    bool isOn0;
    bool isOn1;

    public void Open() {
        foreach (var go in objectsList0) {
            UIEventListener.Get(go).onClickGo = ClickGo;
        }

        foreach (var go in objectsList1) {
            UIEventListener.Get(go).onClickGo = ClickGo;
        }
        sw_maAnim.onEndPlayEvent = () => {
            endCall("sw30_sb");
        };
        sw_maAnim1.onEndPlayEvent = () => {
            endCall("sw30_sb");
        };
        sw_baAnim.onEndPlayEvent = () => {
            endCall("sw30_sb1");
        };
        sw_baAnim1.onEndPlayEvent = () => {
            endCall("sw30_sb1");
        };
        UIEventListener.Get(sw_ma).onClick = sw_maAnim.Play;
        UIEventListener.Get(sw_ma1).onClick = sw_maAnim1.Play;
        UIEventListener.Get(sw_ba).onClick = sw_baAnim.Play;
        UIEventListener.Get(sw_ba1).onClick = sw_baAnim1.Play;
    }

    //当游戏物品被点击
    void ClickGo(GameObject go) {
        CurSelect = go;
        // Find returns null when no item in the list is active, which converts to false and hides
        // that object.
        sw_gz0.SetActive(objectsList0.Find(p => p.activeSelf == true));
        sw_gz1.SetActive(objectsList1.Find(p => p.activeSelf == true));

        if (sw_gz0.activeSelf && sw_gz1.activeSelf) {
            // Assigning onClick replaces the earlier handler, so repeated item clicks do not stack
            // calls; the isOn flags are never reset once set.
            UIEventListener.Get(sw_ykq0).onClick = () => {
                isOn0 = true;
                ClickYaoKongQi();
            };
            UIEventListener.Get(sw_ykq1).onClick = () => {
                isOn1 = true;
                ClickYaoKongQi();
            };
        }
    }

    //匹配成功时，点击遥控器后回调
    void ClickYaoKongQi() {
        // Clearing ykqCall after the first call makes it fire only once.
        if (isOn0 && isOn1 && ykqCall != null) {
            ykqCall();
            ykqCall = null;
        }
    }
}
