/*
 * Initializes Unity Ads once at Start, only when the platform supports it and it is not already
 * initialized, using the Android game id and the inspector's test flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class UnityAdsInitializer : MonoBehaviour
{
    [SerializeField] private bool testMode;
    [SerializeField] private string iosGameId = "YOUR_IOS_GAME_ID";
    [SerializeField] private string androidGameId = "YOUR_ANDROID_GAME_ID";

    void Start()
    {
        string getGameId() { 
            return androidGameId;
        }

        if (Advertisement.isSupported && !Advertisement.isInitialized)
        {
            Advertisement.Initialize(getGameId(), testMode);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
