/*
 * Animates a tab bar whose tab indices are 1-based (SelectedTabIndex - 1 indexes the arrays). The
 * selected tab gets extra layout width, a 1.4-scale icon raised to y -10, and a fully opaque name.
 * TransferTab moves that state from one tab to another with eight iTween value tweens, which call
 * back into the private setter methods by name. TransferingTab blocks overlapping transfers until
 * the last tween finishes. The highlight rectangle is placed as a fraction of its parent's width
 * through UpdateSelectedBackgroundFromScroll.
 */
using UnityEngine;
using UnityEngine.UI;

public class TabController : MonoBehaviour
{
    [SerializeField, HideInInspector]
    private HorizontalScrollSnap HorizontalScroller;

	[HideInInspector]
    public RectTransform SelectedBackgroundRect, BackgroundRectParent;

    [SerializeField, HideInInspector]
    private RectTransform[] TabIconsRect;

    [SerializeField, HideInInspector]
    private LayoutElement[] TabsLayout;

    [SerializeField, HideInInspector]
    private Text[] TabNames;

    /// <summary>
    /// ExtraWidth is the share of canvas width given only to the selected tab's layout element.
    /// </summary>
    private float CanvasWidth, ExtraWidth = 0.04f, SelectedTabIconScale = 1.4f;
    /// <summary>
    /// 0-based indices read by the tween callbacks; they must not change mid-transfer, which the
    /// TransferingTab guard ensures.
    /// </summary>
    private int OldSelectedIndex, NewSelectedIndex;
    private bool TransferingTab;
    /// <summary>
    /// Tab centres 19% of canvas width apart, starting at 12%: a 1000-wide canvas gives 120, 310,
    /// 500, 690, 880.
    /// </summary>
    private float[] PredefinedSelectedTabPositions;
    private Vector3 LastLocalPosition;

    /// <summary>
    /// Start overwrites this with 3, the middle of five tabs.
    /// </summary>
    public int SelectedTabIndex = 3;

    private void Awake()
    {
        // Tab names are taken from LanguageTexts.TabNames in array order, so that array needs at
        // least as many entries.
        for (int i = 0; i < TabNames.Length; i++)
        {
            TabNames[i].text = LanguageTexts.TabNames[i];
        }
    }

    private void Start()
    {
        SelectedTabIndex = 3;
        CanvasWidth = GetComponent<RectTransform>().rect.size.x;
        PredefinedSelectedTabPositions = new float[5];
        PredefinedSelectedTabPositions[0] = CanvasWidth * 0.12f;
        PredefinedSelectedTabPositions[1] = CanvasWidth * 0.31f;
        PredefinedSelectedTabPositions[2] = CanvasWidth * 0.50f;
        PredefinedSelectedTabPositions[3] = CanvasWidth * 0.69f;
        PredefinedSelectedTabPositions[4] = CanvasWidth * 0.88f;

		BackgroundRectParent.anchoredPosition = Vector2.zero;
		// The parent is 76% of canvas width and 60 high, so a 1000-wide canvas gives 760.
		BackgroundRectParent.sizeDelta = new Vector2(CanvasWidth * 0.76f, 60);
		TabsLayout[SelectedTabIndex - 1].preferredWidth = CanvasWidth * ExtraWidth;
		// The highlight is 24% of canvas width (0.04 + 0.2) and as tall as this rect.
		SelectedBackgroundRect.sizeDelta = new Vector2(CanvasWidth * (ExtraWidth + 0.2f), GetComponent<RectTransform>().rect.size.y);
		// 0.5 puts the highlight at half the parent width: 760 × 0.5 = 380.
		UpdateSelectedBackgroundFromScroll(0.5f);
        // The starting tab gets the same icon scale, position and colour that a finished transfer
        // leaves.
        TabIconsRect[SelectedTabIndex - 1].localScale = new Vector3(SelectedTabIconScale, SelectedTabIconScale, 1);
        TabIconsRect[SelectedTabIndex - 1].anchoredPosition = new Vector2(0, -10f);
        TabNames[SelectedTabIndex - 1].color = Color.white;
        SaveLastPosition();
    }
	
	//Called when a tab is clicked
	public void OnTabClicked (int Index)
	{
		// Without this guard, clicking the current tab, or any tab while TransferTab drops clicks,
		// would still slide the scroller.
		if(SelectedTabIndex == Index || TransferingTab) //If it's the current tab or still transfering, avoid problems and do nothing
			return;

		// 0.2 is the tween time in seconds.
		TransferTab(Index, 0.2f);
		HorizontalScroller.SlideScroll(Index);
	}

    //Transfers tab from old selected to new selected
    public void TransferTab(int Index, float Speed)
    {
        if (TransferingTab) //If it's still transfering tab, do nothing
            return;

        // Selecting the current tab does nothing and leaves TransferingTab false.
        if (SelectedTabIndex != Index)
        {
            TransferingTab = true;
            OldSelectedIndex = SelectedTabIndex - 1;
            NewSelectedIndex = Index - 1;
            // The old tab's extra width shrinks to 0 and the new tab's grows to CanvasWidth ×
            // ExtraWidth, so the total width stays the same.
            iTween.ValueTo(TabsLayout[OldSelectedIndex].gameObject, iTween.Hash("from", CanvasWidth * ExtraWidth, "to", 0, "time", Speed, "easetype", iTween.EaseType.linear, "onupdatetarget", gameObject, "onupdate", "OldSelectedTabChanges"));
            iTween.ValueTo(TabsLayout[NewSelectedIndex].gameObject, iTween.Hash("from", 0, "to", CanvasWidth * ExtraWidth, "time", Speed, "easetype", iTween.EaseType.linear, "onupdatetarget", gameObject, "onupdate", "NewSelectedTabChanges"));
            iTween.ValueTo(TabIconsRect[OldSelectedIndex].gameObject, iTween.Hash("from", SelectedTabIconScale, "to", 1, "time", Speed, "easetype", iTween.EaseType.linear, "onupdatetarget", gameObject, "onupdate", "OldSelectedIconScaleChanges"));
            iTween.ValueTo(TabIconsRect[NewSelectedIndex].gameObject, iTween.Hash("from", 1, "to", SelectedTabIconScale, "time", Speed, "easetype", iTween.EaseType.linear, "onupdatetarget", gameObject, "onupdate", "NewSelectedIconScaleChanges"));
            // Only the alpha of the names fades, 1 to 0 for the old tab and 0 to 1 for the new
            // one; they stay white.
            iTween.ValueTo(TabNames[OldSelectedIndex].gameObject, iTween.Hash("from", 1, "to", 0, "time", Speed, "easetype", iTween.EaseType.linear, "onupdatetarget", gameObject, "onupdate", "OldSelectedTextColorChanges"));
            iTween.ValueTo(TabNames[NewSelectedIndex].gameObject, iTween.Hash("from", 0, "to", 1, "time", Speed, "easetype", iTween.EaseType.linear, "onupdatetarget", gameObject, "onupdate", "NewSelectedTextColorChanges"));
            iTween.ValueTo(TabIconsRect[OldSelectedIndex].gameObject, iTween.Hash("from", -10f, "to", -17, "time", Speed, "easetype", iTween.EaseType.linear, "onupdatetarget", gameObject, "onupdate", "OldSelectedIconPositionChanges"));
            // Only this tween carries oncomplete. All eight share the same time and easing, so its
            // end marks the end of the transfer.
            iTween.ValueTo(TabIconsRect[NewSelectedIndex].gameObject, iTween.Hash("from", -17, "to", -10f, "time", Speed, "easetype", iTween.EaseType.linear, "onupdatetarget", gameObject, "onupdate", "NewSelectedIconPositionChanges", "oncompletetarget", gameObject, "oncomplete", "DesableTransferingTab"));
            // The index changes at once rather than at the end, so OnTabClicked ignores the target
            // tab while it animates.
            SelectedTabIndex = Index;
        }
    }
	
	//Functions to avoid problems with iTween
    private void OldSelectedTabChanges(float PreferredWidth)
    {
        TabsLayout[OldSelectedIndex].preferredWidth = PreferredWidth;
    }

    private void NewSelectedTabChanges(float PreferredWidth)
    {
        TabsLayout[NewSelectedIndex].preferredWidth = PreferredWidth;
    }

    private void OldSelectedIconScaleChanges(float Value)
    {
        TabIconsRect[OldSelectedIndex].localScale = new Vector3(Value, Value, 1);
    }

    private void NewSelectedIconScaleChanges(float Value)
    {
        TabIconsRect[NewSelectedIndex].localScale = new Vector3(Value, Value, 1);
    }

    private void OldSelectedIconPositionChanges(float Value)
    {
        TabIconsRect[OldSelectedIndex].anchoredPosition = new Vector2(0, Value);
    }

    private void NewSelectedIconPositionChanges(float Value)
    {
        TabIconsRect[NewSelectedIndex].anchoredPosition = new Vector2(0, Value);
    }

    private void OldSelectedTextColorChanges(float Value)
    {
        TabNames[OldSelectedIndex].color = new Color(1, 1, 1, Value);
    }

    private void NewSelectedTextColorChanges(float Value)
    {
        TabNames[NewSelectedIndex].color = new Color(1, 1, 1, Value);
    }

    private void UpdateSelectedBackgroundRect(float Value)
    {
        // Takes an absolute x in pixels, not the fraction used by
        // UpdateSelectedBackgroundFromScroll.
        SelectedBackgroundRect.anchoredPosition = new Vector2(Value, 0);
    }

    private void DesableTransferingTab()
    {
        // Called by the last tween's oncomplete; until then TransferTab and OnTabClicked ignore
        // input.
        TransferingTab = false;
    }
	
	//Sets SelectedBackground position from the scroll position
    public void UpdateSelectedBackgroundFromScroll(float Value)
    {
		// Value is a fraction of the parent width: 0.25 with a width of 760 puts the highlight at
		// x 190.
		SelectedBackgroundRect.anchoredPosition = new Vector2(BackgroundRectParent.sizeDelta.x * Value, 0);
    }

    public void SaveLastPosition()
    {
        LastLocalPosition = SelectedBackgroundRect.localPosition;
    }
}
