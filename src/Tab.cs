/*
 * Makes a tab that, when clicked, shows its targetPage and selectBackground. It hides the
 * background and page of the tab recorded in the shared TabPageGroup, and the group then records
 * this tab and page. Init runs at Start and shows or hides the pieces according to isOn. An
 * initially-on tab is registered with the group so the first click on another tab can hide it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tab : Selectable
{
    public bool isOn;

    public GameObject targetPage;
    public TabPageGroup tabPageGroup;
    public GameObject selectBackground;
    protected override void Start()
    {
        Init();

        UIEventListener.Get(base.gameObject).onClick += () =>
        {
            // Clicking the tab that is already selected does nothing.
            if (!this.Equals(tabPageGroup.currentSelectTab))
            {
                isOn = true;
                if (targetPage)
                    targetPage.SetActive(true);
                if (selectBackground)
                    selectBackground.SetActive(true);
                // The group's fields stay null until some tab starts on or is clicked, hence these
                // checks.
                if (tabPageGroup.currentSelectTab)
                {
                    tabPageGroup.currentSelectTab.isOn = false;
                    if (tabPageGroup.currentSelectTab.selectBackground)
                        tabPageGroup.currentSelectTab.selectBackground.SetActive(false);
                }
                if (tabPageGroup.currentDisplayPage)
                    tabPageGroup.currentDisplayPage.SetActive(false);
                tabPageGroup.currentSelectTab = this;
                tabPageGroup.currentDisplayPage = targetPage;
            }
        };
    }
    private void Init()
    {
        if (isOn)
        {
            if (targetPage)
                targetPage.SetActive(true);
            if (selectBackground)
                selectBackground.SetActive(true);
            if (tabPageGroup)
            {
                tabPageGroup.currentSelectTab = this;
                tabPageGroup.currentDisplayPage = targetPage;
            }
        }
        else
        {
            if (targetPage)
                targetPage.SetActive(false);
            if (selectBackground)
                selectBackground.SetActive(false);
        }
    }
}
