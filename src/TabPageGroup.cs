/*
 * Holds the currently selected tab and its shown page, shared by Tab components.
 */
using UnityEngine;

public class TabPageGroup : MonoBehaviour
{
    [HideInInspector]
    public GameObject currentDisplayPage = null;
    [HideInInspector]
    public Tab currentSelectTab = null;
}
