/*
 * Opens a tip over the current screen: its text, a confirm button and, for a ChooseTip, a cancel
 * button; each closes the tip and runs its action. With a time above 0 the tip closes by itself.
 */
using UnityEngine;
using UnityEngine.UI;

public enum TipType
{
    ChooseTip,
}

public class TipManager
{
    private static TipManager instance;

    public static TipManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new TipManager();
            }
            return instance;
        }
    }

    public void OpenTip(TipType type, string text, float time, CallBack trueAction, CallBack falseAction)
    {
        TipNode node = NodeManager.OpenNode<TipNode>(false, true);
        node.text.text = text;
        node.falseBtn.SetActive(type == TipType.ChooseTip);
        UIEventListener.Get(node.trueBtn).onClick = () =>
        {
            node.Close(false);
            if (trueAction != null) trueAction();
        };
        UIEventListener.Get(node.falseBtn).onClick = () =>
        {
            node.Close(false);
            if (falseAction != null) falseAction();
        };
        if (time > 0)
        {
            node.Invoke("Close", time);
        }
    }
}

public class TipNode : Node
{
    public Text text;
    public GameObject trueBtn;
    public GameObject falseBtn;
}
