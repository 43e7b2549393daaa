/// <summary>
/// Holds the game's fixed English interface strings as constants and static arrays, grouped by
/// panel-name prefixes. Constants are compile-time values copied into any code that reads them, so
/// changing one needs its callers rebuilt, while the static arrays are shared, mutable instances
/// read at runtime. Several entries carry a {0} placeholder and must be passed through a format
/// call with one argument before display. Multi-line texts use embedded newline characters rather
/// than relying on UI wrapping.
/// </summary>
public class LanguageTexts : UnityEngine.MonoBehaviour
{
    public const string TextCoinsCapital = "COINS";

    public const string MainScreen_TermsCondition = "Privacy Policy";
    /// <summary>
    /// This is a template where {0} takes the last played value, so formatting it with 12 reads
    /// "Last Played: 12".
    /// </summary>
    public const string MainScreen_ButtonPlay_LastPlayed = "Last Played: {0}";

    public const string PanelPack_Info = "Emojis provided by EmojiOne";

    public const string PanelStore_Panel_Title = "MORE COINS";

    public const string PanelStore_Panel_ButtonBuyCoin3_Discount = "11% FREE";
    public const string PanelStore_Panel_ButtonBuyCoin4_Discount = "22% FREE";
    public const string PanelStore_Panel_ButtonBuyCoin5_Discount = "30% FREE";
    public const string PanelStore_Panel_ButtonNoAds_Text = "Remove Ads";
    public const string PanelStore_Panel_ButtonRestorePurchase_Text = "Restore Purchase";

    public const string PanelDailyReward_Panel_Title = "DAILY REWARDS";
    /// <summary>
    /// There are seven labels, one per reward day, with index 0 as the first day, so day n maps to
    /// index n - 1.
    /// </summary>
    public static string[] PanelDailyReward_Panel_BaseContainer_User_Base_Text = new string[] { "Day1", "Day2", "Day3", "Day4", "Day5", "Day6", "Day7" };
    public const string PanelDailyReward_Panel_Text1 = "Don't forget to\nclaim your rewards\nfor 7 days!";

    public const string Lives_NewLifeTimerText = "FULL";

    public const string PanelDownloadPack_Panel_Title = "Download";
    public const string PanelDownloadPack_Panel_Description = "Download {0} Pack";
    public const string PanelDownloadPack_Panel_DescriptionForDailyCalendar = "Download next levels to play Daily Calendar";
    public const string PanelDownloadPack_Panel_Detail = "Downloaded pics will be cleared once you clear a Level";

    public const string PanelDownloadingPack_Panel_Title = "Downloading...";

    public const string PanelRateUs_Panel_Description = "Please support our game by rating us. It will help us work on future updates.";
    public const string PanelRateUs_Panel_ButtonSubmit_Text = "Rate Now";
    public const string PanelRateUs_Panel_YourRating = "Your Rating";

    public const string PanelYourRating_Panel_Title = "HAVING FUN?";
    public const string PanelYourRating_Panel_Description = "Your rating helps us making the best game possible!";
    public const string PanelYourRating_Panel_ButtonSubmit_Text = "Submit";

    public const string PanelWatchVideo_Panel_Text = "Free Coins!";
    public const string PanelWatchVideo_Panel_Back_WatchAdvertise = "Watch video to get free coins";

    public const string PanelBuyLife_Panel_Title = "LIFES";

    /// <summary>
    /// The embedded newlines split this into three display lines regardless of the text box width.
    /// </summary>
    public const string PanelNoMoreLevels_Panel_Text = "No More Levels\nleft, Please\ncheck for update";
    
    public const string PanelRewardedCoins_Panel_Title = "CONGRATS!";
    public const string PanelRewardedCoins_Panel_Text1 = "Send the game to yours\nand for every friend who starts\nplaying get free:";
    public const string PanelShareAndGetFreeCoin_Panel_Title = "SPREAD THE WORD!";
    public const string PanelShareAndGetFreeCoin_Panel_Text1 = "Each time you refer the game,\nyou are rewarded when your friend\ninstalls it! Start sharing, the reward\nincreases with each referral!";

    public const string PanelSettings_Panel_Title = "SETTINGS";
    public const string PanelSettings_Panel_ToggleMusic_Label = "MUSIC";
    public const string PanelSettings_Panel_ToggleSound_Label = "SOUND";

    public const string PanelWelcome_Panel_Title = "WELCOME";
    public const string PanelWelcome_Panel_Text1 = "Welcome to the game.\nYou get bonus coins.";

    public const string GameOverText = "No More Lives :(";
    public const string GameCompletedText = "Level Completed!";

    /// <summary>
    /// {0} is a letter count, so formatting with 3 yields "Swipe 3 letters".
    /// </summary>
    public const string WarningPop_Text = "Swipe {0} letters";

    /// <summary>
    /// The double newline leaves a blank line between the cost sentence and the tap prompt, and {0}
    /// takes the coin amount.
    /// </summary>
    public const string PanelLevelCompleted_Image_ScrollView_ButtonUnlock_Text = "You need {0} coins to see all missed words.\n\nTap to unlock.";

    public const string PanelChapterCompleted_Scorepanel_Text = "Tap Gift to get coin reward";
    /// <summary>
    /// {0} is the reward multiplier, so 2 gives "Watch video to 2x coins".
    /// </summary>
    public const string PanelChapterCompleted_Scorepanel_Text_2 = "Watch video to {0}x coins";

    public const string PanelBossLevelFailed_Image_Title = "OOPS!";
    public const string PanelBossLevelFailed_Image_Description = "Boss level <b>not cleared</b>";
    public const string PanelBossLevelFailed_Image_ButtonRewardedVideo_Title = "Retry with video";
    /// <summary>
    /// Of the four retry option texts starting here, three need one {0} argument and the speed text
    /// has none.
    /// </summary>
    public const string PanelBossLevelFailed_Image_ButtonRewardedVideo_TextCoin = "{0} COINS";
    public const string PanelBossLevelFailed_Image_ButtonRewardedVideo_TextLife = "{0} LIVES";
    public const string PanelBossLevelFailed_Image_ButtonRewardedVideo_TextSpeed = "SLOW SPEED";
    /// <summary>
    /// Formatting with 50 yields "50%", because the percent sign outside the braces is literal
    /// text, not a format specifier.
    /// </summary>
    public const string PanelBossLevelFailed_Image_ButtonRewardedVideo_TextPerc = "{0}%";

    public const string PanelMissedWords_Image_Title = "Missed Words";

    public const string PanelNotification_Image_TextTitle = "NOTIFICATION";
    public const string PanelNotification_Image_TextDesc = "Enable Notification and get";
    /// <summary>
    /// The number is part of the literal text rather than a {0} slot, so the shown amount changes
    /// only by editing this string.
    /// </summary>
    public const string PanelNotification_Image_TextCoins = "200 Coins";

    public const string PanelFollowUs_Image_TextTitle = "FOLLOW US";
    public const string PanelFollowUs_Image_Description = "Follow us and get free coins";

    public const string PanelTutHowToPlay_ButtonSkip_Text = "SKIP";

    public const string PanelEarnCoins_Image_TextTitle = "CONGRATULATIONS!";
    public const string PanelEarnCoins_Image_TextDesc = "You have earned {0} coins\n";
    public const string PanelEarnCoins_Image_ButtonCollect_Text = "Collect";

    public const string PanelHiTherePop_Image_Title = "HI THERE!";
    public const string PanelHiTherePop_Image_Text1 = "We make a living from this game.\nPlease support us &\nget 600 coins at a discount!";
    public const string PanelHiTherePop_Image_ButtonRemoveAds_Text = "Get 600 Coins";

    /// <summary>
    /// These are five tab labels whose array order is their index order, so index 2 is "Home".
    /// </summary>
    public static string[] TabNames = new string[] { "Store", "Boosters", "Home", "Packs", "Daily Challenges" };

    public const string PopFreezePowerUnlocked_Text = "Congratulations!\nYou unlocked freeze power.";
    public const string PopReversePowerUnlocked_Text = "Congratulations!\nYou unlocked reverse power.";

    /// <summary>
    /// GetLanguageText.Start reads this through its Index, so valid indexes are 0 to 3; index 2
    /// returns the hint power text, and any other value throws IndexOutOfRangeException.
    /// </summary>
    public static string[] StringArrayBasedOnLanguage = new string[] { "Frozen power: Stop pics for sometime!",
    "Reverse power: Push pics to the top!",
    "Hint power: Reveal a letter.",
    "Shuffle power: Shuffle letters in circle."};
}
