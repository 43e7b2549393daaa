/*
 * Drives one pack entry in the home screen list. Setup decides whether the entry is shown, sets
 * the lock overlay and download button, and writes progress from the PlayerPrefs key PackName +
 * "CurrentLevel" and a level count. ButtonPlay compares that level against NumberOfLevels to load
 * the game scene, report no more levels, or offer lives. ButtonLock registers this button with
 * FireBaseHolder.instance, which later calls DownloadFailed or DownloadFinished. NumberOfLevels is
 * only filled by Setup or DownloadFinished, so one of them must run before ButtonPlay.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PackButton : MonoBehaviour
{
    public string PackName;
    public string DisplayName;
    public int MyIndex;
    private int NumberOfLevels;

    public void Setup()
    {
        // Past the last date the Christmas entry is hidden, and returning here leaves
        // NumberOfLevels at 0.
        if (PackName == "CHRISTMAS" && DateTime.Today > ConstVariables.ChristmasPackLastDate)
        {
            gameObject.SetActive(false);
            return;
        }
        // Seeds the level at 1 on first run, so a new pack shows "Progress - 1/N" and ButtonPlay
        // starts comparing from 1.
        if (!PlayerPrefs.HasKey(PackName + "CurrentLevel"))
        {
            PlayerPrefs.SetInt(PackName + "CurrentLevel", 1);
            PlayerPrefs.Save();
        }
        // The lock overlay is switched on by default; the later check may turn it off again.
        Transform LockTF = transform.Find("Lock");
        if (LockTF != null)
        {
            LockTF.gameObject.SetActive(true);
        }
        // Once "IntroPackCleared" exists, the overlay's visibility follows
        // ConstVariables.IsIntroPackFinished directly.
        if (PlayerPrefs.HasKey("IntroPackCleared"))
        {
            if (LockTF != null)
                LockTF.gameObject.SetActive(ConstVariables.IsIntroPackFinished);
        }

        transform.Find("Title").GetComponent<Text>().text = DisplayName;

        //If pack is default kind ie it loads from its resource file and not from storage
        if (PackName == "INTRO" || PackName == "EMOJIS" || PackName == "Icons" || PackName == "PICTOGRAMS" || PackName == "PICTURES" || PackName == "CHRISTMAS")
        {
            // Built-in packs count every asset under Resources/Maps/PackName as one level.
            NumberOfLevels = Resources.LoadAll("Maps/" + PackName).Length;
            transform.Find("Progress").GetComponent<Text>().text = "Progress - " + PlayerPrefs.GetInt(PackName + "CurrentLevel") + "/" + NumberOfLevels;
            // One past the last level means finished: with 10 maps, a stored level of 11 replaces
            // the progress text.
            if (PlayerPrefs.GetInt(PackName + "CurrentLevel") > NumberOfLevels) { transform.Find("Progress").GetComponent<Text>().text = "You have cleared all levels"; }
        }
        else
        {
            //If pack is downloaded
            if (!PlayerPrefs.HasKey("PackDownloaded" + PackName))
            {
                // The "PackDownloaded" key is written by FireBaseHolder after unzipping. Without
                // it the download button shows and progress is blank, and NumberOfLevels stays 0.
                transform.Find("ButtonLock").gameObject.SetActive(true);
                transform.Find("Progress").GetComponent<Text>().text = string.Empty;
            }
            else
            {
                transform.Find("ButtonLock").gameObject.SetActive(false);

                // Downloaded packs count the .txt map files in the unzipped Maps folder.
                DirectoryInfo DI = new DirectoryInfo(ConstVariables.PackStoragePath + PackName + "/Maps");
                NumberOfLevels = DI.GetFiles("*.txt").Length;
                transform.Find("Progress").GetComponent<Text>().text = "Progress - " + PlayerPrefs.GetInt(PackName + "CurrentLevel") + "/" + NumberOfLevels;
                if (PlayerPrefs.GetInt(PackName + "CurrentLevel") > NumberOfLevels) { transform.Find("Progress").GetComponent<Text>().text = "You have cleared all levels"; }
            }
        }
    }

    public void ButtonPlay()
    {
        SoundController.Instance.PlaySound(0);
        // With NumberOfLevels still 0, any stored level of 1 or more lands in this branch.
        if (PlayerPrefs.GetInt(PackName + "CurrentLevel") > NumberOfLevels)
        {
            HomeScreenController.Instance.PanelNoMoreLevels.Find("Panel/Text").GetComponent<Text>().text = LanguageTexts.PanelNoMoreLevels_Panel_Text;
            HomeScreenController.Instance.PanelNoMoreLevels.gameObject.SetActive(true);
        }
        else if (ConstVariables.Lifes > 0)
        {
            // SelectedChapterName is set before AnalyticEvent because that method reads it into
            // the event string.
            ConstVariables.SelectedChapterName = PackName;
            AnalyticEvent(MyIndex);
            ConstVariables.IsDailyCalenderLevel = false;
            ConstVariables.TempVariableNumberOfLevels = NumberOfLevels;
            PlayerPrefs.SetString("LastPlayedPack", DisplayName);
            PlayerPrefs.Save();
            SceneManager.LoadScene("scene");
            // The banner is still hidden here, because LoadScene only switches scenes on the next
            // frame.
            AdvertiseController.Instance.HideBanner();
        }
        else
        {
            // With no lives left, the buy-life panel opens instead of the level.
            HomeScreenController.Instance.PanelBuyLife.Find("Panel/Title").GetComponent<Text>().text = LanguageTexts.PanelBuyLife_Panel_Title;
            HomeScreenController.Instance.PanelBuyLife.gameObject.SetActive(true);
        }
    }

    public void ButtonLock()
    {
        SoundController.Instance.PlaySound(0);
        // Clearing HomeScreenObject matters: DownloadLockedPack checks it first. With it null, the
        // download goes to DownloadPack and the callbacks come back to this button. The download
        // only starts later, from the panel shown below.
        FireBaseHolder.instance.Packname = PackName;
        FireBaseHolder.instance.ReturnObject = this;
        FireBaseHolder.instance.HomeScreenObject = null;
        HomeScreenController.Instance.PanelDownload.Find("Panel/Title").GetComponent<Text>().text = LanguageTexts.PanelDownloadPack_Panel_Title;
        HomeScreenController.Instance.PanelDownload.Find("Panel/Detail").GetComponent<Text>().text = LanguageTexts.PanelDownloadPack_Panel_Detail;
        print(DisplayName);
        HomeScreenController.Instance.PanelDownload.Find("Panel/Description").GetComponent<Text>().text = string.Format(LanguageTexts.PanelDownloadPack_Panel_Description, DisplayName);
        HomeScreenController.Instance.PanelDownload.gameObject.SetActive(true);
    }

    private void AnalyticEvent(int Index)
    {
        // Counts each pack index once. "OpenedPack"+Index marks it, and "PackOpened" holds how
        // many distinct packs have been opened.
        if (!PlayerPrefs.HasKey("OpenedPack" + Index))
        {
            PlayerPrefs.SetInt("OpenedPack" + Index, 1);
            int i = PlayerPrefs.GetInt("PackOpened", 0);
            PlayerPrefs.SetInt("PackOpened", ++i);
            PlayerPrefs.Save();
            string text = string.Empty;
            // The count becomes an ordinal prefix: 1 gives "1st", 3 gives "3rd", 5 gives "5th".
            if (i == 1)
                text = "1st";
            else if (i == 2)
                text = "2nd";
            else if (i == 3)
                text = "3rd";
            else
                text = i + "th";

            // Produces an event such as "2ndPackOpened:INTRO".
            FindObjectOfType<HomeScreenController>().AnalyticEvent(text + "PackOpened:" + ConstVariables.SelectedChapterName);
        }
    }

    public void DownloadFailed() //Called when download is failed
    {
        HomeScreenController.Instance.PanelDownloading.gameObject.SetActive(false);
        Handheld.Vibrate();
    }

    /// <summary>
    /// Recounts levels from the freshly unzipped Maps folder so ButtonPlay uses the new total.
    /// </summary>
    public void DownloadFinished() //Called when download is finished
    {
        HomeScreenController.Instance.PanelDownloading.gameObject.SetActive(false);
        Handheld.Vibrate();
        transform.Find("ButtonLock").gameObject.SetActive(false);
        DirectoryInfo DI = new DirectoryInfo(ConstVariables.PackStoragePath + PackName + "/Maps");
        NumberOfLevels = DI.GetFiles("*.txt").Length;
        transform.Find("Progress").GetComponent<Text>().text = "Progress - " + PlayerPrefs.GetInt(PackName + "CurrentLevel") + "/" + NumberOfLevels;
    }

    public void RemoveLock(float fillAmount)
    {
        // fillAmount runs from 0 to 1 and sets how much of the lock image is drawn.
        transform.Find("Lock").GetComponent<Image>().fillAmount = fillAmount;
    }

    public void HideLock()
    {
        transform.Find("Lock").gameObject.SetActive(false);
    }
}
