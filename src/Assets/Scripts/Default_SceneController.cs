/*
 * Menu that binds two buttons to store a light or dark theme in PlayerPrefs and then load scene
 * index 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Default_SceneController : MonoBehaviour
{

    public Button play_light_button;
    public Button play_darkness_button;
    int menu_scene_index = 0; // primary scene
    int play_ld_scene_index = 1; //secondary scene


    // Use this for initialization
    void Start()
    {

        play_light_button.onClick.AddListener(() =>
        {

            playLightScene();

        });

        play_darkness_button.onClick.AddListener(() =>
        {

            playDarknessScene();

        });
    }

    void playLightScene()
    {

        PlayerPrefs.SetString("light_dark", "light");
        SceneManager.LoadScene(play_ld_scene_index);

    }

    void playDarknessScene()
    {


        // Stores "dark", which isDarkness in AppBase accepts along with "darkness".
        PlayerPrefs.SetString("light_dark", "dark");
        SceneManager.LoadScene(play_ld_scene_index);
    }
    // Update is called once per frame
    void Update()
    {


    }
}
