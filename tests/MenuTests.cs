/*
 * Checks the menu scene that the base constructor starts. It covers the play button's slide-in,
 * the Escape exit popup in its native and HTML forms, the more-games link, and the switch to the
 * game scene while the loading bar fills. Time advances only through Host.Run.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Game
{
	[Fact]
	public void ThePlayButtonSlidesInOverOneSecond()
	{
		// Halfway through, the button is between -250 and -150 on x, and it rests at 0 after one
		// second.
		Host.Run(0.5f);
		Assert.InRange(Find("PlayButton").transform.position.x, -250, -150);
		Host.Run(0.5f);
		Assert.Equal(0, Find("PlayButton").transform.position.x);
	}

	[Fact]
	public void EscapeOpensTheNativeExitPopupAndCloseHidesIt()
	{
		Program.Run("key Escape");
		Assert.True(Find("AlertPopup").activeSelf);
		// The native popup shrinks the background to half height and raises the headline to 130.
		Assert.Equal(0.5f, Find("Background").transform.localScale.y);
		Assert.Equal(130, Find("Headline").transform.localPosition.y);
		Program.Run("click Menu ExitCode ClosePopup");
		Assert.False(Find("AlertPopup").activeSelf);
	}

	[Fact]
	public void WithHtmlAdsTheExitPopupIsTheHtmlOne()
	{
		// With HTML ads on, Escape opens the HTML exit popup at full background height, and the
		// other HTML panels stay off.
		Program.Run("set Ads AdController showHtmlAd true");
		Program.Run("key Escape");
		Assert.False(Find("HTMLInterstitial").activeSelf || Find("OfferWall").activeSelf);
		Assert.True(Find("PopupExitHtml").activeSelf);
		Assert.Equal(1, Find("Background").transform.localScale.y);
		Program.Run("click Menu ExitCode ClosePopup");
		Assert.False(Find("PopupExitHtml").activeSelf || Find("AlertPopup").activeSelf);
	}

	[Fact]
	public void MoreGamesClosesThePopupAndOpensTheUrl()
	{
		Program.Run("key Escape");
		// MoreGames logs the URL it opens and closes the popup.
		Assert.Contains("Open URL: https://example.com/more-games", Output(() => Program.Run("click Menu ExitCode MoreGames")));
		Assert.False(Find("AlertPopup").activeSelf);
	}

	[Fact]
	public void PlayLoadsTheGameSceneWhileTheBarFills()
	{
		Image bar = Find("Bar").GetComponent<Image>();
		Assert.Contains("Sound: click", Output(() => Program.Run("click Menu ExitCode GoToMap")));
		Assert.True(Find("LoadingScreen").activeSelf);
		Assert.False(Find("Players").activeSelf);
		// 0.04 s is enough for the bar to reach 0.9 and for the menu to be replaced by the game
		// scene.
		Host.Run(0.04f);
		Assert.Equal(0.9f, bar.fillAmount);
		Assert.NotNull(Find("LevelManager"));
		Assert.Null(Find("Menu"));
	}

	[Fact]
	public void TheTargetHolderSurvivesTheLoadAndItsLevelIsTheGames()
	{
		// The level set on TargetHolder before loading becomes the game's current level, and the
		// TargetHolder object survives the scene change.
		TargetHolder.level = 3;
		LoadGame();
		Assert.NotNull(Find("TargetHolder"));
		Assert.Equal(3, LevelManager.THIS.currentLevel);
	}
}
