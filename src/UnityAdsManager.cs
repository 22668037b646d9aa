/*
 * Keeps one ad manager alive across scenes, initializes Unity Ads with the Android game ID and
 * shows plain or rewarded video ads. Update copies ad readiness into isVideoReady every frame. A
 * finished rewarded video only raises isVideoWatched. Other code, such as the main menu, polls
 * that flag, clears it and adds the cash itself.
 */
using UnityEngine;
using UnityEngine.Advertisements;


public class UnityAdsManager : MonoBehaviour
{

    [HideInInspector]
    public bool isVideoWatched;
    [HideInInspector]
    public bool isVideoReady;
    [SerializeField]
    private bool enableTestMode;
    [SerializeField]
    private string androidGameID = "YOUR_ANDROID_GAME_ID";
    [SerializeField]
    private string iOSGameID = "YOUR_IOS_GAME_ID";

    public static UnityAdsManager UnityAdsManager_instance;
    public static UnityAdsManager Instance
    {
        get
        {
            // This lookup covers Instance being read before any Awake has stored an instance. The
            // object found is then kept across scene loads.
            if (UnityAdsManager_instance == null)
            {
                UnityAdsManager_instance = FindObjectOfType<UnityAdsManager>();
                DontDestroyOnLoad(UnityAdsManager_instance.gameObject);
            }
            return UnityAdsManager_instance;
        }
    }

    void Awake()
    {
        if (UnityAdsManager_instance == null)
        {
            UnityAdsManager_instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (this != UnityAdsManager_instance)
        {
            Destroy(gameObject);
        }
    }

    // Use this for initialization
    void Start()
    {
        // Only androidGameID is read here, whatever the platform.
        string gameId = androidGameID;
        if (string.IsNullOrEmpty(gameId))
        {
            Debug.LogError("Failed to initialize Unity Ads. Game ID is null or empty.");
            return;
        }

        if (!Advertisement.isSupported)
        {
            Debug.LogWarning("Unable to initialize Unity Ads. Platform not supported.");
            return;
        }

        if (Advertisement.isInitialized)
        {
            Debug.Log("Unity Ads is already initialized.");
            return;
        }

        Debug.Log(string.Format("Initialize Unity Ads using Game ID {0} with Test Mode {1}.", gameId, enableTestMode ? "enabled" : "disabled"));
        // Each check above returns early and leaves initialization to another run.
        Advertisement.Initialize(gameId, enableTestMode);
    }

    // Update is called once per frame
    void Update()
    {
        // This polls the default placement only, with no placement name.
        if (Advertisement.IsReady())
        {
            isVideoReady = true;
        }
        else
        {
            isVideoReady = false;
        }
    }


    public void ShowUnityVideoAd()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
    }

    public void ShowUnityRewardedVideoAd()
    {
        ShowOptions options = new ShowOptions();
        // The outcome is reported only through this callback, and it is what sets isVideoWatched.
        options.resultCallback = HandleShowResult;

        if (Advertisement.IsReady("rewardedVideo"))
        {
            Advertisement.Show("rewardedVideo", options);
        }
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {

            // Only a finished view sets the flag; skipped or failed views just log. The logged 50
            // credits are added by whoever consumes the flag.
            case ShowResult.Finished:
                Debug.Log("Video completed. User rewarded 50 credits.");
                isVideoWatched = true;
                break;
            case ShowResult.Skipped:
                Debug.LogWarning("Video was skipped.");
                break;
            case ShowResult.Failed:
                Debug.LogError("Video failed to show.");
                break;
        }
    }
}
