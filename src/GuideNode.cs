/*
 * Help node whose Close overloads default to isOpenLast false; the parameterless one calls
 * Close(false).
 */
using UnityEngine;
using UnityEngine.UI;

public class GuideNode : Node
{
    public override void Init()
    {
        base.Init();
    }

    public override void Open()
    {
        base.Open();
    }

    public override void Close(bool isOpenLast = false)
    {
        base.Close(isOpenLast);
    }

    public override void Close()
    {
        Close(false);
    }
}
