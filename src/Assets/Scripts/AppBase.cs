/*
 * Shared base for the scene scripts. It holds the theme colours, reads and writes the light or
 * dark theme and the survival difficulty in PlayerPrefs, returns tuning values for each
 * difficulty, and counts plays to decide when to show an ad. Subclasses call these helpers, and
 * all state lives in PlayerPrefs, so a choice made in one scene is read back in the next.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class AppBase : MonoBehaviour
{

	protected int levels_scene_index = 0;
	int play_number;

	protected Color dark_color = new Color (0, 0, 0, 1f);
	protected Color light_color = new Color (1f, 1f, 1f, 1f);
	protected Color yellow_color = new Color (1f, 0.92f, 0.016f, 1f);
	protected string light = "light";
	protected string darkness = "darkness";

	protected int survival_scene_index = 1; //secondary scene
		
    protected bool isDark()
    {
		return isDarkness ();

    }

    protected bool isDarkness()
    {

		string light_dark = PlayerPrefs.GetString ("light_dark");
		bool answer = false;
		// Both spellings count as dark because the theme buttons store either "darkness" or
		// "dark". An unset key reads as an empty string and matches neither this test nor isLight.
		if (light_dark == darkness || light_dark == "dark") {
			answer = true;
		}
		return answer;
    }

	protected bool isLight()
    {


		string light_dark = PlayerPrefs.GetString ("light_dark");
		bool answer = false;
		if (light_dark == light) {
			answer = true;
		}
		return answer;
    }

	protected void setLightDark(string light_dark) {
		
		PlayerPrefs.SetString("light_dark", light_dark);
	}

	protected string getSurvivalEasyModeName() {
		return "easy";
	}
	
	protected string getSurvivalHardModeName() {
		return "hard";
	}
	
	protected string getSurvivalInsaneModeName() {
		return "insane";
	}
	
	/// <summary>
	/// Spawn rate is the number of seconds between circles; the survival controller starts here and
	/// lowers it toward the max spawn rate floor below.
	/// </summary>
	protected float getSurvivalEasySpawnRate() {
		return 0.9F;
	}
	
	protected float getSurvivalHardSpawnRate() {
		return 0.75F;
	}
	
	protected float getSurvivalInsaneSpawnRate() {
		return 0.5F;
	}
	
	protected float getSurvivalEasyMaxSpawnRate() {
		return 0.2F;
	}
	
	protected float getSurvivalHardMaxSpawnRate() {
		return 0.15F;
	}
	
	protected float getSurvivalInsaneMaxSpawnRate() {
		return 0.1F;
	}
	
	/// <summary>
	/// This is fractional growth per frame, so 0.02 multiplies a circle's scale by 1.02 on each
	/// Update.
	/// </summary>
	protected float getSurvivalEasyScaleDelta() {
		return 0.02F;
	}
	
	protected float getSurvivalHardScaleDelta() {
		return 0.025F;
	}
	
	protected float getSurvivalInsaneScaleDelta() {
		return 0.03F;
	}
    
	protected bool isSurvivalEasyMode() {
		return getSurvivalEasyModeName() == PlayerPrefs.GetString("survival_mode");
	}
	
	protected bool isSurvivalHardMode() {
		return getSurvivalHardModeName() == PlayerPrefs.GetString("survival_mode");
	}
	
	protected bool isSurvivalInsaneMode() {
		return getSurvivalInsaneModeName() == PlayerPrefs.GetString("survival_mode");
	}

	bool getTestAds() {
		return true;
	}

	protected void checkAdPlay () {

		bool test_mode = getTestAds();
		Advertisement.Initialize ("YOUR_ANDROID_GAME_ID", test_mode);

		play_number = PlayerPrefs.GetInt ("play_number");
		// Tracing from 0, the calls store 1, 2, 3 and 4, and the fifth call sees 4, shows an ad
		// and stores 0. If no ad is ready the count stays at 4 or more, so the next call tries
		// again.
		if (play_number >= 4) {
			if (Advertisement.IsReady ()) {
				Advertisement.Show ();
				play_number = 0;
			}
		}
	else {
			play_number++;
		}
		PlayerPrefs.SetInt ("play_number", play_number);
	}

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {


    }
}
