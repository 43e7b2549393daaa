/*
 * Exercises the home scene's pack buttons and FireBaseHolder's downloads against a local bucket
 * folder. Bucket builds zips under the test root, and Play.Reset points STORAGE_BUCKET_FOLDER at
 * that folder. Downloads finish only after real time passes. So the tests first wait for the
 * holder's private storage field to be set, then poll with Play.Until until PanelDownloadingPack
 * goes inactive, which marks the end. Level progress is read from PlayerPrefs keys named pack +
 * CurrentLevel, set against the number of level files in each pack folder.
 */
using System.IO;
using System.IO.Compression;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PacksTests
{
    private static PackButton Pack(string name)
    {
        return Play.Find("Packs/" + name).GetComponent<PackButton>();
    }

    private static void StartHome()
    {
        // Each pack gets three level files, and so three levels, before the scene loads.
        Play.Reset();
        foreach (string pack in new[] { "INTRO", "EMOJIS" })
            for (int i = 1; i <= 3; i++)
                Play.File("Data/Resources/Maps/" + pack + "/" + i + ".txt");
        Play.Load("home");
    }

    /// <summary>Puts a zip of the given files into the bucket folder.</summary>
    private static void Bucket(string name, params string[] files)
    {
        // Files go under zip/ and the whole folder is zipped, so entry paths start at the pack
        // name, e.g. ANIMALS/Maps/1.txt.
        foreach (string file in files)
            Play.File("zip/" + file);
        Directory.CreateDirectory(Path.Combine(Play.Root, "Bucket"));
        ZipFile.CreateFromDirectory(Path.Combine(Play.Root, "zip"), Path.Combine(Play.Root, "Bucket", name + ".zip"));
    }

    private static void WaitForStorage()
    {
        // Waits until the holder's private storage field is non-null, so downloads start only
        // after it is set up. Play.Until fails the test after 500 frames.
        FieldInfo storage = typeof(FireBaseHolder).GetField("storage", BindingFlags.Instance | BindingFlags.NonPublic);
        Play.Until(() => storage.GetValue(FireBaseHolder.instance) != null);
    }

    [Fact]
    public void SetupShowsProgressHidesChristmasAndLocksPacksNotDownloaded()
    {
        Play.Reset();
        // A saved level of 4 is past EMOJIS' three files, so that pack counts as cleared. INTRO
        // has no saved level and shows level 1 of its 1 file.
        PlayerPrefs.SetInt("EMOJISCurrentLevel", 4);
        for (int i = 1; i <= 3; i++)
            Play.File("Data/Resources/Maps/EMOJIS/" + i + ".txt");
        Play.File("Data/Resources/Maps/INTRO/1.txt");
        Play.Load("home");
        Assert.Equal("Progress - 1/1", Play.Text("Packs/INTRO/Progress"));
        Assert.Equal("You have cleared all levels", Play.Text("Packs/EMOJIS/Progress"));
        Assert.Equal("INTRO", Play.Text("Packs/INTRO/Title"));
        Assert.False(Play.Find("Packs/CHRISTMAS").gameObject.activeSelf);
        // ANIMALS has no local files, so it shows its lock and an empty progress text, and its
        // saved level is set to 1.
        Assert.True(Play.Find("Packs/ANIMALS/ButtonLock").gameObject.activeSelf);
        Assert.Equal("", Play.Text("Packs/ANIMALS/Progress"));
        Assert.Equal(1, PlayerPrefs.GetInt("ANIMALSCurrentLevel"));

        // RemoveLock sets the lock image's fill amount straight to its argument.
        Pack("INTRO").RemoveLock(0.25f);
        Assert.Equal(0.25f, Play.Find("Packs/INTRO/Lock").GetComponent<UnityEngine.UI.Image>().fillAmount);
        Pack("INTRO").HideLock();
        Assert.False(Play.Find("Packs/INTRO/Lock").gameObject.activeSelf);
    }

    [Fact]
    public void PlayWithLivesLoadsTheGameAndCountsEachPackOnce()
    {
        StartHome();
        // Captures console output to count the pack-opened lines, then restores standard output
        // afterwards.
        StringWriter log = new StringWriter();
        System.Console.SetOut(log);
        Pack("INTRO").ButtonPlay();
        Pack("INTRO").ButtonPlay();
        Pack("EMOJIS").ButtonPlay();
        System.Console.SetOut(new StreamWriter(System.Console.OpenStandardOutput()) { AutoFlush = true });
        // Two matches, not three: a second click on INTRO adds no line, and each new pack gets the
        // next ordinal, 1st then 2nd.
        Assert.Equal(2, log.ToString().Split("PackOpened:").Length - 1);
        Assert.Contains("1stPackOpened:INTRO", log.ToString());
        Assert.Contains("2ndPackOpened:EMOJIS", log.ToString());
        Assert.Equal("EMOJIS", PlayerPrefs.GetString("LastPlayedPack"));
        // The level count handed to the game is the three files that EMOJIS has.
        Assert.Equal(3, ConstVariables.TempVariableNumberOfLevels);
        // The switch to the game scene shows up only after a frame step.
        Engine.Step(Engine.FrameTime);
        Assert.Equal("scene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PlayWithoutLivesOffersLivesAndAClearedPackHasNoMoreLevels()
    {
        StartHome();
        // With no lives, the buy-life panel opens instead of the game.
        ConstVariables.Lifes = 0;
        Pack("INTRO").ButtonPlay();
        Assert.True(Play.Find("PanelBuyLife").gameObject.activeSelf);
        Assert.Equal("LIFES", Play.Text("PanelBuyLife/Panel/Title"));

        ConstVariables.Lifes = 1;
        // Level 4 of a three-level pack opens the no-more-levels panel; a frame later the scene is
        // still home.
        PlayerPrefs.SetInt("EMOJISCurrentLevel", 4);
        Pack("EMOJIS").ButtonPlay();
        Assert.True(Play.Find("PanelNoMoreLevels").gameObject.activeSelf);
        Assert.Equal(LanguageTexts.PanelNoMoreLevels_Panel_Text, Play.Text("PanelNoMoreLevels/Panel/Text"));
        Engine.Step(Engine.FrameTime);
        Assert.Equal("home", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LockedPackDownloadsFromTheBucketAndAMissingOneFails()
    {
        StartHome();
        Bucket("ANIMALS", "ANIMALS/Maps/1.txt", "ANIMALS/Maps/2.txt");
        WaitForStorage();
        Pack("ANIMALS").ButtonLock();
        Assert.Equal("Download ANIMALS Pack", Play.Text("PanelDownloadPack/Panel/Description"));
        Assert.True(Play.Find("PanelDownloadPack").gameObject.activeSelf);
        // Set active by hand so that its going inactive marks the end of the download.
        Play.Find("PanelDownloadingPack").gameObject.SetActive(true);

        FireBaseHolder.instance.DownloadLockedPack();
        Play.Until(() => !Play.Find("PanelDownloadingPack").gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("PackDownloadedANIMALS"));
        // The zip is extracted under PackStoragePath, and no Packs.zip is left in the save folder.
        Assert.True(File.Exists(ConstVariables.PackStoragePath + "ANIMALS/Maps/2.txt"));
        Assert.False(File.Exists(Path.Combine(Play.Root, "Save/Packs.zip")));
        // Progress now counts the two downloaded maps.
        Assert.Equal("Progress - 1/2", Play.Text("Packs/ANIMALS/Progress"));
        Assert.False(Play.Find("Packs/ANIMALS/ButtonLock").gameObject.activeSelf);

        // The bucket holds no MISSING zip: the panel still closes, but no downloaded flag is
        // saved.
        FireBaseHolder.instance.Packname = "MISSING";
        Play.Find("PanelDownloadingPack").gameObject.SetActive(true);
        FireBaseHolder.instance.DownloadLockedPack();
        Play.Until(() => !Play.Find("PanelDownloadingPack").gameObject.activeSelf);
        Assert.False(PlayerPrefs.HasKey("PackDownloadedMISSING"));
    }

    [Fact]
    public void DailyDownloadMovesItsFolderToDailyAndStartsTheDailyLevel()
    {
        StartHome();
        Bucket("TestPack", "TestPack/Calendar/1.txt");
        WaitForStorage();
        // Packname is left as the scene sets it. The test expects this download to fetch the
        // TestPack zip, move its Calendar folder to Save/Daily and load the game scene as a daily
        // level.
        FireBaseHolder.instance.DownloadLockedPack();
        Play.Until(() => SceneManager.GetActiveScene().name == "scene");
        Assert.True(File.Exists(Path.Combine(Play.Root, "Save/Daily/1.txt")));
        Assert.False(Directory.Exists(Path.Combine(Play.Root, "Save/TestPack")));
        Assert.True(ConstVariables.IsDailyCalenderLevel);
    }

    [Fact]
    public void DailyDownloadMissingFromTheBucketFails()
    {
        StartHome();
        WaitForStorage();
        Play.Find("PanelDownloadingPack").gameObject.SetActive(true);
        // The bucket holds no zip, so the panel closes and the scene stays home.
        FireBaseHolder.instance.DownloadLockedPack();
        Play.Until(() => !Play.Find("PanelDownloadingPack").gameObject.activeSelf);
        Assert.Equal("home", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void DeleteLevelTillNowDeletesThePlayedLevelsOnly()
    {
        Play.Start("home");
        // Level folders are written where PackStoragePath + Icons/Words resolves under the test
        // root.
        for (int i = 1; i <= 3; i++)
            Play.File("Save/Packs/Icons/Words/" + i + "/1.txt");
        // Folders 1 and 2, up to and including the argument, are deleted; folder 3 is kept.
        FireBaseHolder.instance.DeleteLevelTillNow(2);
        Assert.False(Directory.Exists(ConstVariables.PackStoragePath + "Icons/Words/1"));
        Assert.False(Directory.Exists(ConstVariables.PackStoragePath + "Icons/Words/2"));
        Assert.True(Directory.Exists(ConstVariables.PackStoragePath + "Icons/Words/3"));
    }
}
