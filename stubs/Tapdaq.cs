// Stand-in for the Tapdaq ads SDK: a plain ad service that shows no ads. A load makes an ad ready,
// a show uses it up; the events are raised as the SDK raises them. Not Tapdaq's code; only the
// members the scripts call.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Tapdaq
{
    public enum TDMBannerSize
    {
        TDMBannerStandard
    }

    public enum TDBannerPosition
    {
        Top
    }

    public class TDAdEvent
    {
        public string adType;
    }

    public class TDAdError
    {
        public string message;
    }

    public class TDVideoReward
    {
        public bool RewardValid;
    }

    public static class TDCallbacks
    {
        public static Action TapdaqConfigLoaded;
        public static Action<TDAdError> TapdaqConfigFailedToLoad;
        public static Action<TDAdEvent> AdAvailable, AdError, AdClosed;
        public static Action<TDVideoReward> RewardVideoValidated;
    }

    public static class AdManager
    {
        private static AdService service;

        /// <summary>The SDK's own object, kept across scenes; it raises TapdaqConfigLoaded on a later frame.</summary>
        private static AdService Service
        {
            get
            {
                if (service == null)
                {
                    GameObject g = new GameObject("Tapdaq");
                    UnityEngine.Object.DontDestroyOnLoad(g);
                    service = g.AddComponent<AdService>();
                }
                return service;
            }
        }

        public static void Init()
        {
            Service.configPending = true;
        }

        public static void OnApplicationPause(bool paused)
        {
        }

        public static void LoadInterstitialWithTag(string tag) => Load("INTERSTITIAL");

        public static void LoadInterstitial(string tag) => Load("INTERSTITIAL");

        public static void LoadVideoWithTag(string tag) => Load("VIDEO");

        public static void LoadVideo(string tag) => Load("VIDEO");

        public static void LoadRewardedVideo(string tag) => Load("REWARD_AD");

        public static void RequestBanner(TDMBannerSize size) => Load("BANNER");

        public static bool IsInterstitialReady(string tag) => Service.ready.Contains("INTERSTITIAL");

        public static bool IsVideoReady(string tag) => Service.ready.Contains("VIDEO");

        public static bool IsRewardedVideoReady(string tag) => Service.ready.Contains("REWARD_AD");

        public static bool IsBannerReady() => Service.ready.Contains("BANNER");

        public static void ShowInterstitial(string tag) => Show("INTERSTITIAL");

        public static void ShowVideo(string tag) => Show("VIDEO");

        public static void ShowRewardVideo(string tag, string hashedUserId) => Show("REWARD_AD");

        public static void ShowBanner(TDBannerPosition position)
        {
            Service.bannerShown = IsBannerReady();
        }

        public static void HideBanner()
        {
            Service.bannerShown = false;
        }

        private static void Load(string adType)
        {
            // Here the ad is ready, and AdAvailable fires within the call itself, where the real
            // SDK loads over the network and reports later.
            Service.ready.Add(adType);
            TDCallbacks.AdAvailable?.Invoke(new TDAdEvent { adType = adType });
        }

        private static void Show(string adType)
        {
            if (!Service.ready.Remove(adType))
                return;
            // Here every shown reward video counts as valid, with no ad played, so a rewarded show
            // always pays out.
            if (adType == "REWARD_AD")
                TDCallbacks.RewardVideoValidated?.Invoke(new TDVideoReward { RewardValid = true });
            TDCallbacks.AdClosed?.Invoke(new TDAdEvent { adType = adType });
        }
    }

    internal class AdService : MonoBehaviour
    {
        internal readonly HashSet<string> ready = new HashSet<string>();
        internal bool configPending, bannerShown;

        private void Update()
        {
            if (!configPending)
                return;
            configPending = false;
            TDCallbacks.TapdaqConfigLoaded?.Invoke();
        }
    }
}
