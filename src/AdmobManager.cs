/*
 * Shows a bottom banner and a full-screen interstitial through the mobile ads client. Awake
 * publishes the instance, and Start creates both ad clients, loads the banner and shows it. An
 * interstitial must be requested with LoadInterstitial before ShowInterstitial will show it.
 * HideBanner ignores the ads setting, so it can always remove a showing banner.
 */
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using UnityEngine;

/// <summary>
/// Banner at the bottom of the menus and an interstitial at game over. While ADS is 0 (bought off)
/// neither shows.
/// </summary>
public class AdmobManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so callers reaching it from Start or later find the instance.
    /// </summary>
    public static AdmobManager Instance;

    private const string BANNER_AD_UNIT_ID = "ca-app-pub-3940256099942544/6300978111";
    private const string INTERSTITIAL_AD_UNIT_ID = "ca-app-pub-3940256099942544/1033173712";

    private IBannerClient mBanner;
    private IInterstitialClient mInterstitial;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        mBanner = new BannerClient();
        mBanner.CreateBannerView(BANNER_AD_UNIT_ID, AdSize.Banner, AdPosition.Bottom);
        mBanner.LoadAd(new AdRequest.Builder().Build());
        mInterstitial = new InterstitialClient();
        mInterstitial.CreateInterstitialAd(INTERSTITIAL_AD_UNIT_ID);
        // Shows the banner only when ads are on, through the same check that ShowBanner uses.
        ShowBanner();
    }

    public void ShowBanner()
    {
        if (DataStorage.ADS != 0)
        {
            mBanner.ShowBannerView();
        }
    }

    public void HideBanner()
    {
        // Hides without checking ADS, so turning ads off can remove a banner already showing.
        mBanner.HideBannerView();
    }

    public void LoadInterstitial()
    {
        if (DataStorage.ADS != 0)
        {
            mInterstitial.LoadAd(new AdRequest.Builder().Build());
        }
    }

    public void ShowInterstitial()
    {
        // Shows only when ads are on and a load has completed; otherwise the call does nothing.
        if (DataStorage.ADS != 0 && mInterstitial.IsLoaded())
        {
            mInterstitial.ShowInterstitial();
        }
    }
}
