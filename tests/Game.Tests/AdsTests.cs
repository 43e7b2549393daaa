/*
 * Tests that drive the game through Play and AdvertiseController.Instance: that ad types 1 to 3
 * start cached, empty when shown and refill with CacheAd, that the AdRemoved preference leaves
 * only type 3 and no banner, and where a type 3 video pays out: in a level, on the home screen and
 * on a failed boss level, which is then loaded again.
 */
using Tapdaq;
using UnityEngine;
using Xunit;

public class AdsTests
{
    [Fact]
    public void AdsLoadOnceConfiguredAndAdRemovedKeepsOnlyTheRewardedVideo()
    {
        Play.Reset();
        Assert.Equal("Advertisement", AdvertiseController.Instance.name);
        Play.Load("home");
        for (int type = 1; type <= 3; type++)
        {
            Assert.True(AdvertiseController.Instance.IsCached(type));
            AdvertiseController.Instance.ShowAd(type);
            Assert.False(AdvertiseController.Instance.IsCached(type));
            AdvertiseController.Instance.CacheAd(type);
            Assert.True(AdvertiseController.Instance.IsCached(type));
        }
        // Only types 1 to 3 take part; type 4 is never cached.
        Assert.False(AdvertiseController.Instance.IsCached(4));

        Play.Reset();
        // Set after Reset and before Load, so the preference is already there when home is built.
        PlayerPrefs.SetInt("AdRemoved", 1);
        Play.Load("home");
        Assert.True(AdvertiseController.Instance.IsCached(3));
        Assert.False(AdvertiseController.Instance.IsCached(1) || AdvertiseController.Instance.IsCached(2) || AdManager.IsBannerReady());
        AdvertiseController.Instance.ShowBanner();
        Assert.False(AdManager.IsBannerReady());
    }

    [Fact]
    public void RewardedVideoInPlayAddsFifteenCoinsAndShowsThePopup()
    {
        Play.Start("home");
        Play.Load("scene");
        Assert.True(Play.Find("ButtonWatchVideo").gameObject.activeSelf);
        AdvertiseController.Instance.ShowAd(3);
        // Asserted as an absolute 15, so the test counts on Play.Start beginning with no coins.
        Assert.Equal(15, PlayerPrefs.GetInt("Coins"));
        Assert.True(Play.Find("PanelEarnCoins").gameObject.activeSelf);
        Assert.Equal("You have earned 15 coins\n", Play.Text("PanelEarnCoins/Image/TextDesc"));
    }

    [Fact]
    public void RewardedVideoOnTheHomeScreenAddsItsCoinsThere()
    {
        Play.Start("home");
        AdvertiseController.Instance.ShowAd(3);
        Assert.Equal(15, PlayerPrefs.GetInt("Coins"));
        Assert.True(Play.Find("PanelEarnCoins").gameObject.activeSelf);
    }

    [Fact]
    public void RewardedVideoOnAFailedBossLevelReplaysItWithItsCoinsAndLives()
    {
        Play.Start("scene");
        // Kept to show after a frame that GameController.obj is a new instance, so the scene was
        // built again.
        GameController failed = GameController.obj;
        failed.IsBossLevelType2 = true;
        Play.Find("PanelBossLevelFailed").gameObject.SetActive(true);
        AdvertiseController.Instance.ShowAd(3);
        Assert.Equal(ConstVariables.BossLevel2FailVideoCoins, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(ConstVariables.BossLevel2FailVideoLifes, PlayerPrefs.GetInt("GlobleLifes"));
        Assert.False(Play.Find("PanelBossLevelFailed").gameObject.activeSelf);
        // One frame lets the reload run, since Engine loads a pending scene only at the end of a
        // frame.
        Engine.Step(Engine.FrameTime);
        Assert.NotSame(failed, GameController.obj);
        Assert.Equal("scene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }
}
