/*
 * Draggable copy of an inventory item that reports when it overlaps a valid target. Init records
 * the GoodsData and the target names from UseTarget. The 2D trigger callbacks set isTrigger and
 * triggerGo when the overlapped object's name is a target and the item is usable, and enlarge the
 * copy to 1.2 times initScale. Clear resets all of this.
 */
using System.Collections.Generic;
using UnityEngine;

public class MenuGoods : MonoBehaviour {
    Animator anim;
    GoodsData data = null;
    public Vector3 initScale;
    public bool isTrigger = false;
    [HideInInspector]
    public GameObject triggerGo = null;
    List<string> triggers = new List<string>();

    public void Init(GoodsData goodsData)
    {
        data = goodsData;
        gameObject.SetActive(true);
        anim = GetComponent<Animator>();
        // Names are appended, so Clear must run before the next Init or the old targets stay in
        // the list.
        triggers.AddRange(data.UseTarget);
    }

    public void Clear()
    {
        data = null;
        triggerGo = null;
        isTrigger = false;
        triggers.Clear();
        transform.localScale = initScale;
    }

    /// <summary>
    /// 不可使用时，使用
    /// </summary>
    public void RemoveTarget(string tarName)
    {
        // Later overlaps with that name no longer set isTrigger.
        triggers.Remove(tarName);
    }

    //碰撞回调
    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (triggers.Contains(collider.gameObject.name) && data.IsUse)
        {
            isTrigger = true;
            triggerGo = collider.gameObject;
            anim.SetBool("trigger", isTrigger);
            transform.localScale = initScale * 1.2f;
        }
    }

    private void OnTriggerExit2D(Collider2D collider)
    {
        // Any collider leaving resets the state, even one that is not a target.
        isTrigger = false;
        triggerGo = null;
        anim.SetBool("trigger", isTrigger);
        transform.localScale = initScale;
    }

    private void OnTriggerStay2D(Collider2D collider)
    {
        // Sets the state again while still inside a target after another collider's exit has
        // cleared it.
        if (triggers.Contains(collider.gameObject.name) 
            && data.IsUse
            && !isTrigger)
        {
            isTrigger = true;
            triggerGo = collider.gameObject;
            anim.SetBool("trigger", isTrigger);
            transform.localScale = initScale * 1.2f;
        }
    }
}
