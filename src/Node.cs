/*
 * A popup screen opened by NodeManager over the current frame: Init runs once when it is created,
 * then Open. Closing destroys it and, when isOpenLast is set, shows again the node that it hid.
 */
using UnityEngine;

public class Node : MonoBehaviour
{
    public virtual void Init()
    {
    }

    public virtual void Open()
    {
        gameObject.SetActive(true);
    }

    public virtual void Close(bool isOpenLast = false)
    {
        NodeManager.CloseNode(this, isOpenLast);
    }

    public virtual void Close()
    {
        Close(true);
    }
}
