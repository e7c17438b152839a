/*
 * Keeps one ad coordinator alive across scenes and connects MoPub and ironSource callbacks to game
 * state held mostly in RALVENIXGameConstants. Awake keeps only the first instance and, on Android,
 * reads the device advertising id through JNI. Start then saves that id and starts ironSource for
 * rewarded video and interstitials. A static timer grows in FixedUpdate and is reset when an
 * interstitial closes or a reward is granted; CheckForInterstitial compares it with
 * RALVENIXGameConstants.InterstitialTimer before asking GalriTraUtils to show an interstitial. The
 * rewarded callback sends each reward to store coins, double coins or a revive, depending on flags
 * set before the video was shown.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Prime31;
using UnityEngine.SceneManagement;
using System;

public class RALVENIXAdHelper : MonoBehaviour
{

    /// <summary>
    /// Set by the first Awake and used only to spot later copies, which destroy themselves.
    /// </summary>
    static RALVENIXAdHelper instance;
    /// <summary>
    /// Seconds since the last reset. It is public and static, so other code can read or change it.
    /// FixedUpdate adds to it, and the interstitial dismiss and close handlers and the
    /// rewarded-video reward handler set it back to 0.
    /// </summary>
    public static float interstitialTimer = 0;
    /// <summary>
    /// Filled in Awake on Android, or with a fixed value in the macOS editor. On any other platform
    /// it keeps whatever value it already had, which is null unless other code sets it, and Start
    /// passes that value on as it is.
    /// </summary>
    public static string advertisingID;
    /// <summary>
    /// Set by Ad_ID from the same Java object that supplies the id.
    /// </summary>
    bool limitTracking;

    /// <summary>
    /// Banner unit ids keyed by network. The array holds the phone and tablet banner ids followed
    /// by the phone and tablet exit-ad ids.
    /// </summary>
    private Dictionary<string, string[]> _bannerDict = new Dictionary<string, string[]>
    {
        {"MoPub", new[] {RALVENIXGameConstants.mopubBannerPhoneID,
            RALVENIXGameConstants.mopubBannerTabID,
            RALVENIXGameConstants.mopubExitAdPhoneID,
            RALVENIXGameConstants.mopubExitAdTabID}}
    };

    /// <summary>
    /// Interstitial unit ids keyed by network, phone id first and tablet id second.
    /// </summary>
    private Dictionary<string, string[]> _interstitialDict = new Dictionary<string, string[]>
    {
        {"MoPub", new[] { RALVENIXGameConstants.mopubInterstitialPhoneID, RALVENIXGameConstants.mopubInterstitialTabID }}
    };


    /// <summary>
    /// Unity calls this after Awake. A copy that Awake destroys still reaches this point, because
    /// Destroy takes effect only at the end of the frame. Its handlers are removed again in
    /// OnDisable.
    /// </summary>
    void OnEnable()
    {
        // Listen to all impression-related events. 
        MoPubManager.onAdLoadedEvent += onAdLoadedEvent;
        MoPubManager.onAdFailedEvent += onAdFailedEvent;
        MoPubManager.onAdClickedEvent += onAdClickedEvent;
        MoPubManager.onAdExpandedEvent += onAdExpandedEvent;
        MoPubManager.onAdCollapsedEvent += onAdCollapsedEvent;
        // Listen to all interstitial-related events. 
        MoPubManager.onInterstitialLoadedEvent += onInterstitialLoadedEvent;
        MoPubManager.onInterstitialFailedEvent += onInterstitialFailedEvent;
        MoPubManager.onInterstitialShownEvent += onInterstitialShownEvent;
        MoPubManager.onInterstitialClickedEvent += onInterstitialClickedEvent;
        MoPubManager.onInterstitialDismissedEvent += onInterstitialDismissedEvent;
        MoPubManager.onInterstitialExpiredEvent += onInterstitialExpiredEvent;


        // Listen to all impression-related events
        IronSourceEvents.onRewardedVideoAdOpenedEvent += RewardedVideoAdOpenedEvent;
        IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
        IronSourceEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += VideoAvailabilityChangedEvent;


        // Both handlers only write to the log.
        IronSourceEvents.onRewardedVideoAdStartedEvent += VideoStartEvent;
        IronSourceEvents.onRewardedVideoAdEndedEvent += VideoEndEvent;

        //interstitial
        IronSourceEvents.onInterstitialAdReadyEvent += InterstitialReadyEvent;
        IronSourceEvents.onInterstitialAdLoadFailedEvent += InterstitialLoadFailedEvent;
        IronSourceEvents.onInterstitialAdShowSucceededEvent += InterstitialShowSuccessEvent;
        IronSourceEvents.onInterstitialAdShowFailedEvent += InterstitialShowFailEvent;
        IronSourceEvents.onInterstitialAdClickedEvent += InterstitialAdClickedEvent;
        IronSourceEvents.onInterstitialAdOpenedEvent += InterstitialAdOpenedEvent;
        IronSourceEvents.onInterstitialAdClosedEvent += InterstitialAdClosedEvent;
    }

    /// <summary>
    /// Removes the same handlers that OnEnable added, one for one. The SDK events are static, so a
    /// handler left attached would keep this object reachable and keep receiving callbacks after
    /// the object is disabled or destroyed.
    /// </summary>
    void OnDisable()
    {
        MoPubManager.onAdLoadedEvent -= onAdLoadedEvent;
        MoPubManager.onAdFailedEvent -= onAdFailedEvent;
        MoPubManager.onAdClickedEvent -= onAdClickedEvent;
        MoPubManager.onAdExpandedEvent -= onAdExpandedEvent;
        MoPubManager.onAdCollapsedEvent -= onAdCollapsedEvent;
        // Remove interstitial-related events. 
        MoPubManager.onInterstitialLoadedEvent -= onInterstitialLoadedEvent;
        MoPubManager.onInterstitialFailedEvent -= onInterstitialFailedEvent;
        MoPubManager.onInterstitialShownEvent -= onInterstitialShownEvent;
        MoPubManager.onInterstitialClickedEvent -= onInterstitialClickedEvent;
        MoPubManager.onInterstitialDismissedEvent -= onInterstitialDismissedEvent;
        MoPubManager.onInterstitialExpiredEvent -= onInterstitialExpiredEvent;

        IronSourceEvents.onRewardedVideoAdOpenedEvent -= RewardedVideoAdOpenedEvent;
        IronSourceEvents.onRewardedVideoAdRewardedEvent -= RewardedVideoAdRewardedEvent;
        IronSourceEvents.onRewardedVideoAdClosedEvent -= RewardedVideoAdClosedEvent;
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent -= VideoAvailabilityChangedEvent;
        IronSourceEvents.onRewardedVideoAdStartedEvent -= VideoStartEvent;
        IronSourceEvents.onRewardedVideoAdEndedEvent -= VideoEndEvent;

        IronSourceEvents.onInterstitialAdReadyEvent -= InterstitialReadyEvent;
        IronSourceEvents.onInterstitialAdLoadFailedEvent -= InterstitialLoadFailedEvent;
        IronSourceEvents.onInterstitialAdShowSucceededEvent -= InterstitialShowSuccessEvent;
        IronSourceEvents.onInterstitialAdShowFailedEvent -= InterstitialShowFailEvent;
        IronSourceEvents.onInterstitialAdClickedEvent -= InterstitialAdClickedEvent;
        IronSourceEvents.onInterstitialAdOpenedEvent -= InterstitialAdOpenedEvent;
        IronSourceEvents.onInterstitialAdClosedEvent -= InterstitialAdClosedEvent;
    }

    /// <summary>
    /// Only the first instance registers itself. A later copy is destroyed and goes no further.
    /// </summary>
    void Awake()
    {
        // A second copy can appear when a scene that contains this component loads again, because
        // the first copy survives scene loads.
        if (instance != null)
        {
            // Destroy is deferred to the end of the frame, so the return stops this copy from
            // overwriting instance and the advertising id.
            Destroy(gameObject);
            return;
        }

        instance = this;
        // Keeps the object through scene changes, so OnLevelWasLoaded runs for every scene after
        // the first.
        DontDestroyOnLoad(gameObject);

        // This runs a JNI call into the Google Play Services advertising id client, which exists
        // only on Android, so it runs only there; the macOS editor takes the fixed id below.
        if (Application.platform == RuntimePlatform.Android)
            Ad_ID();

        // This check is separate from the Android one, so on any other platform advertisingID is
        // not touched here.
        if (Application.platform == RuntimePlatform.OSXEditor)
        {
            advertisingID = "macbook";
        }

        // Union removes duplicates and keeps the order of first appearance. With the one "MoPub"
        // entry, the banner array ends up with its four ids, or fewer if two of the constants are
        // equal.
        string[] allBannerAdUnits = new string[0], allInterstitialAdUnits = new string[0];

        // Banner
        foreach (var adUnits in _bannerDict.Values)
        {
            allBannerAdUnits = allBannerAdUnits.Union(adUnits).ToArray();
        }

        // Interstitial only
        foreach (var adUnits in _interstitialDict.Values)
        {
            allInterstitialAdUnits = allInterstitialAdUnits.Union(adUnits).ToArray();
        }
    }

    void OnDestroy()
    {
    }

    /// <summary>
    /// Start runs after every Awake in the scene, so advertisingID has already been filled here
    /// when Awake could fill it.
    /// </summary>
    void Start()
    {
        // Supersonic START

        string userId = advertisingID;
        // The id is stored under the PlayerPrefs key "adid" and copied into RALVENIXGameConstants,
        // so other code can read it without this class.
        PlayerPrefs.SetString("adid", advertisingID);
        RALVENIXGameConstants.advertising_ID = advertisingID;
        Debug.Log("advertisingID " + advertisingID);

        string appKey = RALVENIXGameConstants.SUPERSONIC_APPLICATION_KEY;

        // Under the property name advertising_id this sends the tablet banner unit id when
        // DeviceSize.isPhone() is false and the phone banner unit id otherwise.
        GAHelper.UserProperty("advertising_id", !DeviceSize.isPhone() ? RALVENIXGameConstants.mopubBannerTabID : RALVENIXGameConstants.mopubBannerPhoneID);

        // The user id is set before init is called. The init call asks only for the rewarded-video
        // and interstitial units, and validateIntegration then logs the result of the SDK's
        // integration check.
        IronSource.Agent.setUserId(userId);
        IronSource.Agent.init(appKey, IronSourceAdUnits.REWARDED_VIDEO, IronSourceAdUnits.INTERSTITIAL);
        IronSource.Agent.validateIntegration();
    }

    /// <summary>
    /// Gets the current Android activity from UnityPlayer's static field and passes it to
    /// AdvertisingIdClient.getAdvertisingIdInfo. It then reads the id and the limit-tracking flag
    /// from the returned object. All of this runs synchronously inside Awake.
    /// </summary>
    private void Ad_ID()
    {
        AndroidJavaObject currentActivity =
             new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");

        AndroidJavaObject advertisingIdInfo = new AndroidJavaClass("com.google.android.gms.ads.identifier.AdvertisingIdClient").CallStatic<AndroidJavaObject>("getAdvertisingIdInfo", currentActivity);

        advertisingID = advertisingIdInfo.Call<string>("getId").ToString();
        limitTracking = advertisingIdInfo.Call<bool>("isLimitAdTrackingEnabled");
    }

    /// <summary>
    /// Passes the pause and resume state to the ironSource SDK each time Unity reports it.
    /// </summary>
    void OnApplicationPause(bool isPaused)
    {
        IronSource.Agent.onApplicationPause(isPaused);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (SceneManager.GetActiveScene().name == "Intro")
            {
            }
        }
    }

    public static void ToggleBanner(bool isOn)
    {
        DeviceSize.isPhone();
    }

    public static void ToggleExitBanner(bool isOn)
    {
        DeviceSize.isPhone();
        Debug.Log("Banner show");
    }

    /// <summary>
    /// Ons the level was loaded.
    /// </summary>
    /// <param name="level">Level.</param>
    void OnLevelWasLoaded(int level)
    {
        // Any one of the five purchase flags skips all banner handling for the scene.
        // CheckForInterstitial uses the same five-flag gate.
        if (RALVENIXGameConstants.ComboPurchased || RALVENIXGameConstants.Deal1Purchased || RALVENIXGameConstants.SUV_DealPurchased ||
            RALVENIXGameConstants.PoliceCars_DealPurchased || RALVENIXGameConstants.NoAdsPurchased) return;
        if (SceneManager.GetActiveScene().name == "ChapterSelect")
        {
            Debug.Log("Banner create");
        }

        // The first group of scenes asks for banners hidden and the second for banners shown. A
        // scene in neither list, such as "City", is left to the checks below.
        if (SceneManager.GetActiveScene().name == "Intro" || SceneManager.GetActiveScene().name == "ChapterSelect" ||
            SceneManager.GetActiveScene().name == "Garage" ||
            SceneManager.GetActiveScene().name == "Deals" || SceneManager.GetActiveScene().name == "DealsCarsView" ||
            SceneManager.GetActiveScene().name == "LevelSelectFreeDrive")
        {
            ToggleBanner(false);
            ToggleExitBanner(false);
        }
        else if (SceneManager.GetActiveScene().name == "LevelSelect" || SceneManager.GetActiveScene().name == "GameOver" ||
                 SceneManager.GetActiveScene().name == "LevelSelectLicenseTest" ||
                 SceneManager.GetActiveScene().name == "InterimScreen")
        {
            ToggleBanner(true);
            ToggleExitBanner(true);
        }
        var sceneName = SceneManager.GetActiveScene().name;


        // Set the game in game banner on or off depending on the number in RALVENIXGameConstants.IsInGameBannerOn
        // =0 Off
        // =1 On
        Debug.Log("OnLevelWasLoaded sceneName " + sceneName);
        // Only the values 0 and 1 are handled. With IsInGameBannerOn at 2, for example, neither
        // City branch runs and banner state is left unchanged.
        if (sceneName == "City" && RALVENIXGameConstants.IsInGameBannerOn == 0)
        {
            Debug.Log("OnLevelWasLoaded sceneName " + sceneName + " hide banner");
            ToggleBanner(false);
            ToggleExitBanner(false);
            return;
        }

        if (sceneName == "City" && RALVENIXGameConstants.IsInGameBannerOn == 1)
        {
            Debug.Log("OnLevelWasLoaded sceneName " + sceneName + " show banner");
            ToggleBanner(true);
            ToggleExitBanner(true);
        }
    }

    /// <summary>
    /// Checks run in order: any purchase flag stops the call, then a not-yet-loaded ad in
    /// GalriTraUtils, then the timer. With a threshold of 30, a call at 29.98 seconds does nothing.
    /// The check runs only when this method is called, not every frame, so crossing the threshold
    /// alone shows nothing.
    /// </summary>
    public static void CheckForInterstitial()
    {
        if (RALVENIXGameConstants.ComboPurchased || RALVENIXGameConstants.Deal1Purchased || RALVENIXGameConstants.SUV_DealPurchased ||
            RALVENIXGameConstants.PoliceCars_DealPurchased || RALVENIXGameConstants.NoAdsPurchased) return;
        if (!GalriTraUtils.THIS.isFullLoaded) return;
        if (GalriTraUtils.THIS.isFullLoaded)
        {
            if (interstitialTimer >= RALVENIXGameConstants.InterstitialTimer)
            {
                Debug.Log("RALVENIXAdHelper - Show interstitial");
                GalriTraUtils.THIS.ShowAdsInterstitial();
            }
        }
    }

    /// <summary>
    /// Same as CheckForInterstitial except that it skips the purchase-flag gate and logs the timer
    /// when it is still below the threshold.
    /// </summary>
    public static void CheckForInterstitialSuperSonic()
    {
        if (!GalriTraUtils.THIS.isFullLoaded) return;
        if (GalriTraUtils.THIS.isFullLoaded)
        {
            if (interstitialTimer >= RALVENIXGameConstants.InterstitialTimer)
            {
                Debug.Log("Supersonic  Show interstitial");
                GalriTraUtils.THIS.ShowAdsInterstitial();
            }
            else
            {
                Debug.Log("Timer : " + interstitialTimer);
            }
        }
    }

    /// <summary>
    /// Checks connectivity first and then whether GalriTraUtils reports a loaded video; each
    /// failure shows an alert and stops. The game's audio source is switched off before the video
    /// plays and switched back on in RewardedVideoAdClosedEvent.
    /// </summary>
    public static void ShowRewardedVideo()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
            return;
        }
        if (!GalriTraUtils.THIS.isVideoLoaded)
        {
            EtceteraAndroid.showAlert("No Video Available.", "Please Try Again Later.", "OK");
            return;
        }
        if (GameManager.gameManager != null)
            GameManager.gameManager.GetComponent<AudioSource>().enabled = false;
        // Both branches make the same call and differ only in the log line. isDoubleCoin matters
        // later, when RewardedVideoAdRewardedEvent picks the reward.
        if (RALVENIXGameConstants.isDoubleCoin)
        {
            Debug.Log("KOVA-----ShowRewardedVideo----1");
            GalriTraUtils.THIS.CallShowVideoReward();
        }
        else
        {
            Debug.Log("KOVA-----ShowRewardedVideo----2");
            GalriTraUtils.THIS.CallShowVideoReward();
        }
    }


    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime returns the fixed step. With a step of 0.02 s, 50 calls
    /// add one second.
    /// </summary>
    void FixedUpdate()
    {
        // For Auto Interstitials on Intervals
        interstitialTimer += Time.deltaTime;
    }

    // MOPUB Event Handlers
    void onAdLoadedEvent(float height)
    {

        // The height argument is only logged.
        Debug.Log("onAdLoadedEvent. height: " + height);

        if (!(SceneManager.GetActiveScene().name == "Intro" ||
            SceneManager.GetActiveScene().name == "GamePlay" ||
            SceneManager.GetActiveScene().name == "ChapterSelect" ||
            SceneManager.GetActiveScene().name == "Garage" ||
            SceneManager.GetActiveScene().name == "Deals" ||
            SceneManager.GetActiveScene().name == "DealsCarsView" ||
            SceneManager.GetActiveScene().name == "LevelSelectFreeDrive" ||
            SceneManager.GetActiveScene().name == "LevelSelect" ||
            (SceneManager.GetActiveScene().name == "GameOver" && !GameOver._inst.FeedbackPanel.activeSelf) ||
            SceneManager.GetActiveScene().name == "LevelSelectLicenseTest" ||
            SceneManager.GetActiveScene().name == "InterimScreen" ||
            SceneManager.GetActiveScene().name == "City" ||
            (SceneManager.GetActiveScene().name == "GameOver" && GameOver._inst.FeedbackPanel.activeSelf) ||
            RALVENIXGameConstants.isStoreLoaded))
        {
        }

        var sceneName = SceneManager.GetActiveScene().name;
        Debug.Log("OnLevelWasLoaded sceneName " + sceneName);
    }

    void onAdFailedEvent(string errorMsg)
    {
        Debug.Log("onAdFailedEvent: " + errorMsg);
    }

    void onAdClickedEvent(string adUnitId)
    {
        Debug.Log("onAdClickedEvent: " + adUnitId);
    }

    void onAdExpandedEvent(string adUnitId)
    {
        Debug.Log("onAdExpandedEvent: " + adUnitId);
    }

    void onAdCollapsedEvent(string adUnitId)
    {
        Debug.Log("onAdCollapsedEvent: " + adUnitId);
    }

    /// <summary>
    /// Each load counts as an impression, and the running count is sent as a user property.
    /// Clearing isInterstitialRequested marks the request as finished.
    /// </summary>
    void onInterstitialLoadedEvent(string adUnitId)
    {
        RALVENIXGameConstants.InterstitialImpression++;
        GAHelper.UserProperty("interstitial_impression", RALVENIXGameConstants.InterstitialImpression.ToString());
        Debug.Log("onInterstitialLoadedEvent: " + adUnitId);
        RALVENIXGameConstants.isInterstitialLoaded = true;
        RALVENIXGameConstants.isInterstitialRequested = false;
    }

    /// <summary>
    /// Music is turned back on because onInterstitialShownEvent switches it off. Both flags are
    /// cleared, so nothing is shown as loaded or pending.
    /// </summary>
    void onInterstitialFailedEvent(string errorMsg)
    {
        AudioManager.aud.music.enabled = true;
        AudioManager.aud.music.Play();
        Debug.Log("onInterstitialFailedEvent: " + errorMsg);
        RALVENIXGameConstants.isInterstitialLoaded = false;
        RALVENIXGameConstants.isInterstitialRequested = false;
        // This ends in a show only if GalriTraUtils reports a loaded ad and the timer has passed
        // the threshold; otherwise it returns without doing anything.
        CheckForInterstitial();
    }

    /// <summary>
    /// Music stays off while the interstitial is on screen; the dismiss, fail and expire handlers
    /// turn it back on.
    /// </summary>
    void onInterstitialShownEvent(string adUnitId)
    {
        AudioManager.aud.music.enabled = false;
        Debug.Log("onInterstitialShownEvent: " + adUnitId);
    }

    void onInterstitialClickedEvent(string adUnitId)
    {
        Debug.Log("onInterstitialClickedEvent: " + adUnitId);
    }

    /// <summary>
    /// The timer is reset before CheckForInterstitial runs, so that call cannot show another
    /// interstitial unless the threshold is 0 or less.
    /// </summary>
    void onInterstitialDismissedEvent(string adUnitId)
    {
        Debug.Log("onInterstitialDismissedEvent: " + adUnitId);
        AudioManager.aud.music.enabled = true;
        AudioManager.aud.music.Play();
        interstitialTimer = 0;
        RALVENIXGameConstants.isInterstitialLoaded = false;
        RALVENIXGameConstants.isInterstitialRequested = false;
        CheckForInterstitial();
    }

    /// <summary>
    /// Unlike the fail and dismiss handlers, this one leaves isInterstitialLoaded and
    /// isInterstitialRequested as they were.
    /// </summary>
    void onInterstitialExpiredEvent(string adUnitId)
    {
        AudioManager.aud.music.enabled = true;
        AudioManager.aud.music.Play();
        Debug.Log("onInterstitialExpiredEvent: " + adUnitId);
        CheckForInterstitial();
    }
    // Rewarded Video Event Handlers

    void onRewardedVideoLoadedEvent(string adUnitId)
    {
        Debug.Log("onRewardedVideoLoadedEvent: " + adUnitId);
    }

    void onRewardedVideoFailedEvent(string errorMsg)
    {
        Debug.Log("onRewardedVideoFailedEvent: " + errorMsg);
    }

    void onRewardedVideoExpiredEvent(string adUnitId)
    {
        Debug.Log("onRewardedVideoExpiredEvent: " + adUnitId);
    }

    void onRewardedVideoShownEvent(string adUnitId)
    {
        Debug.Log("onRewardedVideoShownEvent: " + adUnitId);
    }

    void onRewardedVideoFailedToPlayEvent(string errorMsg)
    {
        Debug.Log("onRewardedVideoFailedToPlayEvent: " + errorMsg);
    }

    /// <summary>
    /// Set to true when a MoPub rewarded reward arrives. Nothing in this class sets it back to
    /// false.
    /// </summary>
    public static bool GA_ReviveUsed = false;

    void onRewardedVideoReceivedRewardEvent(MoPubManager.RewardedVideoData rewardedVideoData)
    {
        Debug.Log("onRewardedVideoReceivedRewardEvent: " + rewardedVideoData);
        GA_ReviveUsed = true;
    }

    void onRewardedVideoClosedEvent(string adUnitId)
    {
        Debug.Log("onRewardedVideoClosedEvent: " + adUnitId);
    }

    void onRewardedVideoLeavingApplicationEvent(string adUnitId)
    {
        Debug.Log("onRewardedVideoLeavingApplicationEvent: " + adUnitId);
    }

    /////SUPERSONIC REWARDED

    // Rewarded video
    void RewardedVideoInitSuccessEvent()
    {
        Debug.Log("Init rewarded video Success ");
    }

    void RewardedVideoInitFailEvent(IronSourceError error)
    {
        Debug.Log("Init rewarded video error ");
    }

    /// <summary>
    /// Each opened rewarded video counts as one impression, and the count is sent as a user
    /// property.
    /// </summary>
    void RewardedVideoAdOpenedEvent()
    {
        RALVENIXGameConstants.RewardImpression++;
        GAHelper.UserProperty("rewarded_impression", RALVENIXGameConstants.RewardImpression.ToString());
        Debug.Log("RewardedVideoAdOpenedEvent");
    }

    /// <summary>
    /// Runs on close whether or not a reward was granted. It resumes a paused game and turns the
    /// audio source back on, which ShowRewardedVideo turned off.
    /// </summary>
    void RewardedVideoAdClosedEvent()
    {
        Debug.Log("RewardedVideoAdClosedEvent");
        if (Pause.pause != null)
        {
            Pause.pause.Resume();
        }

        if (GameManager.gameManager != null)
            GameManager.gameManager.GetComponent<AudioSource>().enabled = true;
    }

    /// <summary>
    /// The no-ads events are logged only when no video is available and neither the store reward
    /// nor the double-coin flag is set.
    /// </summary>
    void VideoAvailabilityChangedEvent(bool available)
    {
        Debug.Log("VideoAvailabilityChangedEvent");
        if (!available && !RALVENIXGameConstants.isRewardFromStore && !RALVENIXGameConstants.isDoubleCoin)
        {
            GAHelper.LogEvent("revive", "no_ads", 1);
            GAHelper.LogEvent("no_ads_available");
        }
    }

    void VideoStartEvent()
    {
        Debug.Log("VideoStartEvent");
    }

    void VideoEndEvent()
    {
        Debug.Log("VideoEndEvent");
    }

    /// <summary>
    /// Flags are checked in order: store reward, then double coins, then revive. Each branch clears
    /// only its own flag, so if both flags were set, the store branch runs and isDoubleCoin stays
    /// set for the next reward. Resetting the timer stops an interstitial from following straight
    /// after the video.
    /// </summary>
    void RewardedVideoAdRewardedEvent(IronSourcePlacement placement)
    {
        Debug.Log("RewardedVideoAdRewardedEvent");
        RALVENIXGameConstants.VideosWatched++;
        GAHelper.UserProperty("watched_video", RALVENIXGameConstants.VideosWatched.ToString());
        interstitialTimer = 0;
        if (RALVENIXGameConstants.isRewardFromStore)
        {
            RALVENIXGameConstants.isRewardFromStore = false;
            // Adds the reward to the saved balance; with a balance of 100 and RewardVideo_Coins of
            // 50, 150 is written under KEY_COINBALANCE.
            P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + RALVENIXGameConstants.RewardVideo_Coins);
        }
        else if (RALVENIXGameConstants.isDoubleCoin)
        {
            RALVENIXGameConstants.isDoubleCoin = false;
            GameOver._inst.RewardDoubleCoins();
            RALVENIXGameConstants.CoinsDoubled++;
            GAHelper.UserProperty("double_coin", RALVENIXGameConstants.CoinsDoubled.ToString());
        }
        else
        {
            if (Pause.pause != null)
            {
                Pause.pause.Resume();
            }
            // Without a live GameManager there is no level to revive.
            if (GameManager.gameManager == null)
                return;
            // The revive stops the car, sets currentDamage to maxDamage, counts the revive, swaps
            // the revive panel for the on-screen UI and puts the game back into the INGAME state.
            GameManager.gameManager.myCarRigidbody.velocity = Vector3.zero;
            GameManager.gameManager.currentDamage = GameManager.gameManager.maxDamage;
            RALVENIXGameConstants.reviveCounter++;
            UIManager.ui.onScreenUIPanel.SetActive(true);
            UIManager.ui.revivePanel.SetActive(false);
            UIManager.ui.UpdateDamage();
            GameManager.gameManager.currentGameState = GameManager.AllGameStates.INGAME;
            RALVENIXGameConstants.gameOverByPedestrian = false;
        }
    }

    void InterstitialInitSuccessEvent()
    {
        Debug.Log("InterstitialInitSuccessEvent");
    }

    /// <summary>
    /// Both flags are cleared for any load failure. A re-init happens only when the description
    /// contains the exact initialization-order message; any other error is just logged.
    /// </summary>
    void InterstitialLoadFailedEvent(IronSourceError error)
    {
        Debug.Log("InterstitialLoadFailedEvent, code: " + error.getCode() + ", description : " + error.getDescription());
        RALVENIXGameConstants.isInterstitialLoaded = false;
        RALVENIXGameConstants.isInterstitialRequested = false;
        if (error.getDescription().Contains("loadInterstitial can't be called before the Interstitial ad unit initialization completed successfully"))
        {
            Debug.Log("initialization completed successfully");
            // This call re-inits ironSource for the interstitial unit that was not yet initialised.
            IronSource.Agent.init(RALVENIXGameConstants.SUPERSONIC_APPLICATION_KEY, IronSourceAdUnits.INTERSTITIAL);
        }
    }

    void InterstitialShowSuccessEvent()
    {
        Debug.Log("InterstitialShowSuccessEvent");
    }

    /// <summary>
    /// The flags are cleared before CheckForInterstitial runs, but that check reads
    /// GalriTraUtils.THIS.isFullLoaded, not these flags.
    /// </summary>
    void InterstitialShowFailEvent(IronSourceError error)
    {
        RALVENIXGameConstants.isInterstitialLoaded = false;
        RALVENIXGameConstants.isInterstitialRequested = false;
        CheckForInterstitial();
        Debug.Log("Supersonic InterstitialShowFailEvent, code :  " + error.getCode() + ", description : " + error.getDescription());
    }

    void ISAvailability(bool available)
    {
    }

    void InterstitialAdClickedEvent()
    {
        Debug.Log("InterstitialAdClickedEvent");
    }

    /// <summary>
    /// Handles the ironSource close the same way onInterstitialDismissedEvent handles the MoPub
    /// one, except that it does not touch the music.
    /// </summary>
    void InterstitialAdClosedEvent()
    {
        Debug.Log("Supersonic InterstitialAdClosedEvent");
        RALVENIXGameConstants.isInterstitialLoaded = false;
        RALVENIXGameConstants.isInterstitialRequested = false;
        interstitialTimer = 0;
        CheckForInterstitial();
    }

    void InterstitialInitFailEvent(IronSourceError error)
    {
        Debug.Log("InterstitialInitFailEvent, code :  " + error.getCode() + ", description : " + error.getDescription());
    }

    /// <summary>
    /// Marks an interstitial as loaded and no longer pending, like onInterstitialLoadedEvent but
    /// without counting an impression.
    /// </summary>
    void InterstitialReadyEvent()
    {
        RALVENIXGameConstants.isInterstitialLoaded = true;
        RALVENIXGameConstants.isInterstitialRequested = false;
        Debug.Log("Supersonic  InterstitialReadyEvent");
    }

    void InterstitialAdOpenedEvent()
    {
        Debug.Log("InterstitialAdOpenedEvent");
    }
}
