using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Home screen controller: its panels, the pack list, the earned-coins popup and the end of the
/// daily calendar download.
/// </summary>
public class HomeScreenController : MonoBehaviour
{
    public static HomeScreenController Instance;

    public Transform PanelNoMoreLevels, PanelBuyLife, PanelDownload, PanelDownloading;

    /// <summary>
    /// Finds the panels and takes the saved lives; a first start has full lives.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        ConstVariables.Lifes = PlayerPrefs.GetInt("GlobleLifes", ConstVariables.CapOfLife);
        Transform Canvas = GameObject.Find("Canvas").transform;
        PanelNoMoreLevels = Canvas.Find("PanelNoMoreLevels");
        PanelBuyLife = Canvas.Find("PanelBuyLife");
        PanelDownload = Canvas.Find("PanelDownloadPack");
        PanelDownloading = Canvas.Find("PanelDownloadingPack");
    }

    /// <summary>
    /// Fills in every pack button when the home screen opens.
    /// </summary>
    private void Start()
    {
        Transform Packs = GameObject.Find("Canvas").transform.Find("Packs");
        for (int i = 0; i < Packs.childCount; i++)
            Packs.GetChild(i).GetComponent<PackButton>().Setup();
    }

    /// <summary>
    /// Adds the rewarded video's coins, which no other code adds on the home screen, and shows the
    /// popup.
    /// </summary>
    public void ShowEarnCoinPopup()
    {
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + ConstVariables.FreeRewardedVideoCoins);
        PlayerPrefs.Save();
        Transform PanelEarnCoins = GameObject.Find("Canvas").transform.Find("PanelEarnCoins");
        PanelEarnCoins.Find("Image/TextDesc").GetComponent<Text>().text = string.Format(LanguageTexts.PanelEarnCoins_Image_TextDesc, ConstVariables.FreeRewardedVideoCoins);
        PanelEarnCoins.gameObject.SetActive(true);
    }

    public void AnalyticEvent(string EventName)
    {
        Debug.Log("Analytics event: " + EventName);
    }

    public void DownloadFailed()
    {
        PanelDownloading.gameObject.SetActive(false);
        Handheld.Vibrate();
    }

    /// <summary>
    /// Starts the daily calendar level once its pictures are downloaded.
    /// </summary>
    public void DownloadFinished()
    {
        PanelDownloading.gameObject.SetActive(false);
        Handheld.Vibrate();
        ConstVariables.IsDailyCalenderLevel = true;
        SceneManager.LoadScene("scene");
        AdvertiseController.Instance.HideBanner();
    }
}
