/*
 * Wraps two ad networks behind one component: the Google Mobile Ads SDK and AppLovin. It shows
 * banners, interstitials and rewarded videos. Awake initializes Google ads, subscribes to its
 * rewarded-video events and starts loading all three formats. Start initializes AppLovin and
 * registers this GameObject's name as the target of its string messages. Both reward paths report
 * through the public OnRewardCompleted, OnRewardClosed and OnRewardAvailable handlers. The shared
 * isRewardCompleted flag lets a handled AppLovin event or the Google rewarded event suppress the
 * closed report that would otherwise follow.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;


public class Admob : MonoBehaviour
{
    /// <summary>
    /// On the AppLovin path subscribers receive null for sender and args; on the Google path they
    /// receive the SDK's sender.
    /// </summary>
    public EventHandler<EventArgs> OnRewardCompleted;
    public EventHandler<EventArgs> OnRewardClosed;
    public EventHandler<EventArgs> OnRewardAvailable;
    /// <summary>
    /// Cleared when a rewarded ad is shown and set once the outcome is reported, so later close or
    /// failure events for that showing are ignored.
    /// </summary>
    private bool isRewardCompleted = false;
    private InterstitialAd interstitial;
    private RewardBasedVideoAd rewardBasedVideo;
    private BannerView bannerView;
    /// <summary>
    /// Counts showInterstitialAd calls and stays within 1 to 11 because it is reset before
    /// incrementing; its parity picks which network is tried first.
    /// </summary>
    private int interstialCnt = 0;
    void Awake()
    {
        string appId = "YOUR_ADMOB_APP_ID";
        
        // Initialize the Google Mobile Ads SDK.

        MobileAds.Initialize(appId);
        
        // RewardBasedVideoAd.Instance is the SDK's shared rewarded object, so the handlers below
        // attach to that one object.
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;




        // All three loads start here; RequestRewardVideo depends on rewardBasedVideo having been
        // assigned above.
        this.RequestBanner();
        this.RequestInterstitial();
        this.RequestRewardVideo();
    }
    private void Start()
    {
         
        // Any AppLovin exception is swallowed, so Google ads keep working on their own.
        try
        {
            AppLovin.InitializeSdk();
            // AppLovin sends its events as Unity messages to the GameObject with this name, and
            // they arrive in onAppLovinEventReceived.
            AppLovin.SetUnityAdListener("Admob");
        }
        catch (System.Exception ex)
        {
           
        }
    }
    /// <summary>
    /// Events are matched by substring and the first matching branch wins. A reward approval raises
    /// OnRewardCompleted. A load failure or a hidden rewarded ad raises OnRewardClosed. Each one
    /// fires only if no outcome has yet been reported for the current showing.
    /// </summary>
    public void onAppLovinEventReceived(string ev)
    {
        Debug.Log("onAppLovinEventReceived " + ev );

        if (ev.Contains("REWARDAPPROVEDINFO")) {


            if (!isRewardCompleted)
            {
                this.OnRewardCompleted(null, null);
            }
            isRewardCompleted = true;

        } else if (ev.Contains("LOADEDREWARDED")) {
          
        } else if (ev.Contains("LOADREWARDEDFAILED")) {
            if (!isRewardCompleted) {
                this.OnRewardClosed(null, null);
            }
            isRewardCompleted = true;
        } else if (ev.Contains("HIDDENREWARDED")) {
            // Hiding the rewarded ad starts the next AppLovin load, so another ad is ready for a
            // later showing.
            AppLovin.LoadRewardedInterstitial();
            if (!isRewardCompleted) {
                this.OnRewardClosed(null, null);
            }
            isRewardCompleted = true;
        }
    }
    public void RequestBanner()
    {
        string adUnitId = "YOUR_BANNER_AD_UNIT_ID";

        // SmartBanner sizes to the screen width, and the banner is anchored at the bottom of the
        // screen.
        this.bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the banner with the request.
        this.bannerView.LoadAd(request);
    }
    public void bannerVisisble(bool status)
    {
        // Calls made before RequestBanner has created a banner are ignored.
        if (bannerView == null)
            return;

        if (status)
            this.bannerView.Show();
        else
            this.bannerView.Hide();
    }
    public void RequestInterstitial()
    {
        try
        {
            // AppLovin is asked to preload only when it has nothing cached, so calling this after
            // a show refills only what was used.
            if (!AppLovin.HasPreloadedInterstitial())
            {
                AppLovin.PreloadInterstitial();
            }
        }
        catch (System.Exception ex) { }

        // The InterstitialAd object is created once and reused; if it already holds a loaded ad,
        // the method returns without a new request.
        if (this.interstitial==null)
        {
            string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
            this.interstitial = new InterstitialAd(adUnitId);
        }
        if (this.interstitial.IsLoaded())
        {
            return;
        }
         
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the interstitial with the request.
        this.interstitial.LoadAd(request);
    }
    public void showInterstitialAd()
    {
        try
        {
            // Worked trace: calls 1 to 11 give counts 1 to 11, while call 12 sees 11, resets it to
            // 0 and ends at 1. So calls 11 and 12 both take the odd, Google-first branch.
            if (interstialCnt > 10)
                interstialCnt = 0;


            interstialCnt++;
            // Even counts try AppLovin first and odd counts try Google first; each branch falls
            // back to the other network and finally to a reload.
            if (interstialCnt % 2 == 0)
            {
                if (AppLovin.HasPreloadedInterstitial())
                {
                    AppLovin.ShowInterstitial();
                }else if (this.interstitial.IsLoaded())
                {
                    this.interstitial.Show();
                }
                else
                {
                    // No ad is shown on this call; only a load is started so a later call can show
                    // one.
                    RequestInterstitial();
                }
            }
            else
            {
                if (this.interstitial.IsLoaded())
                {
                    this.interstitial.Show();
                }
                else if (AppLovin.HasPreloadedInterstitial())
                {
                    AppLovin.ShowInterstitial();
                }
                else
                {
                    RequestInterstitial();
                }
            }
        }
        catch (System.Exception ex) { }

       




    }
    /// <summary>
    /// As with interstitials, each network loads only when it has no ad ready. The ad unit id is
    /// passed with each load because the shared rewarded object takes it per request.
    /// </summary>
    public void RequestRewardVideo()
    {
        try
        {
            if (!AppLovin.IsIncentInterstitialReady())
            {
                AppLovin.LoadRewardedInterstitial();
            }
        }
        catch (System.Exception ex) { }

        if (rewardBasedVideo.IsLoaded())
        {
            return;
        }
        string adUnitId = "YOUR_REWARDED_AD_UNIT_ID";
        AdRequest request = new AdRequest.Builder().Build();
        // Load the rewarded video ad with the request.
        this.rewardBasedVideo.LoadAd(request, adUnitId);


    }
    public void showRewardVideo()
    {
        try
        {
            // AppLovin is preferred when it is ready. On the Google branch, the outcome is left to
            // the rewarded and closed handlers below.
            if (AppLovin.IsIncentInterstitialReady())
            {
                isRewardCompleted = false;
                AppLovin.ShowRewardedInterstitial();


                if (!isRewardCompleted)
                    this.OnRewardCompleted(null, null);
                isRewardCompleted = true;

            }
            else if (rewardBasedVideo.IsLoaded())
            {
                isRewardCompleted = false;
                rewardBasedVideo.Show();
            }
        }
        catch (System.Exception ex) { }


    }
    /// <summary>
    /// Checks the two networks in the same order as showRewardVideo; any exception counts as
    /// unavailable.
    /// </summary>
    public bool isRewardVideoAvailable()
    {
        try
        {
            if (AppLovin.IsIncentInterstitialReady())
            {
                return true;
            }
            else if (rewardBasedVideo.IsLoaded())
            {
                return true;
            }
            return false;
        }
        catch (System.Exception ex)
        {
            return false;
        }
    }
    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        Debug.Log("HandleRewardBasedVideoLoaded event received");
        // Only a Google load raises OnRewardAvailable; AppLovin's loaded event is ignored in
        // onAppLovinEventReceived.
        this.OnRewardAvailable(sender, null);
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log(
            "HandleRewardBasedVideoFailedToLoad event received with message: "
                             + args.Message);
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        Debug.Log("HandleRewardBasedVideoOpened event received");
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        Debug.Log("HandleRewardBasedVideoStarted event received");


    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        Debug.Log("HandleRewardBasedVideoClosed event received");
        // If a reward was already reported, the close stays silent, so listeners get either
        // completed or closed for one showing.
        if (!isRewardCompleted)
            this.OnRewardClosed(sender, null);
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        // Set before raising OnRewardCompleted, so the close event that follows is ignored.
        isRewardCompleted = true;
        string type = args.Type;
        double amount = args.Amount;
        Debug.Log(
            "HandleRewardBasedVideoRewarded event received for "
                        + amount.ToString() + " " + type);
        this.OnRewardCompleted(sender, null);

    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        Debug.Log("HandleRewardBasedVideoLeftApplication event received");

        // Leaving the app before a reward is reported counts as closing the ad.
        if (!isRewardCompleted)
            this.OnRewardClosed(sender, null);
    }
}
