/*
 * Exercises the ad controller, its Facebook companion and the remote settings wrapper by driving
 * the running program with text commands or direct calls. Each test captures console output and
 * checks the logged ad events, the coins and lives granted, and the fromBooster and noAdResume
 * flags. Host.Run and Host.Frame advance time, so an ad only becomes available after the test lets
 * enough time pass.
 */
using AppBrainSdk;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class AdTests : Game
{
	/// <summary>
	/// Expected log line when the AdMob interstitial is shown; tests match it as a substring of the
	/// captured output.
	/// </summary>
	const string Interstitial = "AdMob InterstitialAd YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID: shown";
	const string FBInterstitial = "Audience Network InterstitialAd YOUR_FACEBOOK_INTERSTITIAL_PLACEMENT_ID: shown";

	[Fact]
	public void RemoteSettingsReadsTheJavaObject()
	{
		// Get returns the value stored under a key, or the supplied default when the key is
		// absent.
		RemoteSettings settings = new RemoteSettings(new AndroidJavaObject(new JavaSettings(new Dictionary<string, string> { ["color"] = "red" })));
		Assert.Equal("red", settings.Get("color"));
		Assert.Equal("blue", settings.Get("size", "blue"));
	}

	[Fact]
	public void AFailingRemoteSettingsCallLogsAndFallsBack()
	{
		// Wrapping a plain object makes every underlying get call fail, so Get falls back to its
		// default: an empty string when none is given.
		RemoteSettings settings = new RemoteSettings(new AndroidJavaObject(new object()));
		string log = Output(() =>
		{
			Assert.Equal("", settings.Get("color"));
			Assert.Equal("blue", settings.Get("color", "blue"));
		});
		// Splitting on the error text and subtracting one counts its occurrences. Two logged
		// errors give three pieces, and 3 - 1 = 2, one for each failed Get.
		Assert.Equal(2, log.Split("Error: java.lang.NoSuchMethodError: get").Length - 1);
	}

	[Fact]
	public void OneAdControllerPreloadsAndShowsAnInterstitialOnResume()
	{
		// Starting the program preloads two ads, each logging ": loaded".
		Assert.Equal(2, Output(Program.Start).Split(": loaded").Length - 1);
		LoadGame();
		// After the game scene loads, no separate GameAds object exists, and the controller on the
		// Ads object is the static one.
		Assert.Null(Find("GameAds"));
		Assert.Same(Find("Ads").GetComponent<AdController>(), Ads);
		Assert.Contains(Interstitial, Output(() => Program.Run("resume")));
	}

	[Fact]
	public void EitherFlagSuppressesTheResumeInterstitial()
	{
		Ads.noAdResume = true;
		Assert.DoesNotContain(Interstitial, Output(() => Program.Run("resume")));
		// noAdResume is cleared before fromBooster is set, so each flag is tested on its own.
		Ads.noAdResume = false;
		Ads.fromBooster = true;
		Assert.DoesNotContain(Interstitial, Output(() => Program.Run("resume")));
	}

	[Fact]
	public void ClosingABoosterInterstitialAddsCoinsOnce()
	{
		Ads.fromBooster = true;
		Ads.noAdResume = true;
		// The first click only loads the interstitial. The second shows it, and closing it grants
		// one coin and clears both flags.
		Assert.Contains("Admob - HandleInterstitialLoaded", Output(() => Program.Run("click Ads AdController ShowAdmobInterstitial")));
		Program.Run("click Ads AdController ShowAdmobInterstitial");
		Assert.Equal(1, InitScript.Instance.coins);
		Assert.False(Ads.fromBooster || Ads.noAdResume);
	}

	[Fact]
	public void ClosingTheRewardedInterstitialLoadsAnotherAndGrantsItsReward()
	{
		// Closing the rewarded interstitial starts a new load. Without fromBooster, the reward is
		// a life rather than coins.
		Assert.Contains("R HandleAdLoaded", Output(() => Program.Run("click Ads AdController ShowRewardedInterstitial")));
		Assert.Equal(1, InitScript.Instance.lives);
		Assert.Equal(0, InitScript.Instance.coins);
	}

	[Fact]
	public void TheAdmobBannerLoadsAtTheBottomAndGoes()
	{
		Assert.Contains("BannerView YOUR_ANDROID_BANNER_AD_UNIT_ID: loaded, shown at Bottom", Output(Ads.ShowAdmobBanner));
		Assert.Contains("destroyed", Output(Ads.HideAdmobBanner));
		Assert.Contains("destroyed", Output(Ads.DestroyAdmobBanner));
	}

	[Fact]
	public void TheNativeAdLoadsHiddenOrVisibleShowsAndIsDestroyed()
	{
		// Carriage returns are stripped so the check holds with either line ending. The plain
		// request leaves the native ad hidden, while the pause variant does not log "hidden".
		Assert.EndsWith("hidden\n", Output(Ads.RequestNativeExpressAdView).Replace("\r", ""));
		Assert.Contains("shown at Center", Output(Ads.showNativeAdmob));
		Assert.Contains("destroyed", Output(Ads.HideNativeAdmob));
		Assert.DoesNotContain("hidden", Output(Ads.RequestNativeExpressAdViewPause));
	}

	[Fact]
	public void TheFacebookInterstitialLoadsAfterStartAndShows()
	{
		// At 3.4 s the Facebook interstitial is not ready yet, so AdMob stands in. At 3.6 s the
		// Facebook one shows, sets noAdResume, and the next frame clears it.
		Host.Run(3.4f);
		Assert.Contains(Interstitial, Output(() => Program.Run("click Ads InGameFBAd ShowFBInterstitial")));
		Host.Run(0.2f);
		Assert.Contains(FBInterstitial, Output(() => Program.Run("click Ads InGameFBAd ShowFBInterstitial")));
		Assert.True(Ads.noAdResume);
		Host.Frame();
		Assert.False(Ads.noAdResume);
		Assert.Contains(FBInterstitial, Output(() => Program.Run("click Ads InGameFBAd ShowOnlyFBInterstitial")));
	}

	[Fact]
	public void WithNoFacebookAdLoadedAdmobStandsInOnlyWhenOn()
	{
		// With admobOn false and no Facebook ad loaded, neither call shows anything.
		Ads.admobOn = false;
		Assert.Equal("", Output(() => { InGameFBAd.instance.ShowFBInterstitial(); InGameFBAd.instance.ShowRewadFBInterstitial(); }));
		Ads.admobOn = true;
		Ads.fromBooster = true;
		// With AdMob standing in, the booster call grants a coin and the following call grants a
		// life.
		Program.Run("click Ads InGameFBAd ShowRewadFBInterstitial");
		Assert.Equal(1, InitScript.Instance.coins);
		Program.Run("click Ads InGameFBAd ShowRewadFBInterstitial");
		Assert.Equal(1, InitScript.Instance.lives);
	}

	[Fact]
	public void TheFacebookRewardedImpressionGrantsCoinsForABoosterElseTheReward()
	{
		// 3.6 s is enough for the Facebook rewarded ad to load. A frame after each click lets the
		// impression grant its reward, ending with one coin, one life and fromBooster cleared.
		Host.Run(3.6f);
		Ads.fromBooster = true;
		Program.Run("click Ads InGameFBAd ShowRewadFBInterstitial");
		Host.Frame();
		Assert.Equal(1, InitScript.Instance.coins);
		Program.Run("click Ads InGameFBAd ShowRewadFBInterstitial");
		Host.Frame();
		Assert.Equal((1, 1, false), (InitScript.Instance.coins, InitScript.Instance.lives, Ads.fromBooster));
	}

	[Fact]
	public void TheFacebookBannerShowsOnceLoadedOrFallsBackToAdmob()
	{
		Program.Run("click Ads InGameFBAd LoadFBBanner");
		// The Facebook banner appears on the frame after loading, and HideBanner disposes it.
		Assert.Contains("AdView YOUR_FACEBOOK_BANNER_PLACEMENT_ID: shown at y 640", Output(Host.Frame));
		Assert.Contains("disposed", Output(() => Program.Run("click Ads InGameFBAd HideBanner")));
		// After the FBBanner setting is changed, the same load falls back to the AdMob bottom
		// banner.
		Program.Run("set Ads AdController FBBanner");
		Program.Run("click Ads InGameFBAd LoadFBBanner");
		Assert.Contains("BannerView YOUR_ANDROID_BANNER_AD_UNIT_ID: loaded, shown at Bottom", Output(Host.Frame));
	}
}
