/*
 * Runs a survival round. Start applies the saved theme and difficulty, loads that mode's high
 * score and starts the clock. Update then spawns a circle each time the spawn interval passes
 * while game_running is true. Each circle is handed this controller; it calls addToScore and
 * playPop when clicked and endGame when it grows too large. endGame stops spawning, shows the menu
 * panel and lets showScores save a new high score under the current mode's key.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SurvivalSceneController : AppBase
{
	int score;
	int high_score;
	public Text score_text;
	public Text high_score_text;
    public GameObject light_circle;
    public GameObject dark_circle;
    public Transform new_circle_spawn;
    public GameObject new_explosion;
    public Transform explosion_spawn;
    public GameObject black_background;
	public GameObject white_background;
	public GameObject menu_panel;
    public float spawn_rate; //minimum amount of time that must pass for a new circle to spawn

    float max_spawn_rate; //maximum circle spawn rate (minimum wait time until next circle spawns)

    float next_spawn; //the next time a circle is allowed to spawn; equal to present time + spawn_rate

    public Button main_menu_button;

    public Text game_over_text;
    public Text ending_score_text;

    AudioSource pop;
    AudioSource boom;
    AudioSource applause;

    public bool game_running;

	int main_menu_scene_index = 0; // primary scene

	void addCircle()
    {

        Vector3 newPosition = new_circle_spawn.position;
        // Random.Range with ints excludes the upper bound, so x falls in -2.50 to 2.49 and y in
        // -3.50 to 3.49 world units, in steps of 0.01.
        newPosition.x = (Random.Range(-250, 250) / 100F);
        newPosition.y = (Random.Range(-350, 350) / 100F);
        newPosition.z = 0f;



        Debug.Log("Adding Circle at position x: " + newPosition.x + ", y: " + newPosition.y + ", spawn rate: " + spawn_rate);
		GameObject circle;
		// Circles take the colour opposite the background, so any theme other than light gets
		// light circles on the dark background.
		if (isLight ()) {

			circle = Instantiate (dark_circle, newPosition, new_circle_spawn.rotation);

		} else {
			circle = Instantiate (light_circle, newPosition, new_circle_spawn.rotation);
		}
	
        CircleSprite circleController = circle.GetComponent<CircleSprite>();
        circleController.scene_controller = this;

        // Each spawn shortens the interval by 0.1 down to the mode's floor; for example, insane
        // goes 0.5, 0.4, 0.3, 0.2, 0.1 and stays there. The clamp catches float steps that land
        // just below the floor.
        if (spawn_rate > max_spawn_rate)
        {
            spawn_rate -= 0.1F;

            //if we went past the max, just set it to the max
            if (spawn_rate < max_spawn_rate)
            {
                spawn_rate = max_spawn_rate;
            }
        }

    }

    public void playPop(CircleSprite circle)
    {

        pop.Play();


    }
		
		float getSpawnRate() {
			// Unset or unknown modes fall back to easy timing.
			float spawn_rate = getSurvivalEasySpawnRate ();
			if (isSurvivalHardMode ())
				spawn_rate = getSurvivalHardSpawnRate ();
			else if (isSurvivalInsaneMode ())
				spawn_rate = getSurvivalInsaneSpawnRate ();
			return spawn_rate;
		}

		float getMaxSpawnRate() {
			float max_spawn_rate = getSurvivalEasyMaxSpawnRate ();
			if (isSurvivalHardMode ())
				max_spawn_rate = getSurvivalHardMaxSpawnRate ();
			else if (isSurvivalInsaneMode ())
				max_spawn_rate = getSurvivalInsaneMaxSpawnRate ();
			return max_spawn_rate;
		}

    // Use this for initialization
    void Start()
    {

		main_menu_button.onClick.AddListener(() =>
			{

				mainMenu();

			});
        menu_panel.SetActive(false);


		if (isLight ()) {
			black_background.SetActive (false);

			score_text.color = dark_color;

		} else {

			white_background.SetActive (false);

			score_text.color = light_color;
		}

		spawn_rate = getSpawnRate();
	
		max_spawn_rate = getMaxSpawnRate();

        score = 0;

		
        checkLegacyHighScore();

        high_score = getHighScore();
		updateScoreDisplay();

        // Update spawns only when now is strictly later than next_spawn, so the first circle
        // appears on the first frame after Start in which time has advanced.
        next_spawn = Time.time;
        game_running = true;


        // Sources are taken by position, so the order of the three AudioSource components on this
        // object decides which sound plays for pops, the end of a round and applause. Fewer than
        // three throws.
        AudioSource[] sources = GetComponents<AudioSource>();
        pop = sources[0];
        boom = sources[1];
        applause = sources[2];




    }

    void checkLegacyHighScore() {
    
        // high_score is still 0 when Start calls this, so a missing key reads as 0. The legacy
        // score moves to the easy key only when that key holds nothing, and the old key is zeroed
        // so the move happens once.
        int legacy_high_score = PlayerPrefs.GetInt("high_score", high_score);
        int new_easy_high_score = PlayerPrefs.GetInt("survival_easy_mode_high_score", high_score);
        
        //Use high score from previous releases of this app each time we play on the
        //easy levels. We should not need to do this after launch.
        if(new_easy_high_score == 0 && legacy_high_score > 0) {

            PlayerPrefs.SetInt("survival_easy_mode_high_score", legacy_high_score);
            PlayerPrefs.SetInt("high_score", 0);
        }
    }

    int getHighScore()
    {

        // If no known mode is saved, this returns 0 and showScores saves nothing, even though
        // spawning uses easy timing.
        int high_score = 0;
        
		if (isSurvivalEasyMode()) {
			high_score = PlayerPrefs.GetInt("survival_easy_mode_high_score", high_score);
		} else if(isSurvivalHardMode()) {
			high_score = PlayerPrefs.GetInt("survival_hard_mode_high_score", high_score);
		} else if(isSurvivalInsaneMode()) {
			high_score = PlayerPrefs.GetInt("survival_insane_mode_high_score", high_score);
		}
        return high_score;

    }

    void updateScoreDisplay()
    {

        score_text.text = "Score: " + score;

    }

    public void addToScore(int points)
    {

        score += points;
        updateScoreDisplay();
    }

    // Update is called once per frame
    void Update()
    {


        Debug.Log("Game running: " + game_running);
        if (game_running)
        {

            float now = Time.time;
            if (now > next_spawn)
            {
                // next_spawn is set with the current interval before addCircle shortens it, so
                // each reduction applies from the following spawn.
                next_spawn = now + spawn_rate;
                this.addCircle();
            }

        }


    }

    public void mainMenu()
    {

		SceneManager.LoadScene (main_menu_scene_index);


    }

    public void celebrateNewHighScore()
    {
        applause.Play();
    }

    public int showScores()
    {

        


        Image menu_panel_image = menu_panel.GetComponent<Image>();


		if (isLight ()) {



			menu_panel_image.color = light_color;
			ending_score_text.color = dark_color;
			high_score_text.color = dark_color;

		} else {


			menu_panel_image.color = dark_color;
			ending_score_text.color = light_color;
			high_score_text.color = light_color;

		}


        ending_score_text.text = "Score: " + score;

        // The score is compared with the high score loaded at Start. A new record replaces the
        // theme colours set above with yellow.
        if (score > high_score)
        {

            high_score = score;

            
            if (isSurvivalEasyMode()) {
			    PlayerPrefs.SetInt("survival_easy_mode_high_score", high_score);
		    } else if(isSurvivalHardMode()) {
			    PlayerPrefs.SetInt("survival_hard_mode_high_score", high_score);
		    } else if(isSurvivalInsaneMode()) {
			    PlayerPrefs.SetInt("survival_insane_mode_high_score", high_score);
		    }

           
            ending_score_text.color = yellow_color;
            game_over_text.color = yellow_color;
            game_over_text.text = "NEW HIGH SCORE";
            celebrateNewHighScore();

        }

        high_score_text.text = "High: " + high_score;

        return high_score;

    }

    public void endGame()
    {

        boom.Play();
        game_running = false;
		menu_panel.SetActive (true);
        showScores();
    }


}
