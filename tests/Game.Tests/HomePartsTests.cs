/*
 * Drives the home scene through Play and Engine and checks four of its parts: the tab bar, the map
 * list, the hint slots and the language labels. Each test begins with Play.Start, or with
 * Play.Reset and then Play.Load, so saved prefs, files and static fields never carry over between
 * tests. Engine.Step advances frames and game time before any state that changes over time is
 * read.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HomePartsTests
{
    [Fact]
    public void TabsStartOnTheMiddleTabAndAClickMovesTheSelectionAndThePages()
    {
        Play.Start("home");
        Transform bar = Play.Find("TabBar");
        RectTransform selected = bar.Find("SelectedBackgroundParent/SelectedBackground").GetComponent<RectTransform>();
        float span = bar.Find("SelectedBackgroundParent").GetComponent<RectTransform>().sizeDelta.x;
        // The five labels, read from Tab1 to Tab5 in order, must equal LanguageTexts.TabNames.
        Assert.Equal(LanguageTexts.TabNames, Enumerable.Range(1, 5).Select(i => bar.Find("Tab" + i + "/Name").GetComponent<Text>().text));
        // Only the selected tab gets extra width: 1080 * 0.04 = 43.2 for Tab3, the middle of five,
        // at start. After the click, the old tab drops back to 0.
        Assert.Equal(1080 * 0.04f, bar.Find("Tab3").GetComponent<LayoutElement>().preferredWidth);
        // The highlight starts at half its parent's width, which lines it up with the middle tab.
        Assert.Equal(span / 2, selected.anchoredPosition.x);

        bar.GetComponent<TabController>().OnTabClicked(5);
        // Advances 0.3 s of game time; the assertions below take that as long enough for the tab
        // transition to finish.
        Engine.Step(0.3f);
        Assert.Equal(0, bar.Find("Tab3").GetComponent<LayoutElement>().preferredWidth);
        Assert.Equal(1080 * 0.04f, bar.Find("Tab5").GetComponent<LayoutElement>().preferredWidth);
        Assert.Equal(new Vector3(1.4f, 1.4f, 1), bar.Find("Tab5/Icon").localScale);
        Assert.Equal(new Vector3(1, 1, 1), bar.Find("Tab3/Icon").localScale);
        Assert.Equal(new Vector2(0, -10), bar.Find("Tab5/Icon").GetComponent<RectTransform>().anchoredPosition);
        Assert.Equal(0, bar.Find("Tab3/Name").GetComponent<Text>().color.a);
        // Choosing the last tab moves the highlight from span / 2 to the full span of its parent.
        Assert.Equal(span, selected.anchoredPosition.x);
        RectTransform pages = Play.Find("Pages").GetComponent<RectTransform>();
        // Tab 5 scrolls the pages by (5 - 1) widths of 1080, so x = -4320.
        Assert.Equal(new Vector2(-4 * 1080, 0), pages.anchoredPosition);

        // Moves the pages by hand, then clicks the tab that is already selected; the pages stay
        // put, so a repeat click does not reposition them.
        pages.anchoredPosition = Vector2.zero;
        bar.GetComponent<TabController>().OnTabClicked(5);
        Engine.Step(0.3f);
        Assert.Equal(Vector2.zero, pages.anchoredPosition);
    }

    [Fact]
    public void MapListHasOneButtonPerMapFile()
    {
        // Files are written before the scene loads, so they exist when its scripts start.
        Play.Reset();
        Play.File("Data/StreamingAssets/Maps/Icons/Fruit.txt");
        Play.File("Data/StreamingAssets/Maps/Icons/Home.txt");
        // A non-.txt file in the same folder gets no button, which is why the count is 2.
        Play.File("Data/StreamingAssets/Maps/Icons/notes.md");
        Play.Load("home");
        Transform list = Play.Find("Maps/MapButtonList");
        Assert.Equal(2, list.childCount);
        // Labels are sorted before comparing, so the test does not depend on the order in which
        // buttons are created.
        Assert.Equal(new[] { "Fruit", "Home" }, Enumerable.Range(0, 2).Select(i => list.GetChild(i).Find("Text").GetComponent<Text>().text).OrderBy(t => t));
        Assert.EndsWith(list.GetChild(1).Find("Text").GetComponent<Text>().text + ".txt", list.GetChild(1).GetComponent<LevelSelector>().MapFile);
        // With two buttons, the second sits at y = -170 and the list is sized to 330 high.
        Assert.Equal(new Vector2(0, -170), list.GetChild(1).GetComponent<RectTransform>().anchoredPosition);
        Assert.Equal(new Vector2(0, 330), list.GetComponent<RectTransform>().sizeDelta);
    }

    [Fact]
    public void HintSlotsAreReplacedAndFilled()
    {
        Play.Start("home");
        Hint hint = Play.Find("Hint").GetComponent<Hint>();
        // Two calls in the same frame. After a frame step there are 4 slots, not 2 + 4, so the
        // second call replaces the first set.
        hint.ShowHint(2);
        hint.ShowHint(4);
        Engine.Step(Engine.FrameTime);
        Assert.Equal(4, hint.transform.childCount);
        // Five letters go onto four slots: E has no slot and is dropped. Then slot 1 alone is
        // overwritten with X.
        hint.ShowLetterOnSprite(new[] { "A", "B", "C", "D", "E" });
        hint.ShowLetterOnSprite(1, "X");
        Assert.Equal(new[] { "A", "X", "C", "D" }, hint.Hints.Select(h => h.Find("Letter").GetComponent<Text>().text));
        Assert.True(hint.Hints.All(h => h.gameObject.activeInHierarchy));
    }

    [Fact]
    public void LanguageLabelTakesItsTextAndCopyFromFollowsItEveryFrame()
    {
        Play.Start("home");
        Assert.Equal(LanguageTexts.StringArrayBasedOnLanguage[0], Play.Text("LanguageLabel"));
        Assert.Equal(LanguageTexts.StringArrayBasedOnLanguage[0], Play.Text("CopyLabel"));
        Play.Find("LanguageLabel").GetComponent<Text>().text = "changed";
        // One frame step is enough for CopyLabel to pick up the new text.
        Engine.Step(Engine.FrameTime);
        Assert.Equal("changed", Play.Text("CopyLabel"));
    }
}
