/*
 * Plays survival rounds through the example host: Begin presses a mode button on the fresh menu,
 * then tests run frames with Play.Until, pop circles with taps and read the controller's texts,
 * colours, sounds and the per-mode high scores in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SurvivalTests
{
	/// <summary>
	/// Press loads the scene and runs one frame, so the controller returned has already run Start.
	/// </summary>
	static SurvivalSceneController Begin(string mode)
	{
		Assert.True(Example.Press("survival_" + mode + "_button"));
		return Play.Find<SurvivalSceneController>();
	}

	[Fact]
	public void StartShowsScoreZeroAndReadsTheModesHighScore()
	{
		Play.Fresh();
		// Stored before Begin so the scene's Start reads it; it only shows on the game-over panel.
		PlayerPrefs.SetInt("survival_hard_mode_high_score", 7);
		SurvivalSceneController game = Begin("hard");
		Assert.Equal("Score: 0", game.score_text.text);
		Play.Until(() => !game.game_running);
		Assert.Equal("High: 7", game.high_score_text.text);
	}

	/// <summary>
	/// An old high_score of 5 moves to easy's key and is zeroed only when easy's is 0; with easy at
	/// 3 both keys stay as they were.
	/// </summary>
	[Theory]
	[InlineData(0, 5, 0)]
	[InlineData(3, 3, 5)]
	public void AnOldHighScoreMovesToEasysOnlyWhenEasysIsZero(int easy, int easyAfter, int oldAfter)
	{
		Play.Fresh();
		PlayerPrefs.SetInt("high_score", 5);
		PlayerPrefs.SetInt("survival_easy_mode_high_score", easy);
		Begin("easy");
		Assert.Equal(easyAfter, PlayerPrefs.GetInt("survival_easy_mode_high_score"));
		Assert.Equal(oldAfter, PlayerPrefs.GetInt("high_score"));
	}

	[Theory]
	[InlineData("light", 0f)]
	[InlineData("darkness", 1f)]
	public void CirclesSpawnInTheAreaInTheThemesColourEachSoonerThanTheLast(string theme, float shade)
	{
		Play.Fresh(theme);
		SurvivalSceneController game = Begin("easy");
		// Easy starts at 0.9 and each spawn lowers spawn_rate by 0.1 here, so the first three
		// circles see 0.8, 0.7 and 0.6.
		foreach (float rate in new[] { 0.8f, 0.7f, 0.6f }) {
			CircleSprite circle = Play.UntilCircle();
			Vector3 position = circle.transform.position;
			Assert.InRange(position.x, -2.5f, 2.49f);
			Assert.InRange(position.y, -3.5f, 3.49f);
			// Shade 0 gives black circles in the light theme, 1 white ones in darkness.
			Assert.Equal(new Color(shade, shade, shade, 1f), circle.GetComponent<SpriteRenderer>().color);
			Assert.Equal(rate, game.spawn_rate, 4);
			Play.Pop(circle);
		}
	}

	[Fact]
	public void CirclesGrowSpinTurnRedAndEndTheGameAtFullSize()
	{
		Play.Fresh();
		SurvivalSceneController game = Begin("hard");
		CircleSprite circle = Play.UntilCircle();
		Transform transform = circle.transform;
		SpriteRenderer sprite = circle.GetComponent<SpriteRenderer>();
		Engine.RunFrame();
		// One frame on hard spins a circle by 10 degrees.
		Assert.Equal(10f, transform.rotation.eulerAngles.z, 3);
		// Both asserts holding means the circle turns red in the same frame its scale first
		// reaches 1.125.
		Play.Until(() => transform.localScale.x >= 1.125f || sprite.color.Equals(Play.Red));
		Assert.True(transform.localScale.x >= 1.125f);
		Assert.Equal(Play.Red, sprite.color);
		// A circle at 1.5 still leaves the game running; it ends on the following frame.
		Play.Until(() => transform.localScale.x >= 1.5f || !game.game_running);
		Assert.True(game.game_running);
		Engine.RunFrame();
		Assert.False(game.game_running);
	}

	[Fact]
	public void TappingACirclePopsItForAPoint()
	{
		Play.Fresh();
		SurvivalSceneController game = Begin("insane");
		// Insane lets two circles be up before the tap.
		Play.Until(() => Play.Circles().Length == 2);
		CircleSprite circle = Play.Circles()[0];
		// The pointer resting on a circle, with no click, pops nothing.
		Input.mousePosition = circle.transform.position;
		Engine.RunFrame();
		Assert.Equal(2, Play.Circles().Length);
		// A click pops that circle alone, for one point, though two circles see it.
		Play.Pop(circle);
		Assert.Equal("Score: 1", game.score_text.text);
		// AudioSource 0 is the pop sound.
		Assert.Equal(1, game.GetComponents<AudioSource>()[0].timesPlayed);
		Assert.DoesNotContain(circle, Play.Circles());
		Assert.Single(Play.Circles());
	}

	[Theory]
	[InlineData("easy")]
	[InlineData("hard")]
	[InlineData("insane")]
	public void ANewHighScoreIsSavedUnderItsModeAndCelebrated(string mode)
	{
		Play.Fresh("light");
		SurvivalSceneController game = Begin(mode);
		// One pop makes a score of 1, above every mode's empty high score of 0.
		Play.Pop(Play.UntilCircle());
		Play.Until(() => !game.game_running);
		Assert.True(game.menu_panel.activeSelf);
		Assert.Equal(Play.White, game.menu_panel.GetComponent<Image>().color);
		Assert.Equal("Score: 1", game.ending_score_text.text);
		Assert.Equal("High: 1", game.high_score_text.text);
		Assert.Equal(Play.Black, game.high_score_text.color);
		Assert.Equal(Play.Yellow, game.ending_score_text.color);
		Assert.Equal(Play.Yellow, game.game_over_text.color);
		Assert.Equal("NEW HIGH SCORE", game.game_over_text.text);
		foreach (string each in new[] { "easy", "hard", "insane" })
			Assert.Equal(each == mode ? 1 : 0, PlayerPrefs.GetInt("survival_" + each + "_mode_high_score"));
		// After game over, 120 frames add no circle and the newest one stops growing.
		int circles = Play.Circles().Length;
		Transform newest = Play.Circles()[circles - 1].transform;
		float scale = newest.localScale.x;
		Example.Wait(120);
		Assert.Equal(circles, Play.Circles().Length);
		Assert.Equal(scale, newest.localScale.x);
		AudioSource[] sounds = game.GetComponents<AudioSource>();
		// Sources 1 and 2 are boom and applause, each played once.
		Assert.Equal(1, sounds[1].timesPlayed);
		Assert.Equal(1, sounds[2].timesPlayed);
	}

	[Fact]
	public void AScoreNotAboveTheHighScoreChangesNone()
	{
		Play.Fresh();
		// A tie with the stored 1 is not a new high score: no applause, no save, a black panel and
		// white score text.
		PlayerPrefs.SetInt("survival_easy_mode_high_score", 1);
		SurvivalSceneController game = Begin("easy");
		Play.Pop(Play.UntilCircle());
		Play.Until(() => !game.game_running);
		Assert.Equal(Play.Black, game.menu_panel.GetComponent<Image>().color);
		Assert.Equal("Score: 1", game.ending_score_text.text);
		Assert.Equal(Play.White, game.ending_score_text.color);
		Assert.Equal("High: 1", game.high_score_text.text);
		Assert.Equal("GAME OVER", game.game_over_text.text);
		Assert.Equal(0, game.GetComponents<AudioSource>()[2].timesPlayed);
		Assert.Equal(1, PlayerPrefs.GetInt("survival_easy_mode_high_score"));
	}

	[Fact]
	public void TheMainMenuButtonShowsAtGameOverAndLoadsTheMenu()
	{
		Play.Fresh();
		SurvivalSceneController game = Begin("insane");
		// Hidden under the inactive menu_panel until game over, so Press cannot find it.
		Assert.False(Example.Press("main_menu_button"));
		Play.Until(() => !game.game_running);
		Assert.True(Example.Press("main_menu_button"));
		Assert.NotNull(Play.Find<MainMenuSceneController>());
		Assert.Null(Play.Find<SurvivalSceneController>());
	}
}
