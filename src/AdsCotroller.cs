using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using AudienceNetwork;
using System;
public class AdsCotroller : MonoBehaviour
{

    static AdsCotroller instance;

    //Admob
    //Android Ads

    public string AndroidBannerID = "YOUR_ANDROID_BANNER_AD_UNIT_ID";
    public string AndroidInterstitialID = "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID";

    //IOS Ads
    public string IOSBannerID = "INSERT_IOS_BANNER_AD_UNIT_ID_HERE";
    public string IOSInterstitialID = "INSERT_IOS_INTERSTITIAL_AD_UNIT_ID_HERE";

    private BannerView bannerView;
    private InterstitialAd interstitial;
    private AdRequest request;

    public int b4showFullAds = 3;
    private int counter;

    bool isShowing = false;

    /// <summary>
    /// instance is set only in Start, so a copy is removed here only once the first manager has
    /// started.
    /// </summary>
    void Awake()
    {
        if (instance != null)
        {
            Destroy(this.gameObject);
        }
    }
    // Use this for initialization
    void Start()
    {
        DontDestroyOnLoad(this.gameObject);
        instance = this;
        RequestBanner();
        RequestInterstitial();
    }

    private void RequestBanner()
    {
        string adUnitId = AndroidBannerID;

        bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);

        bannerView.OnAdLoaded += HandleBannerLoaded;


        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
    }

    void HandleBannerLoaded(object sender, EventArgs e)
    {
        // The banner is hidden as soon as it loads; it appears only after ShowAdsBnner.
        bannerView.Hide();
    }

    private void RequestInterstitial()
    {
        string adUnitId = AndroidInterstitialID;

        // Initialize an InterstitialAd.
        interstitial = new InterstitialAd(adUnitId);
        interstitial.OnAdClosed += HandleInterstitialClosed;

        // Create an empty ad request.
        request = new AdRequest.Builder().Build();
        // Load the interstitial with the request.
        interstitial.LoadAd(request);
    }

    void HandleInterstitialClosed(object sender, EventArgs e)
    {
        // A closed interstitial is destroyed and a new one is loaded, so the next ShowAds call has
        // a fresh ad.
        interstitial.Destroy();
        RequestInterstitial();
    }
    //*************************** AdMopAdmob Integration ***********************

    //Call this public static method when you want to get an ad show up
    public static void ShowAds()
    {
        Debug.Log("deffgjgftygh");
        instance.isShowing = true;
        instance.ShowFullAds();
    }
    public void OnSignal()
    {
        Debug.Log("deffgjgftygh");
        instance.isShowing = true;
        instance.ShowFullAds();
    }


    public static void ShowAdsBnner()
    {
        instance.isShowing = true;
        instance.ShowBanner();
    }

    public static void HideAds()
    {
        if (instance != null)
        {
            instance.isShowing = false;
            instance.HideBanner();
        }
    }

    //Call this public static method when you want to destroy an ad
    public static void DestroyAds()
    {
        if (instance != null)
        {
            // This calls the private Destroy below, which frees both ads but keeps the GameObject
            // alive.
            instance.Destroy();
        }
    }


    //Shows the ad
    void ShowFullAds()
    {

        // If the ad has not loaded yet, the call does nothing and is not retried.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }



    //Shows the ad
    void ShowBanner()
    {
        bannerView.Show();
    }

    //Hides the Ad
    void HideBanner()
    {
        bannerView.Hide();
    }



    //Destroy the banner view.
    void Destroy()
    {
        bannerView.Destroy();
        interstitial.Destroy();
    }


}
