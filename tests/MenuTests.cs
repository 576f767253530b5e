/*
 * Tests the main menu through the example host: each test starts from Play.Fresh, presses buttons
 * by name and then checks PlayerPrefs, the Advertisement record or the controllers' fields.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests
{
	[Fact]
	public void ThemeButtonsStoreTheThemeAndPaintTheBackground()
	{
		Play.Fresh();
		UnityEngine.UI.Image background = Play.Find<MainMenuSceneController>().background_image;
		Assert.Equal(Play.Clear, background.color);
		Assert.True(Example.Press("darkness_button"));
		Assert.Equal("darkness", PlayerPrefs.GetString("light_dark"));
		Assert.Equal(Play.Black, background.color);
		Assert.True(Example.Press("light_button"));
		Assert.Equal("light", PlayerPrefs.GetString("light_dark"));
		Assert.Equal(Play.White, background.color);
	}

	/// <summary>
	/// Columns: the mode, spawn_rate right after the scene starts, the lowest spawn_rate after long
	/// play, and a circle's scale growth per frame.
	/// </summary>
	[Theory]
	[InlineData("easy", 0.9f, 0.2f, 1.02f)]
	[InlineData("hard", 0.75f, 0.15f, 1.025f)]
	[InlineData("insane", 0.5f, 0.1f, 1.03f)]
	public void SurvivalModeSetsItsRates(string mode, float first, float shortest, float growth)
	{
		Play.Fresh();
		Assert.True(Example.Press("survival_" + mode + "_button"));
		Assert.Equal(mode, PlayerPrefs.GetString("survival_mode"));
		SurvivalSceneController game = Play.Find<SurvivalSceneController>();
		Assert.Equal(first, game.spawn_rate);
		Transform circle = Play.UntilCircle().transform;
		float scale = circle.localScale.x;
		Engine.RunFrame();
		Assert.Equal(scale * growth, circle.localScale.x, 4);
		// 400 frames of popping keeps the game alive while each spawn pushes spawn_rate down to
		// its floor.
		Play.PopAll(400);
		Assert.True(game.game_running);
		Assert.Equal(shortest, game.spawn_rate);
	}

	[Fact]
	public void TheFifthStartShowsAnAdAndTheCountStartsAgain()
	{
		Play.Fresh();
		// play_number is start % 5, so it drops to 0 on the fifth start, when the one ad shows,
		// and the sixth start shows no second ad.
		for (int start = 1; start <= 6; start++) {
			// Reloads the menu, as each press leaves it for the survival scene.
			SceneManager.LoadScene(0);
			Engine.RunFrame();
			Assert.True(Example.Press("survival_easy_button"));
			Assert.Equal(start < 5 ? 0 : 1, Advertisement.adsShown);
			Assert.Equal(start % 5, PlayerPrefs.GetInt("play_number"));
		}
	}

	[Fact]
	public void TheMenusStartInitializesAdsWithTheAndroidGameId()
	{
		Play.Fresh();
		Assert.True(Advertisement.isInitialized);
		Assert.Equal("YOUR_ANDROID_GAME_ID", Advertisement.gameId);
	}

	/// <summary>
	/// The darkness play button stores "dark", not the "darkness" that the theme button stores.
	/// </summary>
	[Theory]
	[InlineData("play_light_button", "light", false)]
	[InlineData("play_darkness_button", "dark", true)]
	public void PlayButtonsStoreTheThemeAndStartSurvival(string button, string stored, bool dark)
	{
		Play.Fresh();
		Assert.True(Example.Press(button));
		Assert.Equal(stored, PlayerPrefs.GetString("light_dark"));
		SurvivalSceneController game = Play.Find<SurvivalSceneController>();
		Assert.Equal(dark, game.black_background.activeSelf);
		Assert.Equal(!dark, game.white_background.activeSelf);
		Assert.Equal(dark ? Play.White : Play.Black, game.score_text.color);
	}
}
