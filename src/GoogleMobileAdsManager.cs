using UnityEngine;
using GoogleMobileAds.Api;

public class GoogleMobileAdsManager : MonoBehaviour
{
    [SerializeField]
    private string interstitialAdUnitID = "YOUR_INTERSTITIAL_AD_UNIT_ID";

    public InterstitialAd interstitial;

    /// <summary>
    /// Persistent singleton that survives scene loads; later copies destroy themselves in Awake.
    /// </summary>
    public static GoogleMobileAdsManager Instance;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (this != Instance)
        {
            Destroy(gameObject);
        }
    }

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
