/*
 * Reads what the pointer is over.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public static class InputUtils
{
    /// <summary>The tag of the topmost UI element under the pointer, or null over none.</summary>
    public static string PointerUITag()
    {
        PointerEventData data = new PointerEventData(EventSystem.current) { position = Input.mousePosition };
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(data, results);
        return results.Count > 0 ? results[0].gameObject.tag : null;
    }
}
