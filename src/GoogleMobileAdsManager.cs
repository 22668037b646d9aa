using UnityEngine;
using GoogleMobileAds.Api;

public class GoogleMobileAdsManager : PersistentSingleton<GoogleMobileAdsManager>
{
    [SerializeField]
    private string interstitialAdUnitID = "YOUR_INTERSTITIAL_AD_UNIT_ID";

    public InterstitialAd interstitial;

    // Loads the first interstitial, so one is ready by the first level click.
    void Start()
    {
        RequestInterstitial();
    }

    void RequestInterstitial()
    {
        interstitial = new InterstitialAd(interstitialAdUnitID);
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    // A shown interstitial is used up, so the next one is loaded straight away.
    public void ShowInterstitial()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
            RequestInterstitial();
        }
    }
}
