using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Explosion : MonoBehaviour
{

    /// <summary>
    /// Holds the survival controller reference; the class has no behaviour of its own.
    /// </summary>
    public SurvivalSceneController scene_controller;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
