/*
 * Wraps Google Mobile Ads: Start initializes the SDK, InitializeAds, called once remote config
 * enables ads, loads a banner, an interstitial and a rewarded video, and the Show methods display
 * whichever full-screen ad is ready and then request a replacement.
 */
using UnityEngine;
using GoogleMobileAds.Api;


public class LoadAdmobAd : MonoBehaviour
{

    BannerView bannerView;
    InterstitialAd interstitial;
    RewardBasedVideoAd rewardBasedVideo;
    /// <summary>
    /// False until InitializeAds has sent its load requests, so calls to the Show methods before
    /// that do nothing.
    /// </summary>
    bool adDisplay;

    /// <summary>
    /// Set in Awake so LifeManager and RemoteConfig can reach this single instance.
    /// </summary>
    public static LoadAdmobAd Instance { get; set; }

    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        string appId = "YOUR_ADMOB_APP_ID";
        MobileAds.Initialize(appId);
    }
    public void InitializeAds()
    {
        LoadAdmobBanner();
        LoadAdmobInterstitial();
        // RewardBasedVideoAd is a shared singleton and has to be taken before
        // LoadAdmobRewardedVideo uses it.
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        LoadAdmobRewardedVideo();
        adDisplay = true;
    }

    public void LoadAdmobBanner()
    {
        string id = "YOUR_ADMOB_BANNER_UNIT_ID";
        // The previous banner is destroyed first so repeated loads do not stack banners at the
        // bottom of the screen.
        DestroyAdmobBanner();
        bannerView = new BannerView(id, AdSize.Banner, AdPosition.Bottom);
        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
        Debug.Log("Banner loaded");
    }

    public void DestroyAdmobBanner()
    {
        if (bannerView != null)
        {
            bannerView.Destroy();
        }
    }

    public void LoadAdmobInterstitial()
    {
         string id = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
          // Any earlier interstitial is destroyed first, as with the banner, so none is left behind.
          DestroyAdmobInterstitial();
          interstitial = new InterstitialAd(id);
          AdRequest request = new AdRequest.Builder().Build();
          interstitial.LoadAd(request);

    }

    public void DestroyAdmobInterstitial()
    {
        if (interstitial != null)
        {
            interstitial.Destroy();
        }
    }
    public void LoadAdmobRewardedVideo()
    {
        string id = "YOUR_ADMOB_REWARDED_UNIT_ID";
        AdRequest request = new AdRequest.Builder().Build();
        rewardBasedVideo.LoadAd(request, id);
    }

    public void ShowInterstitial()
    {
        if (adDisplay)
        {
            // Interstitial is preferred with rewarded video as fallback; after showing, a fresh ad
            // is requested so the next call has one; if neither is loaded nothing appears.
            if (interstitial.IsLoaded())
            {
                interstitial.Show();
                LoadAdmobInterstitial();
                Debug.Log("Interstitial displayed");
            }
            else if (rewardBasedVideo.IsLoaded())
            {
                rewardBasedVideo.Show();
                LoadAdmobRewardedVideo();
                Debug.Log("Rewarded displayed");
            }
        }

    }

    public void ShowRewardedVideo()
    {
        if (adDisplay)
        {
            if (rewardBasedVideo.IsLoaded())
            {
                rewardBasedVideo.Show();
                LoadAdmobRewardedVideo();
                Debug.Log("Rewarded displayed");
            }
            else if (interstitial.IsLoaded())
            {
                interstitial.Show();
                LoadAdmobInterstitial();
                Debug.Log("Interstitial displayed");
            }
        }

    }

}
