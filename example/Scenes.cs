// The host's part that Unity's scene files do: when a scene loads, builds its objects with the
// names the scripts look up, their components and inspector fields, and blank placeholder sprites
// and clips where a field wants art.
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the objects of each scene by name, so that the scripts' lookups such as
/// GameObject.Find("Canvas") and Find("PanelEarnCoins") find them as they would in a scene file.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Each name here names a pack's object and sets its PackName and DisplayName, and its position
    /// sets MyIndex; "Canvas/Packs/EMOJIS", for example, gets MyIndex 1.
    /// </summary>
    private static readonly string[] Packs = { "INTRO", "EMOJIS", "Icons", "PICTOGRAMS", "PICTURES", "CHRISTMAS", "ANIMALS" };

    /// <summary>
    /// Keeps the sceneLoaded handler to one; a second handler would build a second set of root
    /// objects on every load.
    /// </summary>
    private static bool registered;

    /// <summary>Builds each scene as it loads; safe to call more than once.</summary>
    public static void Register()
    {
        // Any scene not named "home" gets the game scene's objects; the cast gives the conditional
        // a delegate type, so that the chosen builder is invoked.
        if (!registered)
            SceneManager.sceneLoaded += (scene, mode) => (scene.name == "home" ? (System.Action)BuildHome : BuildGame)();
        registered = true;
    }

    private static void BuildHome()
    {
        Transform canvas = Add(null, "Canvas");
        canvas.GetComponent<RectTransform>().sizeDelta = new Vector2(1080, 1920);
        // The false keeps the panel hidden; Label's own Add sets only the last object of
        // "Panel/Text" active, not the panel above it.
        Label(Add(canvas, "PanelNoMoreLevels", false), "Panel/Text");
        Label(Add(canvas, "PanelBuyLife", false), "Panel/Title");
        // The three labels share one Panel object, because Add finds a child that already exists
        // by name instead of making another.
        Transform download = Add(canvas, "PanelDownloadPack", false);
        Label(download, "Panel/Title");
        Label(download, "Panel/Detail");
        Label(download, "Panel/Description");
        Transform downloading = Add(canvas, "PanelDownloadingPack", false);
        // This is the only home label given text here; the others start empty, and Program prints
        // no empty text.
        Label(downloading, "Panel/Title", LanguageTexts.PanelDownloadingPack_Panel_Title);
        Label(downloading, "Panel/Progress");
        EarnCoinsPanel(canvas);

        Transform packs = Add(canvas, "Packs");
        for (int i = 0; i < Packs.Length; i++)
        {
            Transform pack = Add(packs, Packs[i]);
            // Set writes the three fields by name; the first pack, INTRO, gets MyIndex 0.
            Set(pack.gameObject.AddComponent<PackButton>(), "PackName", Packs[i], "DisplayName", Packs[i], "MyIndex", i);
            Add(pack, "Lock").gameObject.AddComponent<Image>();
            Label(pack, "Title");
            Label(pack, "Progress");
            Add(pack, "ButtonLock", false);
        }

        TabBar(canvas);
        // A root outside Canvas for templates the scripts copy, created inactive, so the templates
        // under it are not on show.
        Transform prefabs = Add(null, "Prefabs", false);
        Transform maps = Add(canvas, "Maps");
        Transform mapButton = Add(prefabs, "MapButton");
        mapButton.gameObject.AddComponent<LevelSelector>();
        Label(mapButton, "Text");
        // MenuController receives the list's rect and the button template that it copies into that
        // list.
        Set(maps.gameObject.AddComponent<MenuController>(), "MapButtonListRT", Add(maps, "MapButtonList").GetComponent<RectTransform>(), "PF_MapButton", mapButton.gameObject);
        Transform hintSlot = Add(prefabs, "HintSlot");
        Label(hintSlot, "Letter");
        Set(Add(canvas, "Hint").gameObject.AddComponent<Hint>(), "HintObject", hintSlot.gameObject, "Hints", new RectTransform[0]);
        Text languageLabel = Label(canvas, "LanguageLabel");
        Set(languageLabel.gameObject.AddComponent<GetLanguageText>(), "Index", 0);
        // The Text that CopyFrom is given is the LanguageLabel's, so both labels refer to the same
        // source.
        Set(Label(canvas, "CopyLabel").gameObject.AddComponent<CopyFrom>(), "CopyText", languageLabel);

        // Added after Canvas and its panels exist, because HomeScreenController's Awake finds its
        // four panels under Canvas by name.
        HomeScreenController home = Add(null, "HomeScreen").gameObject.AddComponent<HomeScreenController>();
        Set(Add(null, "FireBaseHolder").gameObject.AddComponent<FireBaseHolder>(), "HomeScreenObject", home);
        Common();
    }

    /// <summary>The tab bar with its five tabs, the selected background and the pages it slides.</summary>
    private static void TabBar(Transform canvas)
    {
        Transform bar = Add(canvas, "TabBar");
        // The bar's 150 and each page's 1770 add up to the canvas height of 1920.
        bar.GetComponent<RectTransform>().sizeDelta = new Vector2(1080, 150);
        TabController tabs = bar.gameObject.AddComponent<TabController>();
        Transform backgroundParent = Add(bar, "SelectedBackgroundParent");
        LayoutElement[] layouts = new LayoutElement[5];
        RectTransform[] icons = new RectTransform[5];
        Text[] names = new Text[5];
        Transform pages = Add(canvas, "Pages");
        RectTransform[] pageRects = new RectTransform[5];
        for (int i = 0; i < 5; i++)
        {
            Transform tab = Add(bar, "Tab" + (i + 1));
            layouts[i] = tab.gameObject.AddComponent<LayoutElement>();
            icons[i] = Add(tab, "Icon").GetComponent<RectTransform>();
            icons[i].gameObject.AddComponent<Image>().sprite = new Sprite { name = "placeholder" };
            names[i] = Label(tab, "Name");
            pageRects[i] = Add(pages, "Page" + (i + 1)).GetComponent<RectTransform>();
            pageRects[i].sizeDelta = new Vector2(1080, 1770);
            // Page i sits at x = 1080·i, so the five pages lie at 0, 1080, 2160, 3240 and 4320.
            pageRects[i].anchoredPosition = new Vector2(1080 * i, 0);
        }
        // At -2160 the third page is in view: HorizontalScrollSnap reads 2160 / (4·1080) = 0.5,
        // which is tab 3 in its 1-based count, since (3-1)/4 = 0.5.
        pages.GetComponent<RectTransform>().anchoredPosition = new Vector2(-2160, 0);
        // The inner Set runs first and returns the scroll component, which then fills
        // TabController's HorizontalScroller; all the arrays are filled by the same index i.
        Set(tabs, "HorizontalScroller", Set(pages.gameObject.AddComponent<HorizontalScrollSnap>(), "Tabs", tabs, "Pages", pageRects), "TabIconsRect", icons, "TabsLayout", layouts, "TabNames", names,
            "BackgroundRectParent", backgroundParent.GetComponent<RectTransform>(), "SelectedBackgroundRect", Add(backgroundParent, "SelectedBackground").GetComponent<RectTransform>());
    }

    private static void BuildGame()
    {
        Transform canvas = Add(null, "Canvas");
        // Hidden at the start; GameController.UpdateButtons shows it only while a rewarded video
        // is available.
        Add(canvas, "ButtonWatchVideo", false);
        EarnCoinsPanel(canvas);
        Add(canvas, "PanelBossLevelFailed", false);

        Transform chapter = Add(canvas, "PanelChapterCompleted", false);
        Set(chapter.gameObject.AddComponent<ChapterCompleted>(), "CrownToIncrease", ConstVariables.CrownRewardBasedOnAttempt[0]);
        float y = 700;
        foreach (string part in new[] { "Head", "Title", "Stars", "Scorepanel/GiftIcon", "ButtonShare", "ButtonNext" })
            Add(chapter, part, false).GetComponent<RectTransform>().anchoredPosition = new Vector2(0, y -= 200);
        // Found again because the loop does not keep the transforms it makes.
        Transform gift = chapter.Find("Scorepanel/GiftIcon");
        gift.gameObject.AddComponent<Image>();
        gift.gameObject.AddComponent<Button>();
        gift.gameObject.AddComponent<Animation>();
        Label(chapter, "Scorepanel/Text").gameObject.SetActive(false);
        Transform freeCoin = Add(chapter, "ButtonGetFreeCoin", false);
        freeCoin.gameObject.AddComponent<Image>();
        freeCoin.gameObject.AddComponent<Button>();
        Label(chapter, "ButtonShowMissedWords/Text");
        Label(chapter, "CrownChestPanel/Counter");
        Add(chapter, "CrownChestPanel/ButtonOpen", false);
        // The panel appeared as a plain intermediate object of the paths above, so it is hidden
        // only after all its children are added.
        chapter.Find("CrownChestPanel").gameObject.SetActive(false);

        // ChestWindow returns the window itself, so the controller sits on the window, and each
        // window gets its own new sprite array.
        Set(ChestWindow(Add(canvas, "PanelBossCrownChestReward", false)).AddComponent<CrownChestRewardController>(), "PowersSprite", PowerSprites());
        Transform geniusPanel = Add(canvas, "PanelLevelCompleted/Image/GeniusChestPanel");
        // Hidden afterwards, for the same reason as CrownChestPanel: the Add above set only
        // GeniusChestPanel active.
        canvas.Find("PanelLevelCompleted").gameObject.SetActive(false);
        Label(geniusPanel, "Counter");
        Add(geniusPanel, "ButtonOpen", false);
        Set(ChestWindow(Add(geniusPanel, "GeniusChest", false)).AddComponent<GeniusChestRewardController>(), "PowersSprite", PowerSprites());

        // This is a new root, not the home scene's Prefabs, because Add with no parent never looks
        // up an existing object.
        Transform coin = Add(Add(null, "Prefabs", false), "ChapterCompletedCoin");
        coin.gameObject.AddComponent<Image>();
        // CreateChapterCompletedCoins clones this inactive coin under Canvas and activates each
        // copy.
        Set(Add(null, "GameController").gameObject.AddComponent<GameController>(), "ChapterCompletedCoin", coin.gameObject);
        Common();
    }

    /// <summary>A chest window: Open, Collect, and the coin and two power rows with their rewards.</summary>
    private static GameObject ChestWindow(Transform window)
    {
        Add(window, "ButtonOpen");
        Add(window, "ButtonCollect", false);
        foreach (string row in new[] { "Coin", "Power1", "Power2" })
        {
            // Label creates the row object on the way to its Reward label; the row then gets an
            // Image and is hidden.
            Label(window, row + "/Reward");
            window.Find(row).gameObject.AddComponent<Image>();
            window.Find(row).gameObject.SetActive(false);
        }
        return window.gameObject;
    }

    /// <summary>Blank placeholders for the hint, frozen and reverse power art.</summary>
    private static Sprite[] PowerSprites()
    {
        // The order is hint, frozen and reverse.
        return new[] { new Sprite { name = "Hint" }, new Sprite { name = "Frozen" }, new Sprite { name = "Reverse" } };
    }

    /// <summary>
    /// Shared by both scenes; each controller's ShowEarnCoinPopup fills Image/TextDesc and shows
    /// the panel.
    /// </summary>
    private static void EarnCoinsPanel(Transform canvas)
    {
        Transform panel = Add(canvas, "PanelEarnCoins", false);
        Label(panel, "Image/TextTitle", LanguageTexts.PanelEarnCoins_Image_TextTitle);
        Label(panel, "Image/TextDesc");
        Label(panel, "Image/ButtonCollect/Text", LanguageTexts.PanelEarnCoins_Image_ButtonCollect_Text);
    }

    /// <summary>What both scenes hold: the sound and ad objects, and the life timer.</summary>
    private static void Common()
    {
        // With 21 clips, indices 0 to 20 cover the highest Sounds value, Wheel = 20.
        AudioClip[] clips = new AudioClip[21];
        for (int i = 0; i < clips.Length; i++)
            clips[i] = new AudioClip { name = "placeholder" + i };
        Set(Add(null, "SoundController").gameObject.AddComponent<SoundController>(), "SoundClips", clips, "BackgroundMusic", new AudioClip { name = "placeholder" });
        Add(null, "Advertisement").gameObject.AddComponent<AdvertiseController>();
        Add(null, "TimeDisplay").gameObject.AddComponent<TimeDisplay>();
    }

    /// <summary>Adds the objects of a path under the parent, or finds those already there.</summary>
    private static Transform Add(Transform parent, string path, bool active = true)
    {
        foreach (string name in path.Split('/'))
        {
            // With a null parent no lookup is made, so a first segment at the root is always a new
            // object.
            Transform child = parent?.Find(name);
            if (child == null)
            {
                child = new GameObject(name).transform;
                child.SetParent(parent);
            }
            parent = child;
        }
        // Only the last object of the path takes the flag; objects made along the way keep their
        // own state.
        parent.gameObject.SetActive(active);
        return parent;
    }

    private static Text Label(Transform parent, string path, string text = "")
    {
        Text label = Add(parent, path).gameObject.AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>Sets inspector fields by name, private serialized ones too, as Unity's scene loading does.</summary>
    private static T Set<T>(T component, params object[] fields)
    {
        // Reads the arguments as name/value pairs; an odd count makes fields[i + 1] throw
        // IndexOutOfRangeException.
        for (int i = 0; i < fields.Length; i += 2)
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, fields[i + 1]);
        return component;
    }
}
