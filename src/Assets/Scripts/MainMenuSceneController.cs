/*
 * Main menu that lets the player switch theme and start survival at a chosen difficulty. Theme
 * buttons save the choice and recolour the background at once. Difficulty buttons count a play
 * toward an ad, save the mode and load the survival scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenuSceneController : AppBase
{

	public Button darkness_button;
	public Button light_button;
	public Image background_image;
	public Button survival_easy_button;
	public Button survival_hard_button;
	public Button survival_insane_button;

    // Use this for initialization
    void Start()
    {



		darkness_button.onClick.AddListener(() =>
			{

				setLightDark(darkness);
				configureDisplay();

			});
		light_button.onClick.AddListener(() =>
			{

				setLightDark(light);
				configureDisplay();

			});

		survival_easy_button.onClick.AddListener(() =>
			{

				startSurvivalMode("easy");

			});

		survival_hard_button.onClick.AddListener(() =>
			{

				startSurvivalMode("hard");

			});

		survival_insane_button.onClick.AddListener(() =>
			{

				startSurvivalMode("insane");

			});

		configureDisplay();
    }

	void configureDisplay() {
		
		// If the saved theme is neither light nor dark, the background keeps this default Color,
		// which is fully transparent black.
		Color bg_color = new Color();
		if (isLight ()) {
			bg_color = light_color;

		} else if (isDarkness ()) {
			bg_color = dark_color;

		}
		background_image.color = bg_color;

	}


	void startSurvivalMode(string mode) {
				
		checkAdPlay ();

		PlayerPrefs.SetString("survival_mode", mode);
		SceneManager.LoadScene(survival_scene_index);

	}

    // Update is called once per frame
    void Update()
    {


    }
}
