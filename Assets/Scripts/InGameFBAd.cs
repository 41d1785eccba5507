/*
 * Drives Audience Network ads: one banner and two interstitials. Awake publishes the component as
 * a static instance. Start runs a coroutine that waits 3.5 seconds and then loads both
 * interstitials if Facebook ads are enabled. Each show method displays a loaded ad, clears its
 * loaded flag and starts loading a replacement at once, or falls back to AdMob through
 * AdController. The reward interstitial's impression callback pays out the reward, and OnDestroy
 * disposes whatever ads exist.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using AudienceNetwork;
using AudienceNetwork.Utility;

public class InGameFBAd : MonoBehaviour
{

	/// <summary>
	/// Assigned in Awake, so a later instance overwrites an earlier one.
	/// </summary>
	public static InGameFBAd instance;

	AdView adView;
	InterstitialAd interstitialAd;
	InterstitialAd rewardinterstitialAd;

	/// <summary>
	/// These flags become true only in the load callbacks and are cleared when the matching ad is
	/// shown, so Show is called only on a loaded ad.
	/// </summary>
	bool isLoaded, isRLoaded;

	IEnumerator AdLoaderCustom;


	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		AdLoaderCustom = loadingFBAds();
		StopCoroutine(AdLoaderCustom);
		StartCoroutine(AdLoaderCustom);
	}

	IEnumerator loadingFBAds(){

		// If facebookOn is false once the wait ends, no interstitial is loaded here and the
		// coroutine does not try again.
		yield return new WaitForSeconds(3.5f);

		if (AdController.controller != null && AdController.controller.facebookOn) {
			LoadFBInterstitial();
			LoadFBRewardInterstitial();
		}

	}

	void OnDestroy ()
	{
		if (adView) {
			adView.Dispose ();
		}
		if (interstitialAd != null) {
			interstitialAd.Dispose ();
		}
		if (rewardinterstitialAd != null) {
			rewardinterstitialAd.Dispose ();
		}
	}

	public void LoadFBBanner()
	{
		if (AdController.controller != null) {
			Debug.Log ("FB - Loading banner ad...");
			this.adView = new AdView (AdController.controller.FBBanner, AdSize.BANNER_HEIGHT_50);
			this.adView.Register (this.gameObject);

			this.adView.AdViewDidLoad = delegate () {
				Debug.Log("FB - Ad view loaded.");
				Debug.Log("Android Platform");
				this.adView.Show (AdUtility.height ());
			};

			// A failed banner falls back to the AdMob banner when admobOn is set.
			adView.AdViewDidFailWithError = delegate (string error){
				Debug.Log("FB - Ad view failed to load with error: " + error);
				if(AdController.controller.admobOn){
					AdController.controller.ShowAdmobBanner();
				}
			};

			adView.AdViewWillLogImpression = delegate () {
				Debug.Log("FB - Ad view logged impression.");
			};

			adView.AdViewDidClick = delegate () {
				Debug.Log("FB - Ad view clicked.");
			};

			adView.LoadAd ();
		}
	}

	public void HideBanner(){
		if (adView != null) {
			if (adView) {
				adView.Dispose ();
			}
		}
	}

	public void LoadFBInterstitial()
	{
		if (AdController.controller != null) {
			Debug.Log ("FB - Loading interstitial ad...");
			this.interstitialAd = new InterstitialAd (AdController.controller.FBInterstitial);
			this.interstitialAd.Register (this.gameObject);

			interstitialAd.InterstitialAdDidLoad = delegate () {
				Debug.Log("FB - Interstitial ad loaded.");
				isLoaded = true;
			};

			interstitialAd.InterstitialAdDidFailWithError = delegate (string error) {
				Debug.Log("FB - Interstitial ad failed to load with error: " + error);

			};

			interstitialAd.InterstitialAdWillLogImpression = delegate () {
				Debug.Log("FB - Interstitial ad logged impression.");
				// ShowFBInterstitial sets noAdResume to true on show, and the impression callback
				// resets it to false.
				AdController.controller.noAdResume = false;
			};

			interstitialAd.InterstitialAdDidClick = delegate () {
				Debug.Log("FB - Interstitial ad clicked.");
			};

			interstitialAd.LoadAd ();
		}
	}

	public void LoadFBRewardInterstitial()
	{
		if (AdController.controller != null) {
			Debug.Log ("FB - R Loading interstitial ad...");
			this.rewardinterstitialAd = new InterstitialAd (AdController.controller.FBInterstitial);
			this.rewardinterstitialAd.Register (this.gameObject);

			rewardinterstitialAd.InterstitialAdDidLoad = delegate () {
				Debug.Log ("FB - R Interstitial ad loaded.");
				isRLoaded = true;
			};

			rewardinterstitialAd.InterstitialAdDidFailWithError = delegate (string error) {
				Debug.Log ("FB - R Interstitial ad failed to load with error: " + error);

			};

			rewardinterstitialAd.InterstitialAdWillLogImpression = delegate () {
				Debug.Log ("FB - R Interstitial ad logged impression.");

				// fromBooster picks the payout: a booster request is cleared and paid by
				// CheckForReward, and any other request is handed to InitScript.
				if (AdController.controller.fromBooster) {
					AdController.controller.fromBooster = false;
					CheckForReward ();
				} else {
					InitScript.Instance.CheckRewardedAds ();
				}
			};

			rewardinterstitialAd.InterstitialAdDidClick = delegate () {
				Debug.Log ("FB - R Interstitial ad clicked.");
			};

			rewardinterstitialAd.LoadAd ();
		}
	}

	public void ShowFBInterstitial(){
		// Example: with isLoaded true, the ad shows, the flag clears and a fresh interstitial
		// starts loading. With it false, AdMob's interstitial is shown instead, but only when
		// admobOn is set.
		if(isLoaded){
			interstitialAd.Show();
			AdController.controller.noAdResume = true;
			isLoaded = false;
			LoadFBInterstitial();
		}else{
			if (AdController.controller != null && AdController.controller.admobOn) {
				AdController.controller.ShowAdmobInterstitial ();
			}
		}
	}

	public void ShowRewadFBInterstitial(){
		if(isRLoaded){
			AdController.controller.noAdResume = true;
			rewardinterstitialAd.Show();
			isRLoaded = false;
			LoadFBRewardInterstitial();
		}else{
			// With no FB reward ad loaded, a booster request falls back to an AdMob interstitial
			// and any other request to AdMob's rewarded interstitial.
			if (AdController.controller != null && AdController.controller.admobOn) {
				if (AdController.controller.fromBooster) {
					AdController.controller.ShowAdmobInterstitial();
				}else{
					AdController.controller.ShowRewardedInterstitial();
				}
			}
		}
	}

	/// <summary>
	/// Unlike ShowFBInterstitial, this shows nothing and leaves noAdResume unchanged when no ad is
	/// loaded.
	/// </summary>
	public void ShowOnlyFBInterstitial(){
		if(isLoaded){
			interstitialAd.Show();
			isLoaded = false;
			Debug.Log ("FB - Showing Interstitial");
		
			LoadFBInterstitial();
		}
	}

	/// <summary>
	/// Adds AdController's coinReward through InitScript and clears the noAdResume flag set when
	/// the reward ad was shown.
	/// </summary>
	public void CheckForReward(){
		InitScript.Instance.AddCoins (AdController.controller.coinReward);
		AdController.controller.noAdResume = false;
	}

}
