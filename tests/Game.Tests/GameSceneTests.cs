/*
 * Tests of the end-of-level panels and of sound in "scene", with Engine.Step letting timed slides,
 * tweens and delays run: crowns counted on the chapter-completed panel, gift and video coins, the
 * crown and genius chests with their counters, and music and sound volumes set by preference.
 */
using UnityEngine;
using Xunit;

public class GameSceneTests
{
    /// <summary>Opens the chapter-completed panel as the game does and lets its parts slide in.</summary>
    private static ChapterCompleted OpenChapterPanel()
    {
        ChapterCompleted chapter = Play.Find("PanelChapterCompleted").GetComponent<ChapterCompleted>();
        chapter.gameObject.SetActive(true);
        // Six seconds is past the point where the crown counter has changed; the first test finds
        // it unchanged at 3.2 seconds and changed by 6.2.
        Engine.Step(6);
        return chapter;
    }

    [Fact]
    public void ChapterCompletedCountsCrownsAndOffersTheChest()
    {
        Play.Start("scene");
        // 45 plus the 10 crowns the panel adds gives the asserted 55, past the 50 that shows
        // ButtonOpen and the "55/50" counter.
        PlayerPrefs.SetInt("BossCrownChestCounter", 45);
        Transform panel = Play.Find("PanelChapterCompleted");

        panel.gameObject.SetActive(true);
        // At 3.2 seconds the head sits at (0, 500) and the stars show, but the chest button is
        // still hidden.
        Engine.Step(3.2f);
        Assert.False(Play.Find("PanelChapterCompleted/ButtonShowMissedWords").gameObject.activeSelf);
        Assert.Equal(new Vector2(0, 500), Play.Find("PanelChapterCompleted/Head").GetComponent<RectTransform>().anchoredPosition);
        Assert.True(Play.Find("PanelChapterCompleted/Stars").gameObject.activeSelf);
        Assert.False(Play.Find("PanelChapterCompleted/CrownChestPanel/ButtonOpen").gameObject.activeSelf);
        Engine.Step(3);
        Assert.Equal(55, PlayerPrefs.GetInt("BossCrownChestCounter"));
        Assert.Equal("55/50", Play.Text("PanelChapterCompleted/CrownChestPanel/Counter"));
        Assert.True(Play.Find("PanelChapterCompleted/CrownChestPanel/ButtonOpen").gameObject.activeSelf);

        // Three missed words cost 6 coins, two per word, as the asserted text shows.
        panel.GetComponent<ChapterCompleted>().ShowChapterCompleted(3);
        Assert.Equal("Show 3 missed words for 6 coins", Play.Text("PanelChapterCompleted/ButtonShowMissedWords/Text"));
        Assert.True(Play.Find("PanelChapterCompleted/ButtonShowMissedWords").gameObject.activeSelf);
    }

    [Fact]
    public void GiftPaysTwoHundredAndTheVideoTwoHundredMore()
    {
        Play.Start("scene");
        // 100 plus the 200 gift gives the asserted 300, and the video's 200 more gives 500.
        PlayerPrefs.SetInt("Coins", 100);
        ChapterCompleted chapter = OpenChapterPanel();
        chapter.OpenGift();
        Engine.Step(5);
        Assert.Equal(300, PlayerPrefs.GetInt("Coins"));
        // Once opened, the gift icon has no Button component left.
        Assert.Null(Play.Find("PanelChapterCompleted/Scorepanel/GiftIcon").GetComponent<UnityEngine.UI.Button>());
        Assert.Equal("Watch video to 2x coins", Play.Text("PanelChapterCompleted/Scorepanel/Text"));
        Assert.True(Play.Find("PanelChapterCompleted/ButtonGetFreeCoin").gameObject.activeSelf);

        chapter.ShowRewardedVideoToGetReward();
        Engine.Step(3);
        Assert.Equal(500, PlayerPrefs.GetInt("Coins"));
        // Three seconds after the video the earn-coins popup is no longer active.
        Assert.False(Play.Find("PanelEarnCoins").gameObject.activeSelf);
    }

    [Fact]
    public void NoVideoOfferWithoutACachedRewardedVideo()
    {
        Play.Start("scene");
        // Showing type 3 first uses up the cached video, so the panel offers only the gift and
        // hides ButtonGetFreeCoin.
        AdvertiseController.Instance.ShowAd(3);
        ChapterCompleted chapter = OpenChapterPanel();
        chapter.OpenGift();
        Engine.Step(5);
        Assert.Equal("Tap Gift to get coin reward", Play.Text("PanelChapterCompleted/Scorepanel/Text"));
        Assert.False(Play.Find("PanelChapterCompleted/ButtonGetFreeCoin").gameObject.activeSelf);
    }

    [Fact]
    public void CrownChestPaysCoinsAndOnlyHintsBelowLevelElevenThenCollectTakesFifty()
    {
        Play.Start("scene");
        // 73 less the 50 taken on collecting gives the asserted 23, below 50, so ButtonOpen hides
        // again.
        PlayerPrefs.SetInt("BossCrownChestCounter", 73);
        Play.Find("PanelChapterCompleted").GetComponent<ChapterCompleted>().INPUT_OpenCrownChestWindow();
        CrownChestRewardController chest = Play.Find("PanelBossCrownChestReward").GetComponent<CrownChestRewardController>();

        chest.INPUT_OpenCrownChest();
        Engine.Step(5);
        int coins = PlayerPrefs.GetInt("Coins");
        Assert.Contains(coins, ConstVariables.PredefinedCoinRewardForBossCrownChest);
        // The shown coin reward carries three leading spaces before the amount.
        Assert.Equal("   " + coins, Play.Text("PanelBossCrownChestReward/Coin/Reward"));
        // At Play.Start's level, below eleven, the chest gives hints only: the frozen and reverse
        // keys stay unset and the second power slot stays hidden.
        Assert.InRange(PlayerPrefs.GetInt("NumberOfHints"), 1, 5);
        Assert.False(PlayerPrefs.HasKey("NumberOfFrozen") || PlayerPrefs.HasKey("NumberOfReverse"));
        Assert.False(Play.Find("PanelBossCrownChestReward/Power2").gameObject.activeSelf);
        Assert.True(Play.Find("PanelBossCrownChestReward/ButtonCollect").gameObject.activeSelf);

        chest.INPUT_CollectCrownChestReward();
        Assert.Equal(23, PlayerPrefs.GetInt("BossCrownChestCounter"));
        Assert.Equal("23/50", Play.Text("PanelChapterCompleted/CrownChestPanel/Counter"));
        Assert.False(Play.Find("PanelChapterCompleted/CrownChestPanel/ButtonOpen").gameObject.activeSelf);
        Assert.False(chest.gameObject.activeSelf);
    }

    [Fact]
    public void GeniusChestGivesTwoDifferentPowersFromLevelElevenAndCollectTakesTwoStars()
    {
        Play.Reset();
        // Level 11 and three stars are set between Reset and Load, so the scene is built with
        // them.
        PlayerPrefs.SetInt("IconsCurrentLevel", 11);
        PlayerPrefs.SetInt("GeniusStarCounter", 3);
        Play.Load("scene");
        Play.Find("PanelLevelCompleted").gameObject.SetActive(true);
        Transform chest = Play.Find("PanelLevelCompleted/Image/GeniusChestPanel/GeniusChest");
        chest.gameObject.SetActive(true);

        chest.GetComponent<GeniusChestRewardController>().INPUT_OpenGeniusChest();
        Engine.Step(5);
        Assert.Contains(PlayerPrefs.GetInt("Coins"), ConstVariables.PredefinedCoinRewardForGeniusChest);
        // From level 11 two different powers come, hints and frozen, each 1 to 5, with different
        // sprites in the two slots.
        Assert.InRange(PlayerPrefs.GetInt("NumberOfHints"), 1, 5);
        Assert.InRange(PlayerPrefs.GetInt("NumberOfFrozen"), 1, 5);
        Assert.False(PlayerPrefs.HasKey("NumberOfReverse"));
        Assert.NotEqual(chest.Find("Power1").GetComponent<UnityEngine.UI.Image>().sprite, chest.Find("Power2").GetComponent<UnityEngine.UI.Image>().sprite);

        chest.GetComponent<GeniusChestRewardController>().INPUT_CollectGeniusReward();
        // Three stars less the two taken on collecting leaves 1, shown as "1/2".
        Assert.Equal(1, PlayerPrefs.GetInt("GeniusStarCounter"));
        Assert.Equal("1/2", Play.Text("PanelLevelCompleted/Image/GeniusChestPanel/Counter"));
        Assert.False(Play.Find("PanelLevelCompleted/Image/GeniusChestPanel/ButtonOpen").gameObject.activeSelf);
    }

    [Fact]
    public void SoundFollowsTheMusicAndSoundSettings()
    {
        Play.Start("scene");
        // With no Music preference the background music plays at volume 0; with Music set to 1 it
        // is 0.1.
        Assert.Equal(0f, GameObject.Find("BackgroundMusic").GetComponent<AudioSource>().volume);
        SoundController.Instance.PlaySound((int)Sounds.BonusReward);
        // With no Sound preference PlaySound leaves no "New Game Object"; with Sound on, the sound
        // plays on such an object at volume 0.5, and it is gone by 5.1 seconds.
        Assert.Null(GameObject.Find("New Game Object"));

        PlayerPrefs.SetInt("Music", 1);
        PlayerPrefs.SetInt("Sound", 1);
        Play.Load("scene");
        Assert.Equal(0.1f, GameObject.Find("BackgroundMusic").GetComponent<AudioSource>().volume);
        SoundController.Instance.PlaySound((int)Sounds.BonusReward);
        Assert.Equal(0.5f, GameObject.Find("New Game Object").GetComponent<AudioSource>().volume);
        Engine.Step(5.1f);
        Assert.Null(GameObject.Find("New Game Object"));
    }
}
