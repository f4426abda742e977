// Stand-ins for the Google Mobile Ads (AdMob) and AppLovin Unity SDKs, not the SDKs: no ad network
// is reached. A load makes an ad ready and a show uses it up; events arrive on a later frame.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
            Debug.Log("AdMob initialized for " + appId);
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition
    {
        Bottom
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public class BannerView
    {
        readonly string adUnitId;
        bool loaded;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            Debug.Log("AdMob banner " + adUnitId + " loaded");
        }

        public void Show()
        {
            Debug.Log(loaded ? "AdMob banner shown" : "AdMob banner not loaded");
        }

        public void Hide()
        {
            Debug.Log("AdMob banner hidden");
        }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            UnityHost.Later(() => loaded = true);
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (!loaded)
                return;
            loaded = false;
            Debug.Log("AdMob interstitial " + adUnitId + " shown");
        }
    }

    public class RewardBasedVideoAd
    {
        static RewardBasedVideoAd instance;
        bool loaded;

        /// <summary>
        /// Set only by a test: the next shows close before the reward, as a viewer who quits early.
        /// </summary>
        public static bool closeBeforeReward;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public static RewardBasedVideoAd Instance
        {
            get { return instance ?? (instance = new RewardBasedVideoAd()); }
        }

        internal static void Reset()
        {
            instance = null;
            closeBeforeReward = false;
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            UnityHost.Later(() =>
            {
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No network for " + adUnitId });
                    return;
                }
                loaded = true;
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            });
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        /// <summary>
        /// Plays the video: opening, started, rewarded and closed, or closed early with the switch.
        /// </summary>
        public void Show()
        {
            if (!loaded)
                return;
            loaded = false;
            bool early = closeBeforeReward;
            UnityHost.Later(() =>
            {
                Debug.Log("AdMob rewarded video shown");
                OnAdOpening?.Invoke(this, EventArgs.Empty);
                OnAdStarted?.Invoke(this, EventArgs.Empty);
                if (!early)
                    OnAdRewarded?.Invoke(this, new Reward { Type = "coins", Amount = 1 });
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            });
        }
    }
}

/// <summary>
/// Stand-in for the AppLovin SDK: loads need InitializeSdk first; ready flags per ad kind; events
/// are sent to the listener object by name.
/// </summary>
public static class AppLovin
{
    static string listener;
    static bool initialized, interstitialReady, rewardedReady;

    internal static void Reset()
    {
        listener = null;
        initialized = false;
        interstitialReady = false;
        rewardedReady = false;
    }

    public static void InitializeSdk()
    {
        initialized = true;
        Debug.Log("AppLovin SDK initialized");
    }

    public static void SetUnityAdListener(string objectName)
    {
        listener = objectName;
    }

    public static void PreloadInterstitial()
    {
        RequireInit();
        UnityHost.Later(() => interstitialReady = true);
    }

    public static bool HasPreloadedInterstitial()
    {
        return interstitialReady;
    }

    public static void ShowInterstitial()
    {
        if (!interstitialReady)
            return;
        interstitialReady = false;
        Debug.Log("AppLovin interstitial shown");
    }

    public static void LoadRewardedInterstitial()
    {
        RequireInit();
        UnityHost.Later(() => rewardedReady = true);
    }

    public static bool IsIncentInterstitialReady()
    {
        return rewardedReady;
    }

    public static void ShowRewardedInterstitial()
    {
        if (!rewardedReady)
            return;
        rewardedReady = false;
        Debug.Log("AppLovin rewarded video shown");
        UnityHost.Later(() =>
        {
            Send("REWARDAPPROVEDINFO");
            Send("HIDDENREWARDED");
        });
    }

    static void RequireInit()
    {
        if (!initialized)
            throw new InvalidOperationException("AppLovin SDK is not initialized");
    }

    static void Send(string ev)
    {
        GameObject target = listener == null ? null : GameObject.Find(listener);
        if (target)
            target.SendMessage("onAppLovinEventReceived", ev);
    }
}
