using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Game scene controller: the level in play and the rewards, buttons and popups that the chapter
/// panel, the chests and the ad front end reach through obj.
/// </summary>
public class GameController : MonoBehaviour
{
    public static GameController obj;

    public int CurrentLevel;
    public bool IsBossLevelType2;
    public int BossReward;
    public GameObject ChapterCompletedCoin;

    private void Awake()
    {
        obj = this;
    }

    private void Start()
    {
        CurrentLevel = PlayerPrefs.GetInt(ConstVariables.SelectedChapterName + "CurrentLevel");
    }

    /// <summary>
    /// The watch-video button shows only while a rewarded video is available.
    /// </summary>
    public void UpdateButtons(bool IsRewardedVideoAvailable)
    {
        GameObject.Find("Canvas").transform.Find("ButtonWatchVideo").gameObject.SetActive(IsRewardedVideoAvailable);
    }

    /// <summary>
    /// Gives the coins and lives of a failed boss level and plays it again.
    /// </summary>
    public void VideoFinishedForReplayBoss()
    {
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + (IsBossLevelType2 ? ConstVariables.BossLevel2FailVideoCoins : ConstVariables.BossLevelFailVideoCoins));
        PlayerPrefs.Save();
        ConstVariables.AddLife(IsBossLevelType2 ? ConstVariables.BossLevel2FailVideoLifes : ConstVariables.BossLevelFailVideoLifes);
        GameObject.Find("Canvas").transform.Find("PanelBossLevelFailed").gameObject.SetActive(false);
        SceneManager.LoadScene("scene");
    }

    /// <summary>
    /// Shows the earned-coins popup for a valid reward; the coins were already added by the caller.
    /// </summary>
    public void ShowEarnCoinPopup(bool IsRewardValid, bool AddExtra5Sec)
    {
        if (!IsRewardValid)
            return;
        Transform PanelEarnCoins = GameObject.Find("Canvas").transform.Find("PanelEarnCoins");
        PanelEarnCoins.Find("Image/TextDesc").GetComponent<Text>().text = string.Format(LanguageTexts.PanelEarnCoins_Image_TextDesc, ConstVariables.FreeRewardedVideoCoins);
        PanelEarnCoins.gameObject.SetActive(true);
    }

    /// <summary>
    /// Puts one coin, a copy of the coin template, on the canvas at the given position.
    /// </summary>
    public void CreateChapterCompletedCoins(Vector3 Pos)
    {
        GameObject Coin = Instantiate(ChapterCompletedCoin, GameObject.Find("Canvas").transform);
        Coin.GetComponent<RectTransform>().anchoredPosition = Pos;
        Coin.SetActive(true);
    }
}
