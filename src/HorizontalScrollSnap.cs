using UnityEngine;

/// <summary>
/// Slides the home screen's pages; the scroll position runs from 0 at the first page to 1 at the
/// last and moves the tab bar's selected background with it.
/// </summary>
public class HorizontalScrollSnap : MonoBehaviour
{
    public TabController Tabs;
    public RectTransform[] Pages;

    /// <summary>
    /// Index is the 1-based page, as TabController counts tabs.
    /// </summary>
    public void SlideScroll(int Index)
    {
        float ScrollPosition = -GetComponent<RectTransform>().anchoredPosition.x / ((Pages.Length - 1) * Pages[0].sizeDelta.x);
        iTween.ValueTo(gameObject, iTween.Hash("from", ScrollPosition, "to", (Index - 1f) / (Pages.Length - 1), "time", 0.2f, "easetype", iTween.EaseType.linear, "onupdatetarget", gameObject, "onupdate", "UpdateScroll"));
    }

    private void UpdateScroll(float Value)
    {
        GetComponent<RectTransform>().anchoredPosition = new Vector2(-Value * (Pages.Length - 1) * Pages[0].sizeDelta.x, 0);
        Tabs.UpdateSelectedBackgroundFromScroll(Value);
    }
}
