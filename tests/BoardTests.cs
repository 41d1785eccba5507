/*
 * Checks board behaviour in the game scene: rockets, match finding, boosts, the tutorial hand, the
 * boss animation, tutorial pages and the background. Tests recolour items on the 9×9 grid to set
 * up or avoid matches, run commands, and advance time with Host.Run. ItemAt reads null once a
 * square's item is destroyed.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BoardTests : Game
{
	/// <summary>
	/// Runs after the base constructor has started the menu, so every test begins in a freshly
	/// loaded game scene.
	/// </summary>
	public BoardTests() => LoadGame();

	[Fact]
	public void TheRocketClearsColumnZeroFromTheBottomThenRechecksMatches()
	{
		// A line of three in row 0 gives the post-rocket match check something to clear.
		foreach (int col in new[] { 3, 4, 5 }) ItemAt(col, 0).color = 7;
		Program.Run("show Rocket");
		// One frame in, only the row 8 item of column 0 is gone, and the row 0 match is still
		// waiting.
		Host.Frame();
		Assert.Null(ItemAt(0, 8));
		Assert.NotNull(ItemAt(0, 7));
		Assert.NotNull(ItemAt(4, 0));
		Host.Run(1);
		Assert.All(Enumerable.Range(0, 9), row => Assert.Null(ItemAt(0, row)));
		Assert.Null(ItemAt(4, 0));
		Assert.False(Find("Rocket").activeSelf);
	}

	[Fact]
	public void GetColumnSkipsAnEmptySquareTopFirst()
	{
		ItemAt(0, 4).DestroyItem(false, "", false, false);
		// GetColumn lists rows top-first and skips the square whose item was destroyed.
		Assert.Equal(new[] { 0, 1, 2, 3, 5, 6, 7, 8 }, LevelManager.THIS.GetColumn(0).Select(item => item.square.row));
	}

	[Fact]
	public void ALineOfThreeClearsInRowsAndColumnsAndTwoDoNot()
	{
		// A row of three, a column of three, and a pair that must survive: 81 - 6 = 75 items
		// remain.
		foreach (int col in new[] { 0, 1, 2 }) ItemAt(col, 0).color = 7;
		foreach (int row in new[] { 3, 4, 5 }) ItemAt(5, row).color = 8;
		foreach (int row in new[] { 0, 1 }) ItemAt(8, row).color = 9;
		LevelManager.THIS.FindMatches();
		Assert.Null(ItemAt(1, 0));
		Assert.Null(ItemAt(5, 4));
		Assert.NotNull(ItemAt(8, 0));
		Assert.Equal(9 * 9 - 6, LevelManager.THIS.GetItems().Count(item => item != null));
	}

	[Fact]
	public void TheBombBoostShowsTheBlastThenDestroysItsItem()
	{
		foreach (int col in new[] { 0, 1, 2 }) ItemAt(col, 0).color = 7;
		// The blast appears at once. After 1.3 s the explosion sound has played, (4,4) is
		// destroyed, and the prepared row 0 match is cleared as well.
		Program.Run("boost Bomb 4 4");
		Assert.NotNull(GameObject.Find("BlastBomb(Clone)"));
		string output = Output(() => Host.Run(1.3f));
		Assert.Contains("Sound: explosion", output);
		Assert.Null(GameObject.Find("BlastBomb(Clone)"));
		Assert.Null(ItemAt(4, 4));
		Assert.Null(ItemAt(0, 0));
		Assert.Null(Find("BoostAnimation"));
	}

	[Fact]
	public void TheRandomColorBoostShowsTheSpiralAndRecoloursTheItemsAround()
	{
		Item[] around = LevelManager.THIS.GetItemsAround(LevelManager.THIS.GetSquare(4, 4, true)).ToArray();
		// Setting colour 9 + col puts every neighbour outside 0–4 beforehand, so the range check
		// proves each surviving one was recoloured.
		foreach (Item item in around) item.color = 9 + item.square.col;
		Program.Run("boost Random_color 4 4");
		Assert.NotNull(GameObject.Find("SpiralEffect(Clone)"));
		Host.Run(1);
		Assert.Equal(8, around.Length);
		Assert.All(around.Where(item => item != null), item => Assert.InRange(item.color, 0, 4));
		Assert.Null(GameObject.Find("SpiralEffect(Clone)"));
	}

	[Fact]
	public void BoostHelpLeavesOneItemTappableOnLevelsOneAndTwo()
	{
		// Each case gives a level, the only item index whose collider stays enabled, and the
		// expected Hand height. Program.Start returns to the menu so the new level applies when
		// the game loads again.
		foreach ((int level, int index, float y) in new[] { (1, 40, -258f), (2, 4, 35f) })
		{
			Program.Start();
			TargetHolder.level = level;
			LoadGame();
			Program.Run("show BoostHelp");
			var colliders = LevelManager.THIS.GetItems().Select(item => item.GetComponent<BoxCollider2D>().enabled).ToList();
			Assert.Equal(new[] { index }, Enumerable.Range(0, 81).Where(i => colliders[i]));
			Assert.Equal(y, Find("Hand").transform.localPosition.y);
			Host.Run(1.5f);
			// After 1.5 s the hand has scaled to 0.75, compared to two decimal places.
			Assert.Equal(0.75f, Find("Hand").transform.localScale.x, 2);
		}
	}

	[Fact]
	public void TheBossSlidesDownShakesTheCameraAndResets()
	{
		Program.Run("click Boss BossAnimation MoveDownBoss");
		// At 0.5 s the boss sits at y 2 with its face shown. The camera is off x 4 while shaking,
		// and by 0.9 s it is back at (4, -4, -10).
		Host.Run(0.5f);
		Assert.Equal(2, Find("Boss").transform.localPosition.y);
		Assert.True(Find("BossFace").activeSelf);
		Host.Run(0.1f);
		Assert.NotEqual(4, Find("MainCamera").transform.position.x);
		Host.Run(0.3f);
		Assert.Equal("(4.00, -4.00, -10.00)", Find("MainCamera").transform.position.ToString());
		Program.Run("click Boss BossAnimation ResetBossPosition");
		Assert.Equal(8, Find("Boss").transform.localPosition.y);
	}

	[Fact]
	public void TutorialPagesStopAtBothEnds()
	{
		Image page = Find("Tutorial").GetComponent<Image>();
		// Back on the first page stays there, and Next stops at Page3.
		Program.Run("click Tutorial Tutorial Back");
		Assert.Equal("Page1", page.sprite.name);
		Program.Run("click Tutorial Tutorial Next");
		Assert.Equal("Page2", page.sprite.name);
		Program.Run("click Tutorial Tutorial Next");
		Program.Run("click Tutorial Tutorial Next");
		Assert.Equal("Page3", page.sprite.name);
	}

	[Fact]
	public void TheBackgroundTakesTheFirstPictureOnlyOnceALevelManagerExists()
	{
		Assert.Equal("LevelPicture", Find("Background").GetComponent<Image>().sprite.name);
		// Back in the menu no LevelManager exists, so a new Background leaves its sprite unset.
		Program.Start();
		Assert.Null(new GameObject("Late", typeof(Image), typeof(Background)).GetComponent<Image>().sprite);
	}
}
