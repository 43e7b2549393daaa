/*
 * Wraps the Tapdaq AdManager for the whole game in one persistent object, reached through Instance
 * or found in the scene. Tapdaq reports its state through the static TDCallbacks events. The
 * handlers subscribed in OnEnable react to those events by loading ads once the config arrives, by
 * switching the rewarded-video buttons in the game scene, and by paying out rewarded videos to
 * whichever panel is open. Callers use integer ad-type codes (1 interstitial, 2 video, 3 rewarded)
 * with IsCached, CacheAd and ShowAd. The "AdRemoved" preference gates interstitials, videos and
 * banners, but never rewarded videos.
 */
using Tapdaq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AdvertiseController : MonoBehaviour
{
    private static bool created;
    private static AdvertiseController _instance = null;

    private string AdTag = "main_menu";

    public static AdvertiseController Instance
    {
        get
        {
            // If _instance hasn't been set yet, we grab it from the scene!
            // This will only happen the first time this reference is used.
            if (_instance == null)
            {
                // Prefers an instance already placed in a scene. A new "Advertisement" object is
                // built only when none exists, and its own Awake then runs.
                _instance = FindObjectOfType(typeof(AdvertiseController)) as AdvertiseController;
                if (_instance == null)
                {
                    _instance = new GameObject("Advertisement").AddComponent<AdvertiseController>();
                }

            }
            return _instance;
        }

    }
    // Use this for initialization
    void Awake()
    {
        // The static flag keeps the first instance alive across scene loads. Any later copy, such
        // as one placed in the next scene, is destroyed, so there is one ad controller.
        if (!created)
        {
            DontDestroyOnLoad(this.gameObject);
            created = true;
        }
        else
        {
            Destroy(this.gameObject);
        }
        AdManager.Init();
    }

    void OnEnable()
    {
        // TDCallbacks events are static and keep references to their handlers. Each += here is
        // matched by a -= in OnDisable, so a disabled or destroyed controller stops receiving
        // callbacks.
        TDCallbacks.TapdaqConfigLoaded += OnTapdaqConfigLoaded;
        TDCallbacks.TapdaqConfigFailedToLoad += OnTapdaqConfigFailToLoad;
        TDCallbacks.AdAvailable += OnAdAvailable;
        TDCallbacks.AdError += OnAdError;
        TDCallbacks.AdClosed += OnAdClosed;
        TDCallbacks.RewardVideoValidated += OnRewardVideoValidated;
    }

    void OnDisable()
    {
        TDCallbacks.TapdaqConfigLoaded -= OnTapdaqConfigLoaded;
        TDCallbacks.TapdaqConfigFailedToLoad -= OnTapdaqConfigFailToLoad;
        TDCallbacks.AdAvailable -= OnAdAvailable;
        TDCallbacks.AdError -= OnAdError;
        TDCallbacks.AdClosed -= OnAdClosed;
        TDCallbacks.RewardVideoValidated -= OnRewardVideoValidated;
    }

    void OnTapdaqConfigLoaded()
    {
        print("Tapdaq Ready to use");
        // GetInt returns 0 when the key has never been set, so ads load by default until
        // "AdRemoved" is stored as something other than 0.
        if (PlayerPrefs.GetInt("AdRemoved",0)==0)
        {
            //Load Interstitial with tag
            AdManager.LoadInterstitialWithTag(AdTag);
            //Load Video with tag
            AdManager.LoadVideoWithTag(AdTag);
            //Request Banner
            AdManager.RequestBanner(TDMBannerSize.TDMBannerStandard);
        }
        
        //Load Rewarded Video
        AdManager.LoadRewardedVideo(AdTag);
    }

    void OnTapdaqConfigFailToLoad(TDAdError error)
    {
        print("Tapdaq failed to initialise:\t" + error.message);
    }

    void OnAdAvailable(TDAdEvent e)
    {
        print("Tapdaq Ad Loaded of type :\t" + e.adType);
        // Only rewarded ads affect the UI, and only in the scene named "scene". There
        // GameController.obj exists, and its buttons are enabled on load and disabled on error.
        if (e.adType == "REWARD_AD")
        {
            if (SceneManager.GetActiveScene().name == "scene")
            {
                GameController.obj.UpdateButtons(true);
            }
        }
    }

    void OnAdError(TDAdEvent e)
    {
        print("Tapdaq Ad Error on Load of type :\t" + e.adType);
        if (e.adType == "REWARD_AD")
        {
            if (SceneManager.GetActiveScene().name == "scene")
            {
                GameController.obj.UpdateButtons(false);
            }
        }
    }

    void OnAdClosed(TDAdEvent e)
    {
        print("Tapdaq Ad closed of type :\t" + e.adType);
        
    }

    void OnRewardVideoValidated(TDVideoReward videoReward)
    {        
        print("Tapdaq rewarded video Ad validation :\t" + videoReward.RewardValid);
        // This stays true in every case except the boss-failed replay branch. It is then passed to
        // ShowEarnCoinPopup below.
        bool AddExtra5Sec = true;
        if (videoReward.RewardValid)
        {
            // A valid reward goes to exactly one target: the home popup, the chapter-completed
            // panel, the boss replay, or plain coins. The panels are looked up by name under
            // "Canvas", so they must keep those names.
            if (SceneManager.GetActiveScene().name == "home")
            {

                HomeScreenController.Instance.ShowEarnCoinPopup();
            }
            else
            {
                
                //If chapter complete popup is open
                if (GameObject.Find("Canvas").transform.Find("PanelChapterCompleted").gameObject.activeInHierarchy)
                {                
                    
                    GameObject.Find("Canvas").transform.Find("PanelChapterCompleted").GetComponent<ChapterCompleted>().RewardedVideoFinished();
                }
                //If level boss failed is open
                else if (GameObject.Find("Canvas").transform.Find("PanelBossLevelFailed").gameObject.activeInHierarchy)
                {
                    AddExtra5Sec = false;
                    GameController.obj.VideoFinishedForReplayBoss();
                }
                //If it is normal game
                else
                {
                    PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + ConstVariables.FreeRewardedVideoCoins);
                    PlayerPrefs.Save();
                }
            }
        }

        //If it is in game scene 
        if (SceneManager.GetActiveScene().name == "scene" && !GameObject.Find("Canvas").transform.Find("PanelChapterCompleted").gameObject.activeInHierarchy)
        {            
            GameController.obj.ShowEarnCoinPopup(videoReward.RewardValid, AddExtra5Sec);
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // Forwards pause and resume to the SDK.
        AdManager.OnApplicationPause(pauseStatus);
    }

    void Start()
    {
    }

    /// <summary>
    /// Return the cache state of specified adType
    /// </summary>
    /// <param name="adType">Ad type</param>
    /// <returns>cache state</returns>
    public bool IsCached(int adType)
    {
        // Any code other than 1, 2 or 3 reports not cached. Each query uses the same AdTag that
        // the loads use.
        switch (adType)
        {
            case 1:  //Interstitial
                return AdManager.IsInterstitialReady(AdTag);
            case 2: //Video
                return AdManager.IsVideoReady(AdTag);
            case 3: //RewardVideo
                return AdManager.IsRewardedVideoReady(AdTag);
            default:
                return false;
        }
    }
    /// <summary>
    /// Cache specified Ad
    /// </summary>
    /// <param name="adType">Ad type</param>
    public void CacheAd(int adType)
    {
        // Code 0 and any unknown code do nothing.
        switch (adType)
        {
            case 0:
                break;
            case 1: //Interstitial
                AdManager.LoadInterstitial(AdTag);
                break;
            case 2: //Video
                AdManager.LoadVideo(AdTag);
                break;
            case 3: //Reward Video
                AdManager.LoadRewardedVideo(AdTag);
                break;
        }
    }
    /// <summary>
    /// Show the specified Ad
    /// </summary>
    /// <param name="adType">Ad type</param>
    public void ShowAd(int adType)
    {
        switch (adType)
        {

            case 0:
                break;
            case 1:
                AdManager.ShowInterstitial(AdTag);
                break;
            case 2:
                AdManager.ShowVideo(AdTag);
                break;
            case 3:
                // The second argument is passed as null.
                AdManager.ShowRewardVideo(AdTag, null);
                break;
        }
    }
    /// <summary>
    /// Show Ad banner
    /// </summary>
    public void ShowBanner()
    {

        if (PlayerPrefs.GetInt("AdRemoved", 0) == 0)
        {
            // When no banner is ready, this call only requests one, so a banner appears on a later
            // ShowBanner call.
            if (AdManager.IsBannerReady())
            {
                AdManager.ShowBanner(TDBannerPosition.Top);
            }
            else
            {
                AdManager.RequestBanner(TDMBannerSize.TDMBannerStandard);
            }
        }

    }
    public void HideBanner()
    {
        // Uses the same AdRemoved gate as ShowBanner.
        if (PlayerPrefs.GetInt("AdRemoved", 0) == 0)
        {
            AdManager.HideBanner();
        }
    }


}
