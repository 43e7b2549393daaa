/*
 * Runs the chapter-completed panel. ShowChapterCompleted caches the child RectTransforms, sets the
 * score text and starts StartAnimation, which slides the head, title and gift icon into place and
 * tweens the saved crown counter. OpenGift then starts CreateCoins, which spawns coins, fades the
 * gift, runs CoinsIncrement to add coins to PlayerPrefs, slides in the share and next buttons, and
 * may offer a rewarded video. The Update* methods are iTween callbacks that write the tweened
 * values back. They rely on the cached fields, so ShowChapterCompleted must run before any of
 * them.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ChapterCompleted : MonoBehaviour {

    RectTransform RectHead;
    RectTransform RectTitle;
    RectTransform RectGiftIcon;
    RectTransform RectButtonShare;
    RectTransform RectButtonNext;
    Text TextCrownChestCounter;

    /// <summary>
    /// Number of crowns added to the saved chest counter by the tween in StartAnimation.
    /// </summary>
    public int CrownToIncrease;

    void Start()
    {
        // Opens the panel with no missed words, so the missed-words button stays hidden.
        ShowChapterCompleted(0);
    }

    public void OpenGift()
    {
        // Removing the Button component stops a second tap from starting another coin run.
        Destroy(transform.Find("Scorepanel/GiftIcon").GetComponent<Button>());
        transform.Find("Scorepanel/Text").gameObject.SetActive(false);
        StartCoroutine(CreateCoins());
    }

    /// <summary>
    /// Each loop step spawns one coin and lowers the gift alpha by 1/Coins. With 10 coins the alpha
    /// goes 0.9, 0.8 and on down to about 0 on the last coin, and the spawns are spread over the
    /// configured total time.
    /// </summary>
    IEnumerator CreateCoins()
    {
        // CoinsIncrement reads BossReward, so it must be set before that coroutine starts.
        GameController.obj.BossReward = 200;
        int Coins = ConstVariables.CoinsToInstantiateOnChapterCompleted;
        Vector3 Pos = GetComponent<RectTransform>().anchoredPosition;
        float WaitTime = ConstVariables.TotalTimeToInstantiateCoinsInChapterCompleted / Coins;
        float AlphaCut = 1.0f / Coins;
        float ActualAlpha = 1.0f;

        Image GiftImage = transform.Find("Scorepanel/GiftIcon").GetComponent<Image>();

        // Runs alongside the spawn loop, so the saved balance rises while the coins appear.
        StartCoroutine(CoinsIncrement());

        for (int i = 0; i < Coins; i++)
        {
            GameController.obj.CreateChapterCompletedCoins(Pos);
            ActualAlpha -= AlphaCut;
            GiftImage.color = new Color(1, 1, 1, ActualAlpha);
            yield return new WaitForSeconds(WaitTime);
        }

        yield return new WaitForSeconds(0.5f);

        // Slide-in pattern: the laid-out position becomes the target, the button jumps to a fixed
        // height with x = 0, and iTween moves it back through UpdateRectButtonShare.
        Vector2 TargetPos = RectButtonShare.anchoredPosition;
        RectButtonShare.anchoredPosition = new Vector2(0, 2600);
        RectButtonShare.gameObject.SetActive(true);
        iTween.ValueTo(RectButtonShare.gameObject, iTween.Hash("from", RectButtonShare.anchoredPosition, "to", TargetPos, "time", .5f, "easetype", iTween.EaseType.linear, "onupdatetarget", gameObject, "onupdate", "UpdateRectButtonShare"));

        yield return new WaitForSeconds(0.5f);

        TargetPos = RectButtonNext.anchoredPosition;
        RectButtonNext.anchoredPosition = new Vector2(0, 2210);
        RectButtonNext.gameObject.SetActive(true);
        iTween.ValueTo(RectButtonNext.gameObject, iTween.Hash("from", RectButtonNext.anchoredPosition, "to", TargetPos, "time", .5f, "easetype", iTween.EaseType.linear, "onupdatetarget", gameObject, "onupdate", "UpdateRectButtonNext"));

        yield return new WaitForSeconds(0.5f);
        print(transform.Find("Scorepanel/Text").GetComponent<Text>().text);
        print(LanguageTexts.PanelChapterCompleted_Scorepanel_Text);
        // The text keeps the string set in ShowChapterCompleted only until the offer below
        // replaces it, so the video is offered at most once per showing, and only when ad 3 is
        // cached.
        if (transform.Find("Scorepanel/Text").GetComponent<Text>().text == LanguageTexts.PanelChapterCompleted_Scorepanel_Text && AdvertiseController.Instance.IsCached(3))
        {
            yield return new WaitForSeconds(1f);
            transform.Find("Scorepanel/Text").GetComponent<Text>().text = string.Format(LanguageTexts.PanelChapterCompleted_Scorepanel_Text_2, ConstVariables.CoinMultiplierOnBossLevelCompleted);
            transform.Find("Scorepanel/Text").gameObject.SetActive(true);
            transform.Find("ButtonGetFreeCoin").gameObject.SetActive(true);
        }
    }

    public void ShowRewardedVideoToGetReward()
    {
        Destroy(transform.Find("ButtonGetFreeCoin").GetComponent<Button>());
        transform.Find("Scorepanel/Text").gameObject.SetActive(false);
        AdvertiseController.Instance.ShowAd(3);
    }

    /// <summary>
    /// Replays the coin effect on the free-coin button with a reward of 200 * 1.
    /// </summary>
    public void RewardedVideoFinished()
    {
        StartCoroutine(CreateCoins(1));
    }

    /// <summary>
    /// Works like the parameterless CreateCoins, but the reward is 200 * mul and the fading image
    /// is the free-coin button. It does not slide in buttons or offer another video.
    /// </summary>
    IEnumerator CreateCoins(int mul)
    {
        GameController.obj.BossReward = 200 * mul;
        int Coins = ConstVariables.CoinsToInstantiateOnChapterCompleted;
        Vector3 Pos = GetComponent<RectTransform>().anchoredPosition;
        float WaitTime = ConstVariables.TotalTimeToInstantiateCoinsInChapterCompleted / Coins;
        float AlphaCut = 1.0f / Coins;
        float ActualAlpha = 1.0f;

        Image GiftImage = transform.Find("ButtonGetFreeCoin").GetComponent<Image>();

        StartCoroutine(CoinsIncrement());

        for (int i = 0; i < Coins; i++)
        {
            GameController.obj.CreateChapterCompletedCoins(Pos);
            ActualAlpha -= AlphaCut;
            GiftImage.color = new Color(1, 1, 1, ActualAlpha);
            yield return new WaitForSeconds(WaitTime);
        }
    }

    /// <summary>
    /// Adds the reward in steps of 5 over about 1.5 s. With BossReward 200, WaitTime is 1.5 / 200 *
    /// 5 = 0.0375 s, which gives about 40 steps of 5, or 200 coins. Float rounding in TotalTime can
    /// add or drop a step. Every step is written to PlayerPrefs, and Save runs only once at the
    /// end.
    /// </summary>
    IEnumerator CoinsIncrement()
    {
        float TotalTime = 1.5f;
        float WaitTime = TotalTime / GameController.obj.BossReward * 5;

        // Reads the balance once at the start. Changes made to "Coins" elsewhere while this runs
        // are overwritten.
        int C = PlayerPrefs.GetInt("Coins");

        while (TotalTime > 0)
        {
            yield return new WaitForSeconds(WaitTime);
            C += 5;
            PlayerPrefs.SetInt("Coins", C);

            TotalTime -= WaitTime;
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// CountMissed above 0 shows the missed-words button with that count and its coin cost (count
    /// times CoinCostPerMissedWord). Zero or a negative count hides it.
    /// </summary>
    public void ShowChapterCompleted(int CountMissed)
    {
        if (CountMissed > 0)
        {
            transform.Find("ButtonShowMissedWords/Text").GetComponent<Text>().text = string.Format(ConstVariables.ChapterCompleteShowMissedWordButtonText, CountMissed, CountMissed * ConstVariables.CoinCostPerMissedWord);
            transform.Find("ButtonShowMissedWords").gameObject.SetActive(true);
        }
        else transform.Find("ButtonShowMissedWords").gameObject.SetActive(false);
        // CreateCoins compares against this text to decide on the video offer.
        transform.Find("Scorepanel/Text").GetComponent<Text>().text = LanguageTexts.PanelChapterCompleted_Scorepanel_Text;

        // These cached references are used by StartAnimation, CreateCoins and every Update*
        // callback.
        RectHead = transform.Find("Head").GetComponent<RectTransform>();
        RectTitle = transform.Find("Title").GetComponent<RectTransform>();
        RectGiftIcon = transform.Find("Scorepanel/GiftIcon").GetComponent<RectTransform>();
        RectButtonShare = transform.Find("ButtonShare").GetComponent<RectTransform>();
        RectButtonNext = transform.Find("ButtonNext").GetComponent<RectTransform>();
        TextCrownChestCounter = transform.Find("CrownChestPanel/Counter").GetComponent<Text>();

        gameObject.SetActive(true);
        // The object is activated before StartCoroutine, because Unity cannot start a coroutine on
        // an inactive object.
        StartCoroutine(StartAnimation());
    }

    /// <summary>
    /// Reveals the panel in a timed sequence: head, title, stars, gift icon, score text, then the
    /// crown chest counter. The delays are chosen so each slide (0.5 s) ends before the next
    /// begins.
    /// </summary>
    IEnumerator StartAnimation()
    {
        yield return new WaitForSeconds(0.5f);

        Vector2 TargetPos = RectHead.anchoredPosition;
        RectHead.anchoredPosition = new Vector2(0, 970);
        RectHead.gameObject.SetActive(true);
        iTween.ValueTo(RectHead.gameObject, iTween.Hash("from", RectHead.anchoredPosition, "to", TargetPos, "time", .5f, "easetype", iTween.EaseType.linear, "onupdatetarget", gameObject, "onupdate", "UpdateRectHead"));

        yield return new WaitForSeconds(0.5f);

        TargetPos = RectTitle.anchoredPosition;
        RectTitle.anchoredPosition = new Vector2(0, 795);
        RectTitle.gameObject.SetActive(true);
        iTween.ValueTo(RectTitle.gameObject, iTween.Hash("from", RectTitle.anchoredPosition, "to", TargetPos, "time", .5f, "easetype", iTween.EaseType.linear, "onupdatetarget", gameObject, "onupdate", "UpdateRectTitle"));

        yield return new WaitForSeconds(0.5f);

        transform.Find("Stars").gameObject.SetActive(true);

        yield return new WaitForSeconds(1.0f);

        TargetPos = RectGiftIcon.anchoredPosition;
        RectGiftIcon.anchoredPosition = new Vector2(0, 1500);
        RectGiftIcon.gameObject.SetActive(true);
        iTween.ValueTo(RectGiftIcon.gameObject, iTween.Hash("from", RectGiftIcon.anchoredPosition, "to", TargetPos, "time", .5f, "easetype", iTween.EaseType.linear, "onupdatetarget", gameObject, "onupdate", "UpdateRectGiftIcon"));

        yield return new WaitForSeconds(0.5f);

        transform.Find("Scorepanel/Text").gameObject.SetActive(true);
        RectGiftIcon.GetComponent<Animation>().Play();

        // Creates the counter key with 0 on first use, so the later reads and the tween start from
        // a stored value.
        if (!PlayerPrefs.HasKey("BossCrownChestCounter"))
        {
            PlayerPrefs.SetInt("BossCrownChestCounter", 0);
            PlayerPrefs.Save();
        }
        TextCrownChestCounter.text = string.Format("{0}/{1}", PlayerPrefs.GetInt("BossCrownChestCounter"), GameController.obj.IsBossLevelType2 ? ConstVariables.NumberOfCrownPerChestForBossType2 : ConstVariables.NumberOfCrownPerChest);
        transform.Find("CrownChestPanel/ButtonOpen").gameObject.SetActive(false);
        transform.Find("CrownChestPanel").gameObject.SetActive(true);

        // Tweens from the saved count to that count plus CrownToIncrease over 1 s.
        // UpdateTextCrownChestCounter saves every value, so the count persists even if the panel
        // closes early.
        iTween.ValueTo(TextCrownChestCounter.gameObject, iTween.Hash("from", PlayerPrefs.GetInt("BossCrownChestCounter"), "to", PlayerPrefs.GetInt("BossCrownChestCounter") + CrownToIncrease, "time", 1, "easetype", iTween.EaseType.linear, "onupdatetarget", gameObject, "onupdate", "UpdateTextCrownChestCounter"));

        // The 2 s wait lets the 1 s counter tween finish before the threshold check reads the
        // saved value.
        yield return new WaitForSeconds(2.0f);

        // Example: saved 4, CrownToIncrease 1, threshold 5. The tween ends at 5, 5 >= 5 passes,
        // and the open button appears with a sound. The threshold depends on IsBossLevelType2.
        if(PlayerPrefs.GetInt("BossCrownChestCounter") >= (GameController.obj.IsBossLevelType2 ? ConstVariables.NumberOfCrownPerChestForBossType2 : ConstVariables.NumberOfCrownPerChest))
        {
            transform.Find("CrownChestPanel/ButtonOpen").gameObject.SetActive(true);
            SoundController.Instance.PlaySound((int)Sounds.Wheel);
        }
    }

    /// <summary>
    /// The iTween onupdate callbacks below are found by name through the Hash strings in the tween
    /// calls. Renaming one stops its element from moving.
    /// </summary>
    public void UpdateRectHead(Vector2 Pos)
    {
        RectHead.anchoredPosition = Pos;
    }

    public void UpdateRectTitle(Vector2 Pos)
    {
        RectTitle.anchoredPosition = Pos;
    }

    public void UpdateRectGiftIcon(Vector2 Pos)
    {
        RectGiftIcon.anchoredPosition = Pos;
    }
    
    public void UpdateRectButtonShare(Vector2 Pos)
    {
        RectButtonShare.anchoredPosition = Pos;
    }
    
    public void UpdateRectButtonNext(Vector2 Pos)
    {
        RectButtonNext.anchoredPosition = Pos;
    }

    /// <summary>
    /// Shows the value against the current threshold and saves it as the new counter, so the
    /// display and PlayerPrefs stay in step during the tween.
    /// </summary>
    public void UpdateTextCrownChestCounter(int Value)
    {
        TextCrownChestCounter.text = string.Format("{0}/{1}", Value, GameController.obj.IsBossLevelType2 ? ConstVariables.NumberOfCrownPerChestForBossType2 : ConstVariables.NumberOfCrownPerChest);

        PlayerPrefs.SetInt("BossCrownChestCounter", Value);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Resets the crown chest reward window to its unopened state before showing it. Collect is
    /// hidden, Open is shown, and the coin and both power rows are hidden with their reward text
    /// set to "- 0".
    /// </summary>
    public void INPUT_OpenCrownChestWindow()
    {
        Transform CrownChestWindow = GameObject.Find("Canvas").transform.Find("PanelBossCrownChestReward");

        CrownChestWindow.Find("ButtonCollect").gameObject.SetActive(false);
        CrownChestWindow.Find("ButtonOpen").gameObject.SetActive(true);

        CrownChestWindow.Find("Coin").gameObject.SetActive(false);
        CrownChestWindow.Find("Coin/Reward").GetComponent<Text>().text = "- 0";

        CrownChestWindow.Find("Power1").gameObject.SetActive(false);
        CrownChestWindow.Find("Power1/Reward").GetComponent<Text>().text = "- 0";

        CrownChestWindow.Find("Power2").gameObject.SetActive(false);
        CrownChestWindow.Find("Power2/Reward").GetComponent<Text>().text = "- 0";

        CrownChestWindow.gameObject.SetActive(true);
    }
}
