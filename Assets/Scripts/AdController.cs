/*
 * Keeps one AdController alive across scene loads and manages AdMob banner, interstitial,
 * reward-interstitial and native express ads through it. When admobOn is set, Start requests both
 * interstitial kinds. Each interstitial is reloaded from its own close handler, so one is normally
 * waiting for the next show. Resuming the app shows the plain interstitial unless noAdResume or
 * fromBooster is set. A close of that interstitial with fromBooster set grants coinReward coins
 * through CheckForReward. Banner and native views are destroyed before they are replaced, so each
 * has at most one live instance held in its field.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;
public class AdController: MonoBehaviour {
    /// <summary>
    /// Singleton reference set by the first instance to run Awake; other scripts reach the ads
    /// through it.
    /// </summary>
    public static AdController controller;
    /// <summary>
    /// Checked only in Start: when false, neither interstitial is created, so their fields stay
    /// null until a load method is called directly.
    /// </summary>
    public bool admobOn = true;
    public bool facebookOn = true;
    /// <summary>
    /// Number of coins passed to InitScript.Instance.AddCoins each time CheckForReward runs.
    /// </summary>
    public int coinReward = 1;
    /// <summary>
    /// Set by callers before showing the plain interstitial; it both suppresses the resume ad and
    /// makes the next close of that interstitial grant coinReward.
    /// </summary>
    public bool fromBooster = false;
    /// <summary>
    /// While true, resuming the app shows no interstitial; only CheckForReward clears it.
    /// </summary>
    public bool noAdResume = false;
    public bool showHtmlAd = false;

    [Space(20)]
    public string iosBanner;
    public string iosInterstitial;
    public string iosInterstitialReward;

    public string androidBanner = "YOUR_ANDROID_BANNER_AD_UNIT_ID";
    public string androidInterstitial = "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID";
    public string androidInterstitialReward = "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID";
    public string nativeAndroidAd = "YOUR_ANDROID_NATIVE_AD_UNIT_ID";

    public string FBBanner = "YOUR_FACEBOOK_BANNER_PLACEMENT_ID";
    public string FBInterstitial = "YOUR_FACEBOOK_INTERSTITIAL_PLACEMENT_ID";
    #region ADMOB
    /// <summary>
    /// Each of these fields holds the current instance; the load and request methods destroy the
    /// old one before assigning a new one.
    /// </summary>
    private BannerView bannerViewAdmob;
    private InterstitialAd interstitialAdMob;
    private InterstitialAd rewardInterstitial;
    private NativeExpressAdView nativeExpressAdView;

    void Awake() {
        // The first instance survives scene changes; a copy placed in a later scene destroys its
        // own GameObject, so the scene copy's settings are ignored.
        if(controller == null) {
            DontDestroyOnLoad(gameObject);
            controller = this;
        } else if(controller != this) {
            Destroy(gameObject);
        }
    }
    void Start() {
        if(admobOn) {
            loadAdmobInterstitial();
            CreateNewRewardInterstitial();
        }
    }
    /// <summary>
    /// Unity calls this with true on pause and false on resume; only resume does anything beyond
    /// logging.
    /// </summary>
    void OnApplicationPause(bool pauseStatus) {
        if(pauseStatus) {
            Debug.Log("GamePaused");
        } else {
            // fromBooster is cleared only in HandleInterstitialClosed and noAdResume only in
            // CheckForReward, so either flag blocks every resume ad until that point is reached.
            if(noAdResume || fromBooster) {
                Debug.Log("GameResumed return " + noAdResume);
                Debug.Log("GameResumed return from booster " + fromBooster);
                return;
            }
            Debug.Log("GameResumed " + noAdResume);
            // Shows only an interstitial that has finished loading; a resume before the load
            // completes shows nothing.
            ShowAdmobInterstitial();
        }
    }
    /// <summary>
    /// Destroys any earlier banner, then creates a new bottom banner. Load errors arrive
    /// through HandleAdFailedToLoad, and exceptions during setup are swallowed.
    /// </summary>
    public void LoadAdmodBanner() {
        try {
            HideAdmobBanner();
            // Create a banner at the bottom of the screen.
            bannerViewAdmob = new BannerView(androidBanner, AdSize.Banner, AdPosition.Bottom);

            // Register for ad events.
            bannerViewAdmob.OnAdLoaded += HandleAdLoaded;
            // Load failures are only logged; no retry is made for the banner.
            bannerViewAdmob.OnAdFailedToLoad += HandleAdFailedToLoad;
            bannerViewAdmob.OnAdOpening += HandleAdOpened;
            bannerViewAdmob.OnAdClosed += HandleAdClosed;
            bannerViewAdmob.OnAdLeavingApplication += HandleAdLeftApplication;

            // Load a banner ad.
            bannerViewAdmob.LoadAd(createAdRequest());
        } catch {
        }
    }

    /// <summary>
    /// Every banner, interstitial and native load goes through this builder, so the test device
    /// registration applies to all requests.
    /// </summary>
    AdRequest createAdRequest() {
        return new AdRequest.Builder().AddTestDevice("YOUR_TEST_DEVICE_ID").Build();
    }
    #region INTERSTITIAL
    public void loadAdmobInterstitial() {
        try {
            // Destroys the previous interstitial before replacing it, so only one plain
            // interstitial is held at a time.
            if(interstitialAdMob != null) {
                interstitialAdMob.Destroy();
            }
            interstitialAdMob = new InterstitialAd(androidInterstitial);
            interstitialAdMob.OnAdLoaded += HandleInterstitialLoaded;
            interstitialAdMob.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
            interstitialAdMob.OnAdOpening += HandleInterstitialOpened;
            interstitialAdMob.OnAdClosed += HandleInterstitialClosed;
            interstitialAdMob.OnAdLeavingApplication += HandleInterstitialLeftApplication;

            // Load an interstitial ad
            interstitialAdMob.LoadAd(createAdRequest());
        } catch {
        }
    }

    /// <summary>
    /// Unlike loadAdmobInterstitial, this has no try/catch, so exceptions during creation or
    /// loading reach the caller.
    /// </summary>
    public void CreateNewRewardInterstitial() {
        print("Admob - CreateNewRewardInterstitial");
        if(rewardInterstitial != null) {
            rewardInterstitial.Destroy();
        }
        // Uses the androidInterstitialReward unit id, so this second interstitial is loaded
        // separately from interstitialAdMob.
        rewardInterstitial = new InterstitialAd(androidInterstitialReward);
        rewardInterstitial.OnAdLoaded += this.HandleAdLoadedR;
        rewardInterstitial.OnAdFailedToLoad += this.HandleAdFailedToLoadR;
        rewardInterstitial.OnAdOpening += this.HandleAdOpenedR;
        rewardInterstitial.OnAdClosed += this.HandleAdClosedR;
        rewardInterstitial.OnAdLeavingApplication += this.HandleAdLeftApplicationR;
        rewardInterstitial.LoadAd(createAdRequest());
    }

    /// <summary>
    /// If loadAdmobInterstitial never ran, the field is null and the exception from IsLoaded is
    /// swallowed here, so nothing is shown.
    /// </summary>
    public void ShowAdmobInterstitial() {
        try {
            if(interstitialAdMob.IsLoaded()) {
                interstitialAdMob.Show();
            }
        } catch {
        }
    }

    /// <summary>
    /// Needs CreateNewRewardInterstitial to have run first, which Start does when admobOn is set; a
    /// not-yet-loaded ad is only logged.
    /// </summary>
    public void ShowRewardedInterstitial() {
        if(rewardInterstitial.IsLoaded()) {
            rewardInterstitial.Show();
        } else {
            print("Admob - Reward Ad not Loaded");
        }
    }

    #endregion

    #region NATIVE_AD
    /// <summary>
    /// Creates a 360x320 native express view at screen center and leaves it visible; it differs
    /// from RequestNativeExpressAdView only in not hiding it afterwards.
    /// </summary>
    public void RequestNativeExpressAdViewPause() {
        Debug.Log("Adunit Id - " + nativeAndroidAd);
        HideNativeAdmob();
        this.nativeExpressAdView =
                        new NativeExpressAdView(nativeAndroidAd, new AdSize(360, 320),
                                AdPosition.Center);
        // Called when an ad request has successfully loaded.
        this.nativeExpressAdView.OnAdLoaded +=
                        this.HandleNativeExpressAdLoaded;
        // Called when an ad request failed to load.
        this.nativeExpressAdView.OnAdFailedToLoad +=
                        this.HandleNativeExpresseAdFailedToLoad;
        // Called when an ad is clicked.
        this.nativeExpressAdView.OnAdOpening +=
                        this.HandleNativeExpressAdOpened;
        // Called when the user returned from the app after an ad click.
        this.nativeExpressAdView.OnAdClosed +=
                        this.HandleNativeExpressAdClosed;
        // Called when the ad click caused the user to leave the application.
        this.nativeExpressAdView.OnAdLeavingApplication +=
                        this.HandleNativeExpressAdLeftApplication;
        // Load the ad into the native express ad view.
        this.nativeExpressAdView.LoadAd(createAdRequest());
    }
    /// <summary>
    /// Loads the same native view as RequestNativeExpressAdViewPause, but it stays hidden until
    /// showNativeAdmob is called.
    /// </summary>
    public void RequestNativeExpressAdView() {
        Debug.Log("Adunit Id - " + nativeAndroidAd);
        HideNativeAdmob();
        this.nativeExpressAdView =
                        new NativeExpressAdView(nativeAndroidAd, new AdSize(360, 320),
                                AdPosition.Center);
        // Called when an ad request has successfully loaded.
        this.nativeExpressAdView.OnAdLoaded +=
                        this.HandleNativeExpressAdLoaded;
        // Called when an ad request failed to load.
        this.nativeExpressAdView.OnAdFailedToLoad +=
                        this.HandleNativeExpresseAdFailedToLoad;
        // Called when an ad is clicked.
        this.nativeExpressAdView.OnAdOpening +=
                        this.HandleNativeExpressAdOpened;
        // Called when the user returned from the app after an ad click.
        this.nativeExpressAdView.OnAdClosed +=
                        this.HandleNativeExpressAdClosed;
        // Called when the ad click caused the user to leave the application.
        this.nativeExpressAdView.OnAdLeavingApplication +=
                        this.HandleNativeExpressAdLeftApplication;

        // Load the ad into the native express ad view.
        this.nativeExpressAdView.LoadAd(createAdRequest());
        // Hidden right after the load request, so the ad loads in the background while off screen.
        nativeExpressAdView.Hide();
    }
    #endregion
    /// <summary>
    /// Showing means loading a fresh banner; LoadAdmodBanner destroys any earlier one first, so
    /// repeated calls never stack banners.
    /// </summary>
    public void ShowAdmobBanner() {
        // Request a banner ad.
        try {
            LoadAdmodBanner();
        } catch {
        }
    }

    /// <summary>
    /// Destroys the banner instead of hiding it, so showing it again needs a new load through
    /// ShowAdmobBanner.
    /// </summary>
    public void HideAdmobBanner() {
        if(bannerViewAdmob != null) {
            bannerViewAdmob.Destroy();
        }
    }

    /// <summary>
    /// Exceptions from Destroy are caught and logged, so callers such as the request methods
    /// continue with the new view.
    /// </summary>
    public void HideNativeAdmob() {
        try {
            if(nativeExpressAdView != null) {
                Debug.Log("Try - HideNativeAdmob");
                nativeExpressAdView.Destroy();
            }
        } catch {
            Debug.Log("Catch - HideNativeAdmob");
        }
    }

    /// <summary>
    /// Does nothing when no native view has been requested yet.
    /// </summary>
    public void showNativeAdmob() {
        try {
            if(nativeExpressAdView != null) {
                Debug.Log("Try - showNativeAdmob");
                nativeExpressAdView.Show();
            }
        } catch {
            Debug.Log("Catch - showNativeAdmob");
        }
    }

    /// <summary>
    /// Has no null check, unlike HideAdmobBanner, so a banner must already exist from
    /// LoadAdmodBanner.
    /// </summary>
    public void DestroyAdmobBanner() {
        bannerViewAdmob.Destroy();
    }
    #region AD_HANDLERS
    public void HandleAdLoaded(object sender, EventArgs args) {
        MonoBehaviour.print("Admob - HandleAdLoaded event received.");
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
        MonoBehaviour.print(
                        "Admob - HandleFailedToReceiveAd event received with message: "
                        + args.Message);
    }

    public void HandleAdOpened(object sender, EventArgs args) {
        MonoBehaviour.print("Admob - HandleAdOpened event received");
    }


    public void HandleAdClosed(object sender, EventArgs args) {
        MonoBehaviour.print("Admob - HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, EventArgs args) {
        MonoBehaviour.print("Admob - HandleAdLeftApplication event received");
    }
    // Interstitial
    public void HandleInterstitialLoaded(object sender, EventArgs args) {
        MonoBehaviour.print("Admob - HandleInterstitialLoaded event received.");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
        MonoBehaviour.print(
                        "Admob - HandleInterstitialFailedToLoad event received with message: "
                        + args.Message);
    }

    public void HandleInterstitialOpened(object sender, EventArgs args) {
        MonoBehaviour.print("Admob - HandleInterstitialOpened event received");
    }

    public void HandleInterstitialClosed(object sender, EventArgs args) {
        MonoBehaviour.print("Admob - HandleInterstitialClosed event received");
        // Example: with fromBooster set to true and coinReward 1, the first close clears the flag
        // and adds 1 coin. A later close with the flag still false adds nothing, so each booster
        // request pays once.
        if(fromBooster) {
            fromBooster = false;
            CheckForReward();
        }
        // Each close destroys this interstitial and loads a new one, so the next ShowAdmobInterstitial
        // has a fresh ad to show.
        loadAdmobInterstitial();
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args) {
        MonoBehaviour.print("Admob - HandleInterstitialLeftApplication event received");
    }
    // Native  
    public void HandleNativeExpressAdLoaded(object sender, EventArgs args) {
        MonoBehaviour.print(
                        "Admob - HandleNativeExpressAdAdLoaded event received");
    }

    public void HandleNativeExpresseAdFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
        MonoBehaviour.print(
                        "Admob - HandleNativeExpressAdFailedToReceiveAd event received with message: "
                        + args.Message);
    }

    public void HandleNativeExpressAdOpened(object sender, EventArgs args) {
        MonoBehaviour.print("Admob - HandleNativeExpressAdAdOpened event received");
    }

    public void HandleNativeExpressAdClosed(object sender, EventArgs args) {
        MonoBehaviour.print("Admob - HandleNativeExpressAdAdClosed event received");
    }

    public void HandleNativeExpressAdLeftApplication(object sender, EventArgs args) {
        MonoBehaviour.print(
                        "Admob - HandleNativeExpressAdAdLeftApplication event received");
    }

    // Reward interstitial
    public void HandleAdLoadedR(object sender, EventArgs args) {
        MonoBehaviour.print("Admob - R HandleAdLoaded event received.");
    }

    public void HandleAdFailedToLoadR(object sender, AdFailedToLoadEventArgs args) {
        MonoBehaviour.print(
                        "Admob - R HandleFailedToReceiveAd event received with message: "
                        + args.Message);
    }

    public void HandleAdOpenedR(object sender, EventArgs args) {
        MonoBehaviour.print("Admob - R HandleAdOpened event received");
    }

    void HandleAdClosingAdR(object sender, EventArgs args) {
        MonoBehaviour.print("Admob - R HandleAdClosing event received");
    }

    /// <summary>
    /// Runs when the reward interstitial is dismissed; coins are not added here but left to
    /// InitScript.Instance.CheckRewardedAds.
    /// </summary>
    void HandleAdClosedR(object sender, EventArgs args) {
        MonoBehaviour.print("Admob - R HandleAdClosed event received " + noAdResume);
        // Replaces the shown ad before notifying InitScript, so a new reward ad is already loading
        // when that call runs.
        CreateNewRewardInterstitial();
        InitScript.Instance.CheckRewardedAds();
    }

    void HandleAdLeftApplicationR(object sender, EventArgs args) {
        MonoBehaviour.print("Admob - R HandleAdLeftApplication event received");
    }
    #endregion
    #endregion

    /// <summary>
    /// Also clears noAdResume, so after a reward the next app resume can show the plain
    /// interstitial again.
    /// </summary>
    public void CheckForReward() {
        noAdResume = false;
        InitScript.Instance.AddCoins(coinReward);
    }
}
