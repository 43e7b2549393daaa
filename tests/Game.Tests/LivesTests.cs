/*
 * Checks the ConstVariables life counter against the PlayerPrefs key GlobleLifes and the loss
 * timestamp kept by TimeDisplay. Also checks that the predefined-pack test is case-sensitive.
 */
using System;
using UnityEngine;
using Xunit;

public class LivesTests
{
    [Fact]
    public void HomeTakesSavedOrFullLivesAddLifeCapsRestoreFillsSpendStampsAndStopsAtZero()
    {
        // With no saved value the home scene starts lives at the cap; with 7 saved it takes 7.
        Play.Start("home");
        Assert.Equal(ConstVariables.CapOfLife, ConstVariables.Lifes);
        Play.Reset();
        PlayerPrefs.SetInt("GlobleLifes", 7);
        Play.Load("home");
        Assert.Equal(7, ConstVariables.Lifes);

        // 7 + 18 is clamped to CapOfLife in the saved value.
        ConstVariables.AddLife(18);
        Assert.Equal(ConstVariables.CapOfLife, PlayerPrefs.GetInt("GlobleLifes"));

        DateTime before = DateTime.Now;
        ConstVariables.SpendLife();
        Assert.Equal(ConstVariables.CapOfLife - 1, PlayerPrefs.GetInt("GlobleLifes"));
        Assert.True(UnityEngine.Object.FindObjectOfType<TimeDisplay>().lostLifeTimeStamp >= before);

        // Starting from CapOfLife - 1, subtracting the cap gives -1, so AddLife sets no floor at
        // zero.
        ConstVariables.AddLife(-ConstVariables.CapOfLife);
        Assert.Equal(-1, ConstVariables.Lifes);
        // With zero lives and cleared prefs, SpendLife writes neither the life count nor
        // DateOfExit.
        ConstVariables.Lifes = 0;
        PlayerPrefs.DeleteAll();
        ConstVariables.SpendLife();
        Assert.False(PlayerPrefs.HasKey("GlobleLifes"));
        Assert.False(PlayerPrefs.HasKey("DateOfExit"));

        ConstVariables.RestoreLifes();
        Assert.Equal(ConstVariables.CapOfLife, PlayerPrefs.GetInt("GlobleLifes"));
    }

    [Fact]
    public void OnlyTheNamedPacksArePredefinedAndCaseCounts()
    {
        ConstVariables.SelectedChapterName = "Icons";
        Assert.True(ConstVariables.IsPredefinedPack());
        ConstVariables.SelectedChapterName = "ICONS";
        Assert.False(ConstVariables.IsPredefinedPack());
    }
}
